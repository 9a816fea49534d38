/*
 * Shows the header, description and point cost of one research, plus a buy button while it isn't
 * unlocked; the button is interactable only when CanUnlock is true. A successful buy calls Show
 * again for the same type to redraw the panel. When FullGameLocker reports the research as locked,
 * the click starts the UNLOCK_GAME purchase instead of buying.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResearchInfoPanel : UIPanel
{
    [SerializeField]
    private UITextLocalization header;
    [SerializeField]
    private UITextLocalization description;
    public Button researchButton;
    public GraphicCountBar priceCounter;

    public void Show(ResearchType researchType)
    {
        // Clearing first keeps at most one click handler; without it each Show would add another,
        // and one click would run Buy several times.
        Clear();

        base.Show();

        ResearchData research = Game.Instance.researches.GetResearch(researchType);

        header.Key = research.type.ToString();
        description.Key = research.descriptionKey;

        priceCounter.SetCount(research.researchPointsCost);

        if(research.isUnlocked)
        {
            researchButton.gameObject.SetActive(false);
        }
        else
        {
            researchButton.gameObject.SetActive(true);

            bool canBuy = Game.Instance.researches.CanUnlock(research);
            researchButton.interactable = canBuy;

            if (canBuy)
            {
                researchButton.onClick.AddListener(()=>
                {
                    if (!MonoSingletone<FullGameLocker>.Instance.IsResearchLocked(research.type))
                    {
                        Game.Instance.researches.Buy(research);
                        // Re-entering Show removes this handler and rebuilds the panel from the
                        // updated research data.
                        Show(research.type);
                    }
                    else
                    {
                        ItemsShop.InitPurchase(PurchaseItemType.UNLOCK_GAME);
                    }
                });
            }
        }
    }

    private void Clear()
    {
        researchButton.onClick.RemoveAllListeners();
    }
}
