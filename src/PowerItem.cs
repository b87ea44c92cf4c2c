/*
 * Holds the visual state and data for one power-up button: its coin cost, its Powerup row id, and
 * whether it is chosen. Setting IsSelected or calling Toggle re-applies the visuals, and SetProps
 * stores the cost and id and writes the cost label.
 */
using Google2u;
using UnityEngine;
using UnityEngine.UI;

public class PowerItem : MonoBehaviour
{
    public Image imageHighlight;
    public Text textCoin;

    public GameObject objectCoin;
    public GameObject objectRemove;

    bool isSelected;
    int cost;
    Powerup.rowIds rowId;

    public void Toggle()
    {
        isSelected = !isSelected;
        Refresh();
    }

    public int GetCost
    {
        get { return this.cost; }
    }

    public Powerup.rowIds GetRowId
    {
        get { return this.rowId; }
    }

    public void SetProps(int cost, Powerup.rowIds rowId)
    {
        this.cost = cost;
        this.rowId = rowId;
        RefreshText();
    }

    /// <summary>
    /// When selected, it shows the highlight and remove icon and hides the coin price; when
    /// unselected, it does the reverse.
    /// </summary>
    void Refresh()
    {
        imageHighlight.enabled = isSelected;
        objectCoin.SetActive(!isSelected);
        objectRemove.SetActive(isSelected);
    }

    void RefreshText()
    {
        textCoin.text = cost.ToString();
    }

    public bool IsSelected
    {
        get
        {
            return this.isSelected;
        }
        set
        {
            this.isSelected = value;
            Refresh();
        }
    }

}
