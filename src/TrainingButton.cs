/*
 * Button that raises onPointerClick with itself after the base click handling, and carries the
 * missionKey of a training mission. Its RectTransform is looked up on first use and cached.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class TrainingButton : MultiImageButton
{
    public string missionKey;

    public event Action<TrainingButton> onPointerClick;

    private RectTransform m_rectTransform;

    public RectTransform RectTransform
    {
        get
        {
            if (m_rectTransform == null)
            {
                m_rectTransform = GetComponent<RectTransform>();
            }
            return m_rectTransform;
        }
    }

    public override void OnPointerClick(PointerEventData eventData)
    {
        base.OnPointerClick(eventData);

        // With no subscribers the event isn't raised.
        if (onPointerClick == null) return;

        onPointerClick(this);
    }
}
