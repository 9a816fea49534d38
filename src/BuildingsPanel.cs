using UnityEngine;
using UnityEngine.UI;

public class BuildingsPanel : MonoBehaviour
{
    [SerializeField]
    private NodeBehaviour[] buildings;
    [SerializeField]
    private Button[] buildButtons;

    private bool interactable = true;

    public bool Interactable
    {
        get { return interactable; }
        set
        {
            interactable = value;
            for (int i = 0; i < buildButtons.Length; i++)
            {
                buildButtons[i].interactable = value;
            }
        }
    }

    /// <summary>
    /// Set for a drag started by a key: its drop pays for the node at once (GameUIScreen resets it).
    /// </summary>
    public bool HotKeyMode { get; set; }

    /// <summary>
    /// Called from UI: a new node follows the pointer until dropped.
    /// </summary>
    public void Build(int index)
    {
        if (!interactable) return;
        HotKeyMode = false;
        NodeBehaviour node = Instantiate(buildings[index], Game.Instance.map.transform);
        WorldInputsManager.Instance.EnableObjectDraggingControls(node);
    }

    public void BuildWithHotKey(int index)
    {
        if (!interactable) return;
        Build(index);
        HotKeyMode = true;
    }
}
