/*
 * A dropdown bound to the global difficulty setting: enabling it copies the stored difficulty into
 * its selection, and each change writes the chosen index back as a DifficultyValue. Clicks also
 * raise a serialized event after the base handling.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DifficultyDropdown : Dropdown
{
    [SerializeField]
    private UnityEngine.Events.UnityEvent onPointerClick;

    protected override void Awake()
    {
        base.Awake();
        onValueChanged.AddListener(SetDifficulty);
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        value = (int)Difficulty.DifficultyValue;
    }

    private void SetDifficulty(int i)
    {
        Difficulty.DifficultyValue = (DifficultyValue)i;
    }

    public override void OnPointerClick(PointerEventData eventData)
    {
        base.OnPointerClick(eventData);

        onPointerClick?.Invoke();
    }
}
