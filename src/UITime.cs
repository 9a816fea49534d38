/*
 * Shows the formatted game time in a text field, refreshed every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITime : MonoBehaviour
{
    public Text text;

    void Update()
    {
        text.text = GameTime.FormatTime(GameTime.Time);
    }
}
