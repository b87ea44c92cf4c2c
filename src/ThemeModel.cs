/*
 * Records whether one Theme row is locked. It starts locked unless set otherwise, and its
 * constructor takes rowId before locked and assigns the id through the RowId property.
 */
using Google2u;

public class ThemeModel
{
    private Theme.rowIds rowId;
    private bool locked = true;
    public ThemeModel()
    {

    }

    public ThemeModel(Theme.rowIds rowId, bool locked)
    {
        this.RowId = rowId;
        this.locked = locked;
    }

    public Theme.rowIds RowId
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
}
