/*
 * Holds references for one row of a score list: id, background, rank, name, score and picture.
 */
using UnityEngine;
using UnityEngine.UI;

public class ListItemScore : MonoBehaviour {
    public string uniqueId;

    public Image imageBG;

    public Text txtNumber;
    public Text txtName;
    public Text txtScore;

    public Image imageProfile;
}
