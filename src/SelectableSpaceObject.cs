/*
 * Space object that publishes itself on the game's selection and deselection events.
 */
using UnityEngine;

public class SelectableSpaceObject : SpaceObjectBehaviour, ISelectableWorldObject
{
    public void OnWorldSelect()
    {
        Game.Instance.events.objectSelected.Publish(this);
    }

    public void OnWorldDeselect()
    {
        Game.Instance.events.objectDeselected.Publish(this);
    }
}
