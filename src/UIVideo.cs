/*
 * A panel that shows a video render texture. Hiding it releases the texture's memory, and clicks
 * raise onPointerClick, which the video player uses to stop playback.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class UIVideo : UIPanel, IPointerClickHandler
{
    [SerializeField]
    private RenderTexture rt;

    public event Action onPointerClick;

    public override void Show()
    {
        base.Show();      
    }

    public override void Hide()
    {
        base.Hide();
        rt.Release();       
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (onPointerClick == null)
        {
            return;
        }
        onPointerClick();
    }
}
