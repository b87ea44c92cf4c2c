/*
 * Finds the saved theme whose RowId matches the given id by scanning the save manager's theme
 * list; it returns null when nothing matches.
 */
using UnityEngine;
using Google2u;

public class GameUtils 
{
    public static ThemeModel GetThemeSaveByRowId( Theme.rowIds type)
    {
        var dataSaver = GameSaveManager.Instance.ThemeInfo.Themes;
        foreach (var theme in dataSaver)
        {
            if (theme.RowId == type)
                return theme;
        }

        return null;
    }
}
