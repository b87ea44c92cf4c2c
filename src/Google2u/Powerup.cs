/*
 * Holds the powerup table as code. Each PowerupRow stores a trimmed description and an integer
 * cost. Powerup is a lazily created singleton that fills its Rows list in the constructor, in the
 * same order as the rowIds enum. Every lookup turns the id into its integer value and uses that as
 * the list index, so the enum values, rowNames and the Add calls must stay aligned. Rows expose
 * their two columns as strings, either by index or by column name.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace Google2u
{
    [Serializable]
    public class PowerupRow : IGoogle2uRow
    {
        public string _Description;
        public int _Cost;

        /// <summary>
        /// The id argument is not stored, because the row's position in Rows identifies it. If the
        /// cost text does not parse, _Cost keeps its default of 0 and an error is logged.
        /// </summary>
        public PowerupRow(string __ID_TYPE, string __Description, string __Cost)
        {
            _Description = __Description.Trim();

            int cost;
            if (int.TryParse(__Cost, NumberStyles.Any, CultureInfo.InvariantCulture, out cost))
                _Cost = cost;
            else
                Debug.LogError("Failed To Convert _Cost string: " + __Cost + " to int");
        }

        /// <summary>
        /// This is the number of readable columns, matching the two cases in GetStringDataByIndex.
        /// </summary>
        public int Length
        {
            get { return 2; }
        }

        public string this[int i]
        {
            get { return GetStringDataByIndex(i); }
        }

        /// <summary>
        /// Index 0 gives the description and 1 gives the cost as text. Any other index returns an
        /// empty string.
        /// </summary>
        public string GetStringDataByIndex(int index)
        {
            string result = string.Empty;
            switch (index)
            {
            case 0:
                result = _Description.ToString();
                break;
            case 1:
                result = _Cost.ToString();
                break;
            }
            return result;
        }

        /// <summary>
        /// Column names are matched exactly and case-sensitively. An unknown name yields an empty
        /// string.
        /// </summary>
        public string GetStringData(string colID)
        {
            string result = string.Empty;
            switch (colID)
            {
            case "Description":
                result = _Description.ToString();
                break;
            case "Cost":
                result = _Cost.ToString();
                break;
            }
            return result;
        }

        /// <summary>
        /// For example, the extra-coin row prints as "{Description : Double coin} {Cost : 130} ".
        /// </summary>
        public override string ToString()
        {
            string result = string.Empty;
            result += "{Description : " + _Description.ToString() + "} ";
            result += "{Cost : " + _Cost.ToString() + "} ";
            return result;
        }
    }

    public sealed class Powerup : IGoogle2uDB
    {
        /// <summary>
        /// Each value is also the index of its row in Rows. For example, ID_MOVE_SPEED (3) is the
        /// fourth row added, with cost 390.
        /// </summary>
        public enum rowIds
        {
            ID_EXTRA_LIFE = 0,
            ID_BULLET_SPEED = 1,
            ID_EXTRA_COIN = 2,
            ID_MOVE_SPEED = 3,
            ID_NUMBER_BULLET = 4,
            ID_NONE = 5,
        }

        public string[] rowNames = { "ID_EXTRA_LIFE", "ID_BULLET_SPEED", "ID_EXTRA_COIN", "ID_MOVE_SPEED", "ID_NUMBER_BULLET", "ID_NONE" };
        public List<PowerupRow> Rows = new List<PowerupRow>();

        /// <summary>
        /// The instance is created on first access through the nested holder class.
        /// </summary>
        public static Powerup Instance
        {
            get { return NestedPowerup.instance; }
        }

        private class NestedPowerup
        {
            internal static readonly Powerup instance = new Powerup();

            /// <summary>
            /// The explicit static constructor stops the runtime from initialising the instance
            /// field early, so the table is built only when Instance is first read.
            /// </summary>
            static NestedPowerup()
            {
            }
        }

        /// <summary>
        /// Rows must be added in rowIds order, because lookups index the list directly by enum
        /// value.
        /// </summary>
        private Powerup()
        {
            Rows.Add(new PowerupRow("ID_EXTRA_LIFE", "Double life", "180"));
            Rows.Add(new PowerupRow("ID_BULLET_SPEED", "Reduced bullet travel speed", "300"));
            Rows.Add(new PowerupRow("ID_EXTRA_COIN", "Double coin", "130"));
            Rows.Add(new PowerupRow("ID_MOVE_SPEED", "Boost up player move speed", "390"));
            Rows.Add(new PowerupRow("ID_NUMBER_BULLET", "Reduced number of bullet fired ", "330"));
            Rows.Add(new PowerupRow("ID_NONE", "None", "0"));
        }

        /// <summary>
        /// Enum.Parse throws ArgumentException for an unknown name, and it is caught here. A
        /// numeric string such as "9" parses but falls outside the list, and that
        /// ArgumentOutOfRangeException is also an ArgumentException. In both cases the error is
        /// logged and null is returned.
        /// </summary>
        public IGoogle2uRow GetGenRow(string in_RowString)
        {
            IGoogle2uRow row = null;
            try
            {
                row = Rows[(int)Enum.Parse(typeof(rowIds), in_RowString)];
            }
            catch (ArgumentException)
            {
                Debug.LogError(in_RowString + " is not a member of the rowIds enumeration.");
            }
            return row;
        }

        /// <summary>
        /// The enum value is cast to int and used as the list index, so ID_EXTRA_COIN (2) returns
        /// the "Double coin" row.
        /// </summary>
        public IGoogle2uRow GetGenRow(rowIds in_RowID)
        {
            IGoogle2uRow row = null;
            try
            {
                row = Rows[(int)in_RowID];
            }
            catch (KeyNotFoundException ex)
            {
                Debug.LogError(in_RowID + " not found: " + ex.Message);
            }
            return row;
        }

        /// <summary>
        /// This gives the same lookup as GetGenRow(rowIds) but returns the concrete PowerupRow
        /// type.
        /// </summary>
        public PowerupRow GetRow(rowIds in_RowID)
        {
            PowerupRow row = null;
            try
            {
                row = Rows[(int)in_RowID];
            }
            catch (KeyNotFoundException ex)
            {
                Debug.LogError(in_RowID + " not found: " + ex.Message);
            }
            return row;
        }

        /// <summary>
        /// This gives the same name-based lookup and error handling as GetGenRow(string), typed as
        /// PowerupRow.
        /// </summary>
        public PowerupRow GetRow(string in_RowString)
        {
            PowerupRow row = null;
            try
            {
                row = Rows[(int)Enum.Parse(typeof(rowIds), in_RowString)];
            }
            catch (ArgumentException)
            {
                Debug.LogError(in_RowString + " is not a member of the rowIds enumeration.");
            }
            return row;
        }
    }
}
