/*
 * Holds inspector-assigned sprites for missiles and coins; it has no behaviour.
 */
using UnityEngine;
using Google2u;

public class ThemeAssetUtil : MonoBehaviour
{
	#region Make Sprite Loaded Asset

	public Sprite spriteBaseMissile;
	public Sprite spriteMissile;
	public Sprite spriteCoin;

	#endregion

}
