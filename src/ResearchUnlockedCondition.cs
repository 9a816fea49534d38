/*
 * A condition that holds once the serialized research type is unlocked.
 */
using UnityEngine;

public class ResearchUnlockedCondition : Condition
{
    [SerializeField]
    private ResearchType research;

    public override bool Satisfied()
    {
        return Game.Instance.researches.IsUnlocked(research);
    }
}
