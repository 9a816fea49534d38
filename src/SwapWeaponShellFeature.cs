/*
 * Node action that, when applied, swaps in the configured weapon shell; it is hidden once that
 * shell is fitted.
 */
using UnityEngine;

public class SwapWeaponShellFeature : NodeFeatureBase
{
    [SerializeField] private Weapon weapon;
    [SerializeField] private ShellBehaviour shell;

    public override void ApplyResearch()
    {
        base.ApplyResearch();
        weapon.shell = shell;
    }

    public override bool CanShow()
    {
        return weapon.shell != shell && base.CanShow();
    }
}
