/*
 * Checks the full-version lock, the store purchase and restore paths, and the one-time rate-us
 * prompt. MenuSave.Start builds a save from a mission-progress string and a research list.
 * Store.AnswerPaidForTests decides whether a purchase succeeds, and it is put back to unpaid in a
 * finally block so that later facts see a failed purchase.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;
using static TestGame;

public class PurchaseTests
{
    private const string P = "/Canvas/purchasePanel/", N = "/Canvas/notificationPanel/", RATE = "/Canvas/rateUsPanel/";
    private const string M3 = MAP + "contentContainer/MISSION_3", INFO = MAP + "missionInfoPanel/description";

    [Fact]
    public void LockedMissionAndResearchOpenThePurchase()
    {
        // With this progress, mission 3 is still locked because the full version has not been
        // bought.
        MenuSave.Start("MISSION_1=2 MISSION_2=3 MISSION_3=4", "MINER_UPGRADE,WEAPON_UPGRADE");
        OpenMap();
        Click(M3);
        Assert.Equal("Unlock full version", Text(P + "description"));
        Assert.Equal("100", Text(P + "price"));
        Assert.True(Shown(P + "Buy") && Shown(P + "Restore"));
        // The purchase panel is shown instead of the mission info.
        Assert.False(Shown(INFO));
        Click(P + "Close");
        Assert.False(Shown(P));

        Click(MENU + "genericPanel/researchTab");
        Click(MENU + "researchPanel/researchTree/EMP_MISSILES");
        Click(MENU + "researchPanel/infoPanel/researchButton");
        Assert.True(Shown(P + "Buy"));
        // A research behind the lock also opens the purchase panel and stays locked.
        Assert.False(Game.Instance.researches.IsUnlocked(ResearchType.EMP_MISSILES));
    }

    [Fact]
    public void UnpaidPurchaseFailsAndRestoreGivesNothing()
    {
        MenuSave.Start("MISSION_1=2 MISSION_2=3");
        OpenMap();
        Click(M3);
        Click(P + "Buy");
        Assert.Equal("The purchase did not go through.", Text(N + "text"));
        // A failed purchase closes the panel and shows a notice.
        Assert.False(Shown(P));
        Click(N + "Close");

        Click(M3);
        Click(P + "Restore");
        // Restoring with nothing bought shows no notice.
        Assert.False(Shown(N));
        Click(P + "Close");
        Click(M3);
        Assert.False(Shown(INFO));
        Assert.True(FullGameLocker.Instance.IsMissionLocked("MISSION_3"));
    }

    [Fact]
    public void PaidPurchaseUnlocksTheFullVersionForGood()
    {
        var save = MenuSave.Start("MISSION_1=2 MISSION_2=3");
        OpenMap();
        Click(M3);
        Store.AnswerPaidForTests(true);
        try
        {
            Click(P + "Buy");
        }
        finally
        {
            Store.AnswerPaidForTests(false);
        }
        Assert.Equal("Thank you! The full version is unlocked.", Text(N + "text"));
        Click(N + "Close");
        Click(M3);
        Assert.Equal("The last stand against the whole fleet.", Text(INFO));

        // Restarting on the same save keeps the unlock.
        Start(save);
        OpenMap();
        Click(M3);
        Assert.True(Shown(INFO));
        Assert.False(FullGameLocker.Instance.IsResearchLocked(ResearchType.EMP_MISSILES));
    }

    [Fact]
    public void RateUsShowsOnceAfterTheRequiredMission()
    {
        Start();
        OpenMap();
        // A fresh save shows no prompt and stores no IS_RATED key.
        Assert.False(Shown(RATE) || PlayerPrefs.HasKey("IS_RATED"));

        var save = MenuSave.Start("MISSION_1=2", rated: false);
        OpenMap();
        Assert.Equal("Enjoying the game? Rate it!", Text(RATE + "text"));
        var console = Console.Out;
        var output = new StringWriter();
        // The rate button writes its OpenURL line to the console, so the output is captured and
        // restored afterwards.
        Console.SetOut(output);
        try
        {
            Click(RATE + "Rate");
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.Contains("OpenURL: market://details?id=" + Application.identifier, output.ToString());
        Assert.False(Shown(RATE));

        Click(MENU + "genericPanel/Back", 1);
        OpenMap();
        // After rating, the prompt stays hidden on a return to the map and after a restart.
        Assert.False(Shown(RATE));
        Start(save);
        OpenMap();
        Assert.False(Shown(RATE));
    }
}
