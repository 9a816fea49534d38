/*
 * Shows the campaign map of mission buttons, lets the player pick one and opens its info panel.
 * Selecting moves a highlight onto the chosen button and shows the mission info. Closing the info
 * panel, disabling the map or picking a locked mission clears that selection. Redraw refreshes
 * every button from mission progress and scrolls the content so the last mission is centred where
 * bounds allow; Show calls it before raising onShow.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class MapPanel : UIPanel, IBeginDragHandler
{
    /// <summary>
    /// Invoked when the panel is shown
    /// </summary>
    public event Action onShow;

    /// <summary>
    /// Found lazily among the children, hidden ones too (a progress reset redraws the hidden map); the
    /// lookup is repeated while the array is empty.
    /// </summary>
    private MissionButton[] m_missionButtons;
    private MissionButton[] MissionButtons
    {
        get
        {
            if(m_missionButtons == null || m_missionButtons.Length == 0)
            {
                m_missionButtons = GetComponentsInChildren<MissionButton>(true);
            }
            return m_missionButtons;
        }
    }

    [SerializeField]
    private UIMultiGraphics selection;

    [SerializeField]
    private MissionInfoPanel missionInfoPanel;

    private MissionButton selectedButton;

    /// <summary>
    /// Transform of buttons container for scrolling
    /// </summary>
    [SerializeField]
    private RectTransform contentContainer;

    protected override void OnEnable()
    {
        base.OnEnable();

        for (int i = 0; i < MissionButtons.Length; i++)
        {
            MissionButtons[i].onPointerClick += SelectMission;
        }

        missionInfoPanel.onClose += DeselectMission;
    }

    protected override void OnDisable()
    {
        base.OnDisable();

        for (int i = 0; i < MissionButtons.Length; i++)
        {
            MissionButtons[i].onPointerClick -= SelectMission;
        }

        // Unsubscribed before Hide, so the onClose that Hide raises no longer reaches
        // DeselectMission; it is called directly below.
        missionInfoPanel.onClose -= DeselectMission;
        missionInfoPanel.Hide();
        // The hidden map keeps no selection, so the same mission can be chosen again when it shows.
        DeselectMission();
    }

    private void SelectMission(MissionButton mb)
    {
        // A locked mission opens the purchase flow instead and leaves nothing selected.
        if(MonoSingletone<FullGameLocker>.Instance.IsMissionLocked(mb.missionKey))
        {
            ItemsShop.InitPurchase(PurchaseItemType.UNLOCK_GAME);
            DeselectMission();
            return;
        }

        // Clicking the button that is already selected does nothing; it does not toggle off.
        if(selectedButton != mb)
        {
            DeselectMission();

            selectedButton = mb;
            selectedButton.SetSelected(true);

            selection.gameObject.SetActive(true);
            selection.RectTransform.anchoredPosition = mb.RectTransform.anchoredPosition;
            selection.Color = mb.Color;

            missionInfoPanel.Show(mb.missionKey);
        }
    }

    private void DeselectMission()
    {
        if(selectedButton != null)
        {
            selectedButton.SetSelected(false);
            selectedButton = null;
        }

        selection.gameObject.SetActive(false);
    }

    public override void Show()
    {
        base.Show();
        Redraw();
        if(onShow != null) onShow();
    }

    public void Redraw()
    {
        missionInfoPanel.Hide();

        // Falls back to the first button when no key matches LastMissionKey, so at least one
        // mission button must exist.
        MissionButton lastMb = MissionButtons[0];
        for (int i = 0; i < MissionButtons.Length; i++)
        {
            MissionButtons[i].SetSelected(false);
            MissionButtons[i].SetInteractable(MonoSingletone<Game>.Instance.missions.IsOpened(MissionButtons[i].missionKey));
            MissionButtons[i].RedrawRewardBar();

            if (MissionButtons[i].missionKey == MonoSingletone<Game>.Instance.missions.LastMissionKey)
            {
                lastMb = MissionButtons[i];
            }
        }

        // Centres the last mission, clamped so the content never scrolls past its edges. Width
        // 1000, content 3000 and button x 2200 give 500 - 2200 = -1700, which lies within [-2000,
        // 0]; button x 200 gives 300, which is clamped to 0.
        float offset = RectTransform.rect.width / 2 - lastMb.RectTransform.anchoredPosition.x;
        offset = Mathf.Clamp(offset, RectTransform.rect.width - contentContainer.rect.width, 0);

        contentContainer.anchoredPosition = new Vector2(offset, 0);
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        // Starting a drag closes the info panel, and its onClose clears the selection.
        missionInfoPanel.Hide();
    }
}
