/*
 * A map button for the mission named by missionKey, tinting all its graphics through the inherited
 * Color for the normal, hover, selected and disabled states. On enable it loads the mission's
 * reward count into the reward bar and marks each outgoing link by whether the mission is
 * completed. A click raises onPointerClick only while the button is interactable; otherwise it
 * plays the disabled sound.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MissionButton : UIMultiGraphics, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler
{
    public event Action<MissionButton> onPointerClick;

    [SerializeField]
    private Color normalColor;

    [SerializeField]
    private Color hoverColor;

    [SerializeField]
    private Color darkNormalColor;

    [SerializeField]
    private Color selectedColor;

    [SerializeField]
    private Color selectedTextColor;

    [SerializeField]
    private Color disabledColor;

    public string missionKey;

    [SerializeField]
    private Image lockImage;

    [SerializeField]
    private Image fillImage;

    [SerializeField]
    private Text text;

    [SerializeField]
    private CircleGrapicCountBar rewardBar;

    [SerializeField]
    private PlayableClip disabledSound;

    private bool isSelected;
    private bool isInteractable = true;

    [SerializeField]
    private List<UILink> outLinks = new List<UILink>();

    void OnEnable()
    {
        MissionData data = MonoSingletone<Game>.Instance.missions.GetDataByKey(missionKey);

        // The bar's icon colours are taken from the button colour at the moment it is enabled.
        rewardBar.normalIconColor = Color;
        rewardBar.disabledIconColor = darkNormalColor;

        rewardBar.maxCount = data.maxReward;
        rewardBar.SetCount(data.receivedReward);

        for (int i = 0; i < outLinks.Count; i++)
        {
            outLinks[i].SetActive(data.isCompleted);
        }
    }

    public void RedrawRewardBar()
    {
        MissionData data = MonoSingletone<Game>.Instance.missions.GetDataByKey(missionKey);
        // Does nothing when no data exists for the key.
        if(data != null)
        {
            rewardBar.SetCount(data.receivedReward);
        }
    }

    public void SetInteractable(bool interactable)
    {
        isInteractable = interactable;

        lockImage.gameObject.SetActive(!interactable);
        text.gameObject.SetActive(interactable);
        rewardBar.gameObject.SetActive(interactable);

        for (int i = 0; i < outLinks.Count; i++)
        {
            // The links take the colour that the button is given below.
            outLinks[i].SetColor(interactable ? normalColor : disabledColor);
        }

        // Deselects before the final colour is set, so the normal colour from SetSelected is
        // replaced by the disabled one.
        if (!isInteractable)
        {
            SetSelected(false);
        }
        Color = interactable ? normalColor : disabledColor;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (isInteractable)
        {
            if (onPointerClick != null) onPointerClick(this);
        } else
        {
            disabledSound.Play();
        }
    }

    public void SetSelected(bool selected)
    {
        isSelected = selected;
        fillImage.enabled = isSelected;
        text.color = isSelected ? selectedTextColor : normalColor;
        // Reads Color before the next line replaces it, so a selected bar takes the button's
        // previous colour.
        rewardBar.SetColor(isSelected ? Color : darkNormalColor);

        Color = isSelected ? selectedColor : normalColor;
    }

    #region IPointerEnterHandler implementation

    public void OnPointerEnter(PointerEventData eventData)
    {
        // The hover colour is applied even to a disabled button; OnPointerExit restores the
        // disabled colour.
        Color = hoverColor;
        text.color = isSelected ? selectedTextColor : hoverColor;
    }

    #endregion

    #region IPointerExitHandler implementation

    public void OnPointerExit(PointerEventData eventData)
    {
        // Restores the colour for the current state: disabled wins over selected, and selected
        // over normal.
        Color = isInteractable ? (isSelected ? selectedColor : normalColor) : disabledColor;
        text.color = isSelected ? selectedTextColor : normalColor;
    }

    #endregion
}
