using UnityEngine;

/// <summary>
/// Follows a node and repairs it over game time; back to the pool when the node dies.
/// </summary>
public class RepairDrone : BaseBehaviour
{
    [SerializeField] private float repairRate = 2f;

    private NodeBehaviour node;

    public void Init(NodeBehaviour node)
    {
        this.node = node;
        node.onDestroyed += OnNodeDestroyed;
        transform.position = node.transform.position;
    }

    private void Update()
    {
        if (node == null || node.IsDestroyed)
        {
            Release();
            return;
        }

        transform.position = node.transform.position;
        if (node.Health < node.MaxHealth)
        {
            node.Repair(repairRate * GameTime.DeltaTime);
        }
    }

    private void OnNodeDestroyed(SpaceObjectBehaviour obj)
    {
        Release();
    }

    private void Release()
    {
        // A destroyed node compares equal to null, so the reference itself is checked.
        if (!ReferenceEquals(node, null)) node.onDestroyed -= OnNodeDestroyed;
        node = null;
        PoolManager.PushToPool(this);
    }
}
