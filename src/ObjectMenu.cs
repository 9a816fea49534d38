using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Buttons for the features of the selected node (upgrade, researches); other objects show none.
/// </summary>
public class ObjectMenu : UIWorldInfoPanel
{
    [SerializeField]
    private Button[] featureButtons;

    private readonly List<NodeFeatureBase> features = new List<NodeFeatureBase>();

    // Redrawn every frame, so buttons follow minerals and the node's process.
    private void Update()
    {
        if (spaceObj == null)
        {
            Hide();
            return;
        }
        Redraw();
    }

    protected override void Redraw()
    {
        base.Redraw();
        features.Clear();
        NodeBehaviour node = spaceObj as NodeBehaviour;
        if (node != null)
        {
            foreach (NodeFeatureBase feature in node.Features)
            {
                if (feature.CanShow()) features.Add(feature);
            }
        }
        for (int i = 0; i < featureButtons.Length; i++)
        {
            bool shown = i < features.Count;
            if (featureButtons[i].gameObject.activeSelf != shown)
            {
                featureButtons[i].gameObject.SetActive(shown);
            }
            if (!shown) continue;
            NodeFeatureBase feature = features[i];
            feature.RefreshInfo();
            featureButtons[i].GetComponentsInChildren<Text>()[0].text =
                LocalizationManager.Instance.Get(feature.research.ToString()) + " " + feature.mineralsCost;
            featureButtons[i].interactable = feature.CanUse();
        }
    }

    /// <summary>
    /// Called from UI.
    /// </summary>
    public void UseFeature(int index)
    {
        features[index].Use();
        Redraw();
    }

    public void OnWorldClick()
    {
        Hide();
    }

    /// <summary>
    /// Only hides: the selected object is never destroyed by its menu.
    /// </summary>
    public override void Cancel()
    {
        Hide();
    }
}
