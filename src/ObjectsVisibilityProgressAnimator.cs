using UnityEngine;

/// <summary>
/// Shows a share of its objects matching current/initial, e.g. the crystals left on a deposit.
/// </summary>
public class ObjectsVisibilityProgressAnimator : MonoBehaviour
{
    [SerializeField] private GameObject[] objects = new GameObject[0];

    public float Progress { get; private set; }

    public void SetProgress(int current, int initial)
    {
        Progress = initial > 0 ? Mathf.Clamp01((float)current / initial) : 0f;
        var visible = Mathf.CeilToInt(Progress * objects.Length);
        for (var i = 0; i < objects.Length; i++)
        {
            objects[i].SetActive(i < visible);
        }
    }
}
