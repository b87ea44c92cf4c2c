/*
 * Arranges the in-game HUD for the powerups chosen before a round. One powerup shows the single
 * icon, two show a pair of icons, and any other count hides the powerup panel. The score block
 * sits at x = 0 when a panel shows and moves to x = 15 otherwise. SetPowerupIcon maps each powerup
 * id to one of five sprites.
 */
using UnityEngine;
using UnityEngine.UI;
using Popup;
using Google2u;

public class GameMenuController : MonoBehaviour
{
    public RectTransform scoreObj;
    public Transform powerupObj;
    public Image powerupIcon;
    public GameObject objPowerSingleIcon;

    [Header("Powerup Icon for 2 selected")]
    public GameObject obj2Icons;
    public Image powerupIconA;
    public Image powerupIconB;

    [Header("Power Up Icon Resources")]
    public Sprite power1;
    public Sprite power2;
    public Sprite power3;
    public Sprite power4;
    public Sprite power5;

    public void OpenPause()
    {
        // Opens the pause popup right after the current popup, animated from the centre.
        PopupSystem.Instance.OpenPop(PopupType.PAUSE, PopupInsertWindowStyle.RIGHT_AFTER_THIS, PopupAnimWindowStyle.FROM_CENTER);
    }

    public void SetGameUIWithPowerup()
    {
        Vector2 v = Vector2.zero;
        if (StaticManager.Instance.SELECTED_POWER_TYPES.Count == 1)
        {
            objPowerSingleIcon.SetActive(true);
            powerupObj.gameObject.SetActive(true);
            // Only the x of the score block changes; its y keeps the layout value.
            v = scoreObj.localPosition;

            v.x = 0;
            scoreObj.localPosition = v;
            powerupIcon.enabled = true;

            obj2Icons.SetActive(false);
            SetPowerupIcon(powerupIcon, StaticManager.Instance.SELECTED_POWER_TYPES[0]);
        }
        else if (StaticManager.Instance.SELECTED_POWER_TYPES.Count == 2)
        {
            objPowerSingleIcon.SetActive(false);
            obj2Icons.SetActive(true);

            // With two powerups, the single icon image is disabled and the two-icon group shows
            // instead.
            powerupIcon.enabled = false;
            powerupObj.gameObject.SetActive(true);
            v = scoreObj.localPosition;

            v.x = 0;
            scoreObj.localPosition = v;

            SetPowerupIcon(powerupIconA, StaticManager.Instance.SELECTED_POWER_TYPES[0]);
            SetPowerupIcon(powerupIconB, StaticManager.Instance.SELECTED_POWER_TYPES[1]);
        }
        else
        {
            // Covers no powerup selected as well as any count above two.
            powerupObj.gameObject.SetActive(false);
            v = scoreObj.localPosition;
            v.x = 15;
            scoreObj.localPosition = v;
        }
    }

    void SetPowerupIcon(Image image, Powerup.rowIds type)
    {
        // Sprite slots do not follow id order: extra life uses power1 and bullet speed uses
        // power2. An id with no case leaves the image's sprite unchanged.
        switch (type)
        {
            case Powerup.rowIds.ID_BULLET_SPEED:
                image.sprite = power2;
                break;
            case Powerup.rowIds.ID_EXTRA_COIN:
                image.sprite = power3;
                break;
            case Powerup.rowIds.ID_EXTRA_LIFE:
                image.sprite = power1;
                break;
            case Powerup.rowIds.ID_MOVE_SPEED:
                image.sprite = power4;
                break;
            case Powerup.rowIds.ID_NUMBER_BULLET:
                image.sprite = power5;
                break;
        }
    }
}
