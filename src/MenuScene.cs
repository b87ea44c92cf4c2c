/*
 * An empty component that declares no fields or behaviour.
 */
using UnityEngine;

public class MenuScene : MonoBehaviour {

}
