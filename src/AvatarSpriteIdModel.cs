/*
 * Serializable pairing of a sprite with the ThemeAvatar row it represents.
 */
using Google2u;
using UnityEngine;

[System.Serializable]
public class AvatarSpriteIdModel
{
    public Sprite sprite;
    public ThemeAvatar.rowIds rowId;
}
