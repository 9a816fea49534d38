/*
 * Drives an image fill from progress clamped to 0..1, e.g. 1.4 fills fully.
 */
using UnityEngine;
using UnityEngine.UI;

public class UVBar : MonoBehaviour
{
    [SerializeField]
    private Image image;

    public float Progress { get; private set; }

    public void SetProgress(float value)
    {
        Progress = Mathf.Clamp(value, 0f, 1f);
        image.fillAmount = Progress;
    }
}
