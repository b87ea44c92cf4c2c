/*
 * Drives a horizontal avatar carousel. Start builds twelve item objects under the layout group,
 * fills them from the current theme's avatar list, and hooks the drag and scroll callbacks. As the
 * scroll slows, OnScrollChanged picks the item closest to centerPoint. Update then tweens the
 * layout group so that item sits on the center, and refreshes the play button's lock state and
 * price. The chosen item's RowId is written to ThemeManager as the player's selection. The play
 * button either buys a locked avatar from the bank, which refreshes tints and tracks collection
 * achievements, or starts the game for an unlocked one. The callbacks share their state through
 * readyToSnapItem, hasFoundNearest, nearestObject and targetPosition.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using DG.Tweening;
using Google2u;
using Popup;

public class AvatarSelectionController : MonoBehaviour
{
    public UI_InfiniteScroll infiniteScroll;
    public HorizontalLayoutGroup hlg;
    public GameObject prefabItem;
    /// <summary>
    /// World-space reference point. The item nearest to it is the selection, and snapping moves the
    /// layout group until that item's x matches it.
    /// </summary>
    public Transform centerPoint;
    public AvatarScrollRect scrollRect;
    private PlayerController playerController;
    public GameObject objectBtnPlay;
    private MainMenuPlayButton playButton;

    /// <summary>
    /// The twelve items created in Start, in creation order. Indexes into this list are the
    /// positions used by ScrollToPosition and GetCurrentAvatarPosition.
    /// </summary>
    private List<Transform> avatarLists;
    /// <summary>
    /// The selected item. It stays null until the first slow scroll callback or ScrollToPosition.
    /// StartGame, OnClickPlayButton and UpdateThemeAvatarLockStatus do nothing while it is null.
    /// </summary>
    private GameObject nearestObject;
    private ThemeAvatarController avatarController;
    /// <summary>
    /// False while the user drags and after a snap has started, so Update starts one tween per
    /// selection. It becomes true again at the end of a drag or in ScrollToPosition.
    /// </summary>
    private bool readyToSnapItem = true;
    /// <summary>
    /// Cleared on every scroll value change and set again only once the scroll is slow enough for a
    /// nearest item to be chosen, so Update does not snap while the scroll is still fast.
    /// </summary>
    private bool hasFoundNearest = true;
    /// <summary>
    /// World position of the chosen item at the moment it was chosen. Update only compares its x
    /// with centerPoint to decide whether a snap is needed.
    /// </summary>
    private Vector2 targetPosition = Vector2.zero;

    // Use this for initialization
    void Start()
    {
        avatarLists = new List<Transform>();
        playButton = objectBtnPlay.GetComponent<MainMenuPlayButton>();

        // Twelve items are created no matter how many avatars the theme has. SetTheme repeats the
        // theme list across them, so the same avatar can appear on several items.
        for (int i = 0; i < 12; i++)
        {
            GameObject obj = Instantiate(prefabItem);

            obj.transform.SetParent(hlg.transform);

            AvatarObject avatarObject = obj.GetComponent<AvatarObject>();

            avatarObject.SetTargetPoint(centerPoint.position);

            obj.name = "avatar" + i;

            avatarLists.Add(obj.transform);
        }

        // Must run after the loop, because SetTheme writes sprites and RowIds into the items
        // already in avatarLists.
        SetTheme(ThemeManager.Instance.themeTypes);

        // Dragging suspends snapping. Releasing re-enables it, so Update can center the nearest
        // item once the scroll slows.
        scrollRect.SetOnBeginDrag(() =>
        {
            readyToSnapItem = false;
        });

        scrollRect.SetOnEndDrag(() =>
        {
            readyToSnapItem = true;
        });

        scrollRect.onValueChanged.AddListener(OnScrollChanged);

        hlg.CalculateLayoutInputHorizontal();

        infiniteScroll.Init();

        // Restores the saved index through the coroutine, so the selection is applied 0.2 seconds
        // later rather than during Start.
        SmoothScrollPosition(StaticManager.Instance.SELECTED_AVATAR_POSITION);
    }

    /// <summary>
    /// Selects index 1 after the same 0.2 second delay. Default starts it.
    /// </summary>
    IEnumerator ScrollToDefault()
    {
        yield return new WaitForSeconds(0.2f);

        ScrollToPosition(1);
    }

    IEnumerator ScrollPosition(int position)
    {
        yield return new WaitForSeconds(0.2f);

        ScrollToPosition(position);
    }

    /// <summary>
    /// Acts only when an item is selected. A locked avatar opens the more-coins popup instead of
    /// starting the game, and the lock is checked here even when OnClickPlayButton has already
    /// checked it.
    /// </summary>
    public void StartGame()
    {
        if (nearestObject != null)
        {
            AvatarObject avatarObject = nearestObject.GetComponent<AvatarObject>();
            ThemeAvatarRow avatarRow = ThemeAvatar.Instance.GetRow(avatarObject.RowId);
            ThemeAvatarModel themeAvatarModel = GameSaveManager.Instance.ThemeAvatarInfo.GetThemeAvatarInfobyRowId(avatarObject.RowId);

            if (themeAvatarModel.Locked)
            {
                PopupSystem.Instance.OpenPop(PopupType.MORE_COINS, PopupInsertWindowStyle.RIGHT_AFTER_THIS, PopupAnimWindowStyle.FROM_CENTER);
            }
            else
            {
                StaticManager.Instance.GetGameMenuTransitionController().StartGame();
            }
        }
    }

    public void Default()
    {
        StartCoroutine(ScrollToDefault());
    }

    public void SmoothScrollPosition(int position)
    {
        StartCoroutine(ScrollPosition(position));
    }

    /// <summary>
    /// Linear search for the selected item's index. It returns 0 both for the first item and when
    /// nothing is selected, so callers cannot tell these two cases apart.
    /// </summary>
    public int GetCurrentAvatarPosition()
    {
        if (nearestObject != null)
        {
            for (int i = 0; i < avatarLists.Count; i++)
            {
                if (nearestObject == avatarLists[i].gameObject)
                {
                    return i;
                }
            }
        }

        return 0;
    }

    /// <summary>
    /// Cached FindObjectOfType lookup. While no PlayerController exists the field stays null, and
    /// the scene is searched again on every access.
    /// </summary>
    private PlayerController GetPlayerController
    {
        get
        {
            if (playerController == null)
            {
                playerController = (PlayerController)FindObjectOfType(typeof(PlayerController));
            }

            return playerController;
        }
    }

    private void AnimationOnEnter()
    {
        Vector2 scrollMin = infiniteScroll.GetComponent<RectTransform>().offsetMin;
        scrollMin.x = -200f;
    }

    /// <summary>
    /// Only when a PlayerController exists, this lifts the layout group to y = 30 and hides the
    /// player's main sprite while the carousel is shown. OnDisable shows the sprite again.
    /// </summary>
    public void OnEnable()
    {
        if (GetPlayerController != null)
        {
            Vector2 centerOriginal = hlg.GetComponent<RectTransform>().anchoredPosition;
            centerOriginal.y = 30f;
            hlg.GetComponent<RectTransform>().anchoredPosition = centerOriginal;

            GetPlayerController.mainSpriteRenderer.enabled = false;
            AnimationOnEnter();
        }
    }

    public void OnDisable()
    {
        if (GetPlayerController != null)
        {
            GetPlayerController.mainSpriteRenderer.enabled = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Snaps only when the user is not dragging and OnScrollChanged or ScrollToPosition has
        // chosen an item.
        if (readyToSnapItem && hasFoundNearest)
        {
            // Any non-zero x offset between the stored target and centerPoint triggers a snap.
            if (Mathf.Abs(targetPosition.x - centerPoint.position.x) > 0)
            {
                // Cleared first so the tween starts once rather than every frame. It stays false
                // until the next end of drag or ScrollToPosition.
                readyToSnapItem = false;

                if (nearestObject != null)
                {
                    scrollRect.StopMovement();

                    RectTransform rect = hlg.GetComponent<RectTransform>();
                    Vector3 nextTarget = rect.position;
                    // Shifts the group by the item's offset from center. With the item at x = 5.3
                    // and the center at x = 5.0, the group moves 0.3 left, which lands the item on
                    // the center over 0.2 seconds.
                    nextTarget.x -= (nearestObject.transform.position.x - centerPoint.position.x);
                    DOTween.To(() => rect.position, x => rect.position = x, nextTarget, 0.2f).Play();

                    // The play button's lock flag and price follow the snapped item.
                    UpdateThemeAvatarLockStatus();
                }
            }
        }
    }

    /// <summary>
    /// Runs on every scroll change, but chooses the nearest item only when the absolute horizontal
    /// velocity is 20 or less. During fast flings hasFoundNearest stays false until a slower
    /// callback arrives.
    /// </summary>
    public void OnScrollChanged(Vector2 value)
    {
        hasFoundNearest = false;

        if (Mathf.Abs(scrollRect.velocity.x) <= 20.0f)
        {
            if (!hasFoundNearest)
            {
                float lastPosition = float.MaxValue;
                int nearestTarget = -1;

                for (int i = 0; i < avatarLists.Count; i++)
                {
                    // Positions are compared as Vector2, so z is ignored. The strict less-than
                    // test keeps the earliest item when two are equally near.
                    if (Vector2.Distance(centerPoint.position, avatarLists[i].position) < lastPosition)
                    {
                        lastPosition = Vector2.Distance(centerPoint.position, avatarLists[i].position);
                        nearestTarget = i;
                    }
                }

                // nearestTarget stays -1 only if avatarLists is empty.
                if (nearestTarget >= 0)
                {
                    hasFoundNearest = true;
                }

                if (hasFoundNearest)
                {
                    targetPosition = avatarLists[nearestTarget].position;
                    nearestObject = avatarLists[nearestTarget].gameObject;

                    // Stopping the inertia here leaves the remaining alignment to the tween in
                    // Update.
                    scrollRect.StopMovement();

                    // The selection is published as soon as it is detected, before the snap tween
                    // runs.
                    UpdateGlobalSelectedAvatarId();
                }
            }
        }
    }

    /// <summary>
    /// Both branches pass the row's cost; only the lock flag differs.
    /// </summary>
    private void UpdateThemeAvatarLockStatus()
    {
        if (nearestObject != null)
        {
            AvatarObject nearestAvatarObject = nearestObject.GetComponent<AvatarObject>();
            ThemeAvatarRow avatarRow = ThemeAvatar.Instance.GetRow(nearestAvatarObject.RowId);
            ThemeAvatarModel themeAvatarModel = GameSaveManager.Instance.ThemeAvatarInfo.GetThemeAvatarInfobyRowId(nearestAvatarObject.RowId);

            if (themeAvatarModel.Locked)
            {
                playButton.SetLock(true, avatarRow._Cost);
            }
            else
            {
                playButton.SetLock(false, avatarRow._Cost);
            }
        }
    }

    public void UpdateGlobalSelectedAvatarId()
    {
        // Needs nearestObject to be set. Both callers in this class assign it just before calling.
        ThemeManager.Instance.playerThemeTypes = nearestObject.GetComponent<AvatarObject>().RowId;
    }

    /// <summary>
    /// Selects the item at a list index and arms Update to snap to it on the next frame. Indexes
    /// not below avatarLists.Count are ignored.
    /// </summary>
    private void ScrollToPosition(int position)
    {
        if (position < avatarLists.Count)
        {
            bool hasSetNewTarget = false;

            // if nearestObject has some duplicate items
            if (nearestObject == avatarLists[position].gameObject)
            {
                AvatarObject ato = avatarLists[position].GetComponent<AvatarObject>();

                foreach (Transform item in avatarLists)
                {
                    AvatarObject ato2 = item.GetComponent<AvatarObject>();

                    if (item.gameObject != nearestObject && ato2.RowId == ato.RowId)
                    {
                        // found new object
                        targetPosition = item.position;
                        nearestObject = item.gameObject;
                        hasSetNewTarget = true;
                        break;
                    }
                }
            }

            // This covers the normal case, and also the fallback when no other copy of the row
            // exists.
            if (!hasSetNewTarget)
            {
                targetPosition = avatarLists[position].position;
                nearestObject = avatarLists[position].gameObject;
            }

            scrollRect.StopMovement();

            // Both flags are set, so Update snaps without waiting for a scroll callback or the end
            // of a drag.
            hasFoundNearest = true;
            readyToSnapItem = true;

            UpdateGlobalSelectedAvatarId();
        }
    }

    public void OnClickPlayButton()
    {
        if (nearestObject == null) return;
        AvatarObject nearestAvatarObject = nearestObject.GetComponent<AvatarObject>();
        ThemeAvatarRow avatarRow = ThemeAvatar.Instance.GetRow(nearestAvatarObject.RowId);
        ThemeAvatarModel themeAvatarModel = GameSaveManager.Instance.ThemeAvatarInfo.GetThemeAvatarInfobyRowId(nearestAvatarObject.RowId);

        // For a locked avatar the click is a purchase attempt at the row's cost. For an unlocked
        // avatar the click starts the game.
        if (themeAvatarModel.Locked)
        {
            // The result of PurchaseItem decides between unlocking the avatar and showing the
            // more-coins popup.
            if (GameSaveManager.Instance.BankInfo.PurchaseItem(avatarRow._Cost))
            {
                GameSaveManager.Instance.ThemeAvatarInfo.PurchaseThemeAvatar(nearestAvatarObject.RowId);
                StaticManager.Instance.GetGameMenuTransitionController().PushToObserverUI();
                // Re-running SetTheme retints every item, so all copies of the bought avatar lose
                // the disabled colour.
                SetTheme(ThemeManager.Instance.themeTypes);
                UpdateThemeAvatarLockStatus();

                // unlock items popups
                PopupUnlockItem popupUnlocks = PopupSystem.Instance.OpenPop(PopupType.UNLOCK_ITEMS, PopupInsertWindowStyle.RIGHT_AFTER_THIS, PopupAnimWindowStyle.FROM_CENTER).GetComponent<PopupUnlockItem>();
                Sprite spriteItem = StaticManager.Instance.GetThemeAvatarController.GetThemeAvatarSpriteByType(nearestAvatarObject.RowId);

                popupUnlocks.SetItemImage(spriteItem);
                popupUnlocks.Show();

                // Achievements are counted after the purchase is saved, so the newly bought avatar
                // is included.
                checkAchievements();
            }
            else
            {
                PopupSystem.Instance.OpenPop(PopupType.MORE_COINS, PopupInsertWindowStyle.RIGHT_AFTER_THIS, PopupAnimWindowStyle.FROM_CENTER);
            }
        }
        else
        {
            StartGame();
        }
    }

    /// <summary>
    /// Checks the achievements.
    /// </summary>
    private void checkAchievements()
    {
        // Lock states default to true, so a theme that matches no case counts nothing.
        bool secondLocked = true;
        bool thirdLocked = true;
        bool fourthLocked = true;
        bool fifthLocked = true;
        bool sixthLocked = true;
        string achievementKey = string.Empty;

        // Each theme checks its avatars with suffixes B to F; the theme's A avatar is not part of
        // the count.
        switch (ThemeManager.Instance.themeTypes)
        {
            case Theme.rowIds.ID_THEME_A:
                secondLocked = GameSaveManager.Instance.ThemeAvatarInfo.GetThemeAvatarInfobyRowId(ThemeAvatar.rowIds.ID_CHAR_A_B).Locked;
                thirdLocked = GameSaveManager.Instance.ThemeAvatarInfo.GetThemeAvatarInfobyRowId(ThemeAvatar.rowIds.ID_CHAR_A_C).Locked;
                fourthLocked = GameSaveManager.Instance.ThemeAvatarInfo.GetThemeAvatarInfobyRowId(ThemeAvatar.rowIds.ID_CHAR_A_D).Locked;
                fifthLocked = GameSaveManager.Instance.ThemeAvatarInfo.GetThemeAvatarInfobyRowId(ThemeAvatar.rowIds.ID_CHAR_A_E).Locked;
                sixthLocked = GameSaveManager.Instance.ThemeAvatarInfo.GetThemeAvatarInfobyRowId(ThemeAvatar.rowIds.ID_CHAR_A_F).Locked;
                achievementKey = GameConfig.SEA_AQUARIUM_COLLECTIONS;
                break;

            case Theme.rowIds.ID_THEME_B:
                secondLocked = GameSaveManager.Instance.ThemeAvatarInfo.GetThemeAvatarInfobyRowId(ThemeAvatar.rowIds.ID_CHAR_B_B).Locked;
                thirdLocked = GameSaveManager.Instance.ThemeAvatarInfo.GetThemeAvatarInfobyRowId(ThemeAvatar.rowIds.ID_CHAR_B_C).Locked;
                fourthLocked = GameSaveManager.Instance.ThemeAvatarInfo.GetThemeAvatarInfobyRowId(ThemeAvatar.rowIds.ID_CHAR_B_D).Locked;
                fifthLocked = GameSaveManager.Instance.ThemeAvatarInfo.GetThemeAvatarInfobyRowId(ThemeAvatar.rowIds.ID_CHAR_B_E).Locked;
                sixthLocked = GameSaveManager.Instance.ThemeAvatarInfo.GetThemeAvatarInfobyRowId(ThemeAvatar.rowIds.ID_CHAR_B_F).Locked;
                achievementKey = GameConfig.GALAXY_COLLECTIONS;
                break;

            case Theme.rowIds.ID_THEME_C:
                secondLocked = GameSaveManager.Instance.ThemeAvatarInfo.GetThemeAvatarInfobyRowId(ThemeAvatar.rowIds.ID_CHAR_C_B).Locked;
                thirdLocked = GameSaveManager.Instance.ThemeAvatarInfo.GetThemeAvatarInfobyRowId(ThemeAvatar.rowIds.ID_CHAR_C_C).Locked;
                fourthLocked = GameSaveManager.Instance.ThemeAvatarInfo.GetThemeAvatarInfobyRowId(ThemeAvatar.rowIds.ID_CHAR_C_D).Locked;
                fifthLocked = GameSaveManager.Instance.ThemeAvatarInfo.GetThemeAvatarInfobyRowId(ThemeAvatar.rowIds.ID_CHAR_C_E).Locked;
                sixthLocked = GameSaveManager.Instance.ThemeAvatarInfo.GetThemeAvatarInfobyRowId(ThemeAvatar.rowIds.ID_CHAR_C_F).Locked;
                achievementKey = GameConfig.RAINBOW_DONUT_COLLECTIONS;
                break;

            case Theme.rowIds.ID_THEME_D:
                secondLocked = GameSaveManager.Instance.ThemeAvatarInfo.GetThemeAvatarInfobyRowId(ThemeAvatar.rowIds.ID_CHAR_D_B).Locked;
                thirdLocked = GameSaveManager.Instance.ThemeAvatarInfo.GetThemeAvatarInfobyRowId(ThemeAvatar.rowIds.ID_CHAR_D_C).Locked;
                fourthLocked = GameSaveManager.Instance.ThemeAvatarInfo.GetThemeAvatarInfobyRowId(ThemeAvatar.rowIds.ID_CHAR_D_D).Locked;
                fifthLocked = GameSaveManager.Instance.ThemeAvatarInfo.GetThemeAvatarInfobyRowId(ThemeAvatar.rowIds.ID_CHAR_D_E).Locked;
                sixthLocked = GameSaveManager.Instance.ThemeAvatarInfo.GetThemeAvatarInfobyRowId(ThemeAvatar.rowIds.ID_CHAR_D_F).Locked;
                achievementKey = GameConfig.SUPERHERO_COLLECTIONS;
                break;

            case Theme.rowIds.ID_THEME_E:
                secondLocked = GameSaveManager.Instance.ThemeAvatarInfo.GetThemeAvatarInfobyRowId(ThemeAvatar.rowIds.ID_CHAR_E_B).Locked;
                thirdLocked = GameSaveManager.Instance.ThemeAvatarInfo.GetThemeAvatarInfobyRowId(ThemeAvatar.rowIds.ID_CHAR_E_C).Locked;
                fourthLocked = GameSaveManager.Instance.ThemeAvatarInfo.GetThemeAvatarInfobyRowId(ThemeAvatar.rowIds.ID_CHAR_E_D).Locked;
                fifthLocked = GameSaveManager.Instance.ThemeAvatarInfo.GetThemeAvatarInfobyRowId(ThemeAvatar.rowIds.ID_CHAR_E_E).Locked;
                sixthLocked = GameSaveManager.Instance.ThemeAvatarInfo.GetThemeAvatarInfobyRowId(ThemeAvatar.rowIds.ID_CHAR_E_F).Locked;
                achievementKey = GameConfig.PAC_BOT_COLLECTIONS;
                break;
        }

        // Counts the unlocked avatars among the five. For example, in theme B with C and E
        // unlocked, the count is 2 and the GALAXY_COLLECTIONS key is tracked with 2.
        int achievementCount = 0;

        if (!secondLocked)
        {
            achievementCount += 1;
        }

        if (!thirdLocked)
        {
            achievementCount += 1;
        }

        if (!fourthLocked)
        {
            achievementCount += 1;
        }

        if (!fifthLocked)
        {
            achievementCount += 1;
        }

        if (!sixthLocked)
        {
            achievementCount += 1;
        }

        // Nothing is tracked for a theme outside A to E, or when none of the five avatars is
        // unlocked.
        if (achievementKey != string.Empty)
        {
            if (achievementCount > 0)
            {
                // collecting achievements.
                GameSaveManager.Instance.GameAchievementInfo.TrackAchievement(achievementKey, achievementCount);
            }
        }
    }

    /// <summary>
    /// Fills every item with the chosen theme's avatars and tints each one by its lock state. Does
    /// nothing if no ThemeAvatarController is available.
    /// </summary>
    public void SetTheme(Theme.rowIds id)
    {
        if (avatarController == null)
        {
            avatarController = StaticManager.Instance.GetThemeAvatarController;
        }

        List<AvatarSpriteIdModel> tempLists = null;

        if (avatarController != null)
        {
            switch (id)
            {
                // Any id without its own case, including ID_THEME_A, falls back to themeA.
                default:
                    {
						tempLists = avatarController.themeA;
                    }
                    break;

                case Theme.rowIds.ID_THEME_B:
                    {
                        tempLists = avatarController.themeB;
                    }
                    break;

                case Theme.rowIds.ID_THEME_C:
                    {
                        tempLists = avatarController.themeC;
                    }
                    break;

                case Theme.rowIds.ID_THEME_D:
                    {
                        tempLists = avatarController.themeD;
                    }
                    break;

                case Theme.rowIds.ID_THEME_E:
                    {
                        tempLists = avatarController.themeE;
                    }
                    break;
			}

			// 写入所有符合条件的 Avatar 信息
			for (int i = 0; i < this.avatarLists.Count; i++)
            {
                AvatarObject avatarObject = this.avatarLists[i].GetComponent<AvatarObject>();
                Image image = avatarObject.image;
                // Items wrap around the theme list. With 5 entries, items 0 to 11 get entries
                // 0,1,2,3,4,0,1,2,3,4,0,1.
                image.sprite = tempLists[i % tempLists.Count].sprite;
                avatarObject.RowId = tempLists[i % tempLists.Count].rowId;

                ThemeAvatarRow avatarRow = ThemeAvatar.Instance.GetRow(tempLists[i % tempLists.Count].rowId);
                ThemeAvatarModel themeAvatarModel = GameSaveManager.Instance.ThemeAvatarInfo.GetThemeAvatarInfobyRowId(tempLists[i % tempLists.Count].rowId);

                // Items with no saved model keep their previous colour.
                if (themeAvatarModel != null)
                {
                    if (themeAvatarModel.Locked)
                    {
                        image.color = GameConfig.AVATAR_DISABLED_COLOR;
                    }
                    else
                    {
                        image.color = Color.white;
                    }
                }
            }
        }
    }
}
