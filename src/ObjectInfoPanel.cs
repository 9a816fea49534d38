/*
 * Keeps a panel about one map object current by subscribing to that object's health and
 * destruction events while shown. Show drops any earlier subscription before taking the new
 * object, and both Hide and the object's destruction unsubscribe, so at most one object is
 * followed at a time.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Health of the selected object, and the level of a node; follows the object's health while shown.
/// </summary>
public class ObjectInfoPanel : UIWorldInfoPanel
{
    [SerializeField]
    private Text health;
    [SerializeField]
    private LevelProgressBar levelBar;

    private SpaceObjectBehaviour followed;

    public override void Show(SpaceObjectBehaviour spaceObj)
    {
        Unfollow();
        followed = spaceObj;
        spaceObj.onHealthChanged += OnHealthChanged;
        spaceObj.onDestroyed += Hide;
        base.Show(spaceObj);
    }

    public override void Hide()
    {
        Unfollow();
        base.Hide();
    }

    private void Unfollow()
    {
        // Reference check: a destroyed object still holds the handlers.
        if (!ReferenceEquals(followed, null))
        {
            followed.onHealthChanged -= OnHealthChanged;
            followed.onDestroyed -= Hide;
            followed = null;
        }
    }

    private void OnHealthChanged(SpaceObjectBehaviour spaceObj)
    {
        Redraw();
    }

    protected override void Redraw()
    {
        base.Redraw();
        if (spaceObj == null) return;
        // Ceiling rounds partial health up, e.g. 12.2 of 40 reads "13/40", so a nearly dead object
        // never shows 0.
        health.text = Math.Ceiling(spaceObj.Health) + "/" + Math.Ceiling(spaceObj.MaxHealth);
        NodeBehaviour node = spaceObj as NodeBehaviour;
        if (node != null)
        {
            levelBar.Show();
            levelBar.SetValue(node.Level, node.objectData.MaxLevel);
        }
        else
        {
            levelBar.Hide();
        }
    }
}
