using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Offers to pay for a dropped node; Cancel (from UIWorldInfoPanel) destroys the unpaid node.
/// </summary>
public class BuyMenu : UIWorldInfoPanel
{
    [SerializeField]
    private Text price;
    [SerializeField]
    private Button applyButton;

    public void Show(NodeBehaviour node)
    {
        base.Show(node);
        price.text = Price(node).ToString();
    }

    private void Update()
    {
        NodeBehaviour node = spaceObj as NodeBehaviour;
        if (node != null)
        {
            applyButton.interactable = Game.Instance.resources.Have(ResourceType.MINERAL, Price(node));
        }
    }

    protected override void Redraw()
    {
        base.Redraw();
        Update();
    }

    /// <summary>
    /// An unpaid node never outlives its menu (a new drag hides it).
    /// </summary>
    public override void Hide()
    {
        if (spaceObj != null && !spaceObj.IsDestroyed)
        {
            spaceObj.DestroyImmediate();
        }
        base.Hide();
    }

    public void Apply(NodeBehaviour node)
    {
        if (Game.Instance.resources.TryToSpend(ResourceType.MINERAL, Price(node)))
        {
            node.StartBuilding();
            MissionStats.Instance.NodeBuilt();
            WorldInputsManager.Instance.DisableObjectDraggingControls();
            // Forgotten before hiding, so the paid node is never destroyed as unpaid.
            spaceObj = null;
            Hide();
        }
        else
        {
            // A hot key drop applies without showing the menu, so the node is taken here.
            spaceObj = node;
            Cancel();
        }
    }

    /// <summary>
    /// Called from UI.
    /// </summary>
    public void Apply()
    {
        Apply(spaceObj as NodeBehaviour);
    }

    private static int Price(NodeBehaviour node)
    {
        return node.objectData.GetLevelData(1).mineralsRequired;
    }
}
