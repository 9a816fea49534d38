/*
 * A world-space panel that follows one space object at a time. Show returns any earlier helper
 * objects to the pool, spawns circles when the object is a node, then moves itself and those
 * circles onto the object. Hide and Cancel both clear the tracked object and return the helpers to
 * the pool. Cancel also destroys the object and turns off dragging controls.
 */
using System.Collections.Generic;
using UnityEngine;
///Backgroung object for widgets on UI World space
public class UIWorldInfoPanel : UIPanel
{
    protected SpaceObjectBehaviour spaceObj;
    private List<BaseBehaviour> tempSpawnedObjects = new List<BaseBehaviour>();

    public virtual void Show(SpaceObjectBehaviour spaceObj)
    {
        base.Show();
        // Clearing before the new object is stored means a repeated Show leaves no earlier circles
        // behind.
        Clear();
        this.spaceObj = spaceObj;
        NodeBehaviour node = spaceObj as NodeBehaviour;
        if (node != null)
        {
            tempSpawnedObjects.AddRange(NodeCirclesFactory.Create(node));
        }
        Redraw();        
    }

    public void Hide(SpaceObjectBehaviour spaceObj)
    {
        // The argument is ignored, so the panel hides whatever object is passed.
        Hide();
    }

    public override void Hide()
    {
        base.Hide();        
        spaceObj = null;
        Clear();
    }

    protected virtual void Clear()
    {
        for (int i = 0; i < tempSpawnedObjects.Count; i++)
        {
            PoolManager.PushToPool(tempSpawnedObjects[i]);
        }
        tempSpawnedObjects.Clear();
    }

    public virtual void Cancel()
    {
        if (spaceObj != null)
        {
            spaceObj.DestroyImmediate();
        }
        WorldInputsManager worldInputsManager = WorldInputsManager.Instance;
        if (worldInputsManager != null)
        {
            worldInputsManager.DisableObjectDraggingControls();
        }
        Hide();
    }

    protected virtual void Redraw()
    {
        if (spaceObj != null)
        {
            transform.position = spaceObj.transform.position;

            for (int i = 0; i < tempSpawnedObjects.Count; i++)
            {
                tempSpawnedObjects[i].transform.position = spaceObj.transform.position;                
            }
        }
    }
}
