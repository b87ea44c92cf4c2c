/*
 * Fills the attached UI Text once on Start with the StringTable row's entry for
 * GameConfig.APP_LOCALE, so later locale changes are not picked up.
 */
using Google2u;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class StaticTextStringTable : MonoBehaviour
{
    public StringTable.rowIds stringTableIndex = StringTable.rowIds.ID_EMPTY;

    void Start()
    {
        var text = GetComponent<Text>();
        var stringToDisplay = StringTable.Instance.GetRow(stringTableIndex).GetStringData(GameConfig.APP_LOCALE);
        text.text = stringToDisplay;
    }
}
