/*
 * Shows a positive count in its text and hides its object for zero or less, leaving the old text
 * in place.
 */
using UnityEngine;
using UnityEngine.UI;

public class AutoHideCounter : MonoBehaviour
{
    [SerializeField]
    private Text text;

    public void SetCount(int count)
    {
        gameObject.SetActive(count > 0);
        if (count > 0)
        {
            text.text = count.ToString();
        }
    }
}
