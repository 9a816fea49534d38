/*
 * Allows one training button to be selected at a time. A click moves the selection marker to that
 * button and shows the info panel for its missionKey. Closing the info panel, or enabling the
 * panel again, clears the selection.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TrainingPanel : UIPanel
{
    private TrainingButton[] m_buttons;

    [SerializeField]
    private RectTransform selection;

    [SerializeField]
    private TrainingInfoPanel infoPanel;

    private TrainingButton selectedButton;

	/// <summary>
	/// Child buttons are collected on first use; an empty result is rescanned on the next read.
	/// </summary>
	private TrainingButton[] Buttons
	{
		get
		{
            if(m_buttons == null || m_buttons.Length == 0)
            {
                m_buttons = GetComponentsInChildren<TrainingButton>();
            }
            return m_buttons;
		}
	}

    protected override void OnEnable()
    {
        base.OnEnable();

        // Clears any selection left from the previous time the panel was open, before the click
        // handlers are attached.
        DeselectMission();

        for (int i = 0; i < Buttons.Length; i++)
        {
            Buttons[i].onPointerClick += SelectMission;
        }

        infoPanel.onClose += DeselectMission;
    }

    protected override void OnDisable()
    {
        base.OnDisable();

        for (int i = 0; i < Buttons.Length; i++)
        {
            Buttons[i].onPointerClick -= SelectMission;
        }

        infoPanel.onClose -= DeselectMission;

        // Hiding here doesn't clear selectedButton; that happens on the next enable.
        infoPanel.Hide();
    }

    private void SelectMission(TrainingButton tb)
    {
        // Clicking the already selected button does nothing, so the info panel is not shown again.
        if (selectedButton != tb)
        {
            DeselectMission();
            selectedButton = tb;

            selection.gameObject.SetActive(true);
            // The button's anchoredPosition is copied as is into the marker.
            selection.anchoredPosition = tb.RectTransform.anchoredPosition;

            infoPanel.Show(tb.missionKey);
        }
    }

    private void DeselectMission()
    {
        selectedButton = null;
        selection.gameObject.SetActive(false);
    }
}
