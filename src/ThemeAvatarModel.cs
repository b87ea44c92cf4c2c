/*
 * Records whether one ThemeAvatar row is locked. It starts locked unless the constructor says
 * otherwise, and that constructor takes locked before rowId, the reverse of ThemeModel.
 */
using Google2u;
using UnityEngine;

public class ThemeAvatarModel
{
    private ThemeAvatar.rowIds rowId;
    private bool locked = true;
    public ThemeAvatarModel()
    {

    }

    public ThemeAvatarModel(bool locked, ThemeAvatar.rowIds rowId)
    {
        this.locked = locked;
        this.rowId = rowId;
    }

    public bool Locked
    {
        get
        {
            return locked;
        }

        set
        {
            locked = value;
        }
    }

    public ThemeAvatar.rowIds RowId
    {
        get
        {
            return rowId;
        }

        set
        {
            rowId = value;
        }
    }
}
