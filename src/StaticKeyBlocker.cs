/*
 * Registers itself as a static blocker with ActionKeyBase for as long as it is enabled.
 */
using UnityEngine;

public class StaticKeyBlocker : MonoBehaviour
{
    private void OnEnable()
    {
        ActionKeyBase.AddStaticBlocker(this);
    }

    private void OnDisable()
    {
        ActionKeyBase.RemoveStaticBlocker(this);
    }
}
