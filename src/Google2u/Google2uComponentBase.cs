/*
 * Base MonoBehaviour for generated data components, with empty virtual hooks. A derived component
 * overrides AddRowGeneric to take one row of strings at a time and Clear to drop what it has
 * stored, while this base keeps no data.
 */
using Google2u;
using System.Collections.Generic;
using UnityEngine;

namespace Google2u
{
    /// <summary>
    /// Base class for this component type. Please do not modify this class.
    /// To actually use any component data, get a reference to it back using 
    /// DesignDataController.GetComponent.
    /// </summary>
    public class Google2uComponentBase : MonoBehaviour
    {
        // This class unfortunately has to have public methods so it can be called from the utility
        // scripts, but they should all start w/ Add so they're easy to ignore.

        /// <summary>
        /// Add a new row of data to the component.
        /// </summary>
        public virtual void AddRowGeneric(List<string> input) 
        {
        }


        /// <summary>
        /// Does nothing here, so clearing has an effect only when a derived class overrides it.
        /// </summary>
        public virtual void Clear()
        {

    }
    }
}
