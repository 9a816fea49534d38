/*
 * Base for a node action paid with minerals. Use spends mineralsCost and starts the action as a
 * custom research on the NodeBehaviour of the same GameObject; subclasses put the action's effect
 * in ApplyResearch. CanUse requires an idle node and enough minerals, and CanShow requires the
 * linked research to be unlocked.
 */
using UnityEngine;

public class NodeFeatureBase : MonoBehaviour
{
    public ResearchType research;
    public ProcessType processType;

    public NodeBehaviour Node { get; protected set; }

    public int energyCost;
    public int mineralsCost;

    private void Awake()
    {
        Node = GetComponent<NodeBehaviour>();
    }

    public virtual void RefreshInfo()
    {
    }

    public virtual void Use()
    {
        if (Game.Instance.resources.TryToSpend(ResourceType.MINERAL, mineralsCost))
        {
            Node.StartCustomResearch(this);
        }
    }

    public virtual void ApplyResearch()
    {
    }

    public virtual bool CanUse()
    {
        return !Node.CurrentProcess.IsBusy && Game.Instance.resources.Have(ResourceType.MINERAL, mineralsCost);
    }

    public virtual bool CanShow()
    {
        return Game.Instance.researches.IsUnlocked(research);
    }
}
