using UnityEngine;
using UnityEngine.UI.Extensions;
public class TestExampleScript : MonoBehaviour
{
    HorizontalScrollSnap hss;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
