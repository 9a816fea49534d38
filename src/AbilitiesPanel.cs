/*
 * Keeps an interactable flag and copies it to every assigned button whenever it is set; the getter
 * returns the flag, not the buttons' own state.
 */
using UnityEngine;
using UnityEngine.UI;

public class AbilitiesPanel : MonoBehaviour
{
    [SerializeField]
    private Button[] buttons;

    private bool interactable = true;

    public bool Interactable
    {
        get { return interactable; }
        set
        {
            interactable = value;
            for (int i = 0; i < buttons.Length; i++)
            {
                buttons[i].interactable = value;
            }
        }
    }
}
