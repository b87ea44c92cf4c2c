/*
 * Holds the label and picture fields that the leaderboard fills for one Facebook profile row.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProfileUI : MonoBehaviour
{
    public Text label;
    public RawImage texture;
}
