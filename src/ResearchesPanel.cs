/*
 * Screen holding the research tree, its info panel and a reset button. On enable it subscribes to
 * unlock events, routes every tree button's click to infoPanel.Show, redraws all buttons and hides
 * the info panel. On disable it undoes those subscriptions. Reset discards research progress,
 * hides the info panel and redraws.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResearchesPanel : UIPanel
{
    [SerializeField]
    private ResearchTree researchTree;
    [SerializeField]
    private ResearchInfoPanel infoPanel;
    [SerializeField]
    private Button resetButton;
    [SerializeField]
    private Animator animator;

    private const string START_ANIMATOR_TRIGGER = "Start";

    private void Awake()
    {
        // Added in Awake, so it runs once per object lifetime, while the other subscriptions
        // follow enable and disable.
        resetButton.onClick.AddListener(DiscardResearches);
    }


    protected override void OnEnable()
    {
        base.OnEnable();

        Game.Instance.researches.onResearchUnlocked += OnResearchUnlocked;

        for (int i = 0; i < researchTree.ResearchButtons.Length; i++)
        {
            researchTree.ResearchButtons[i].onPointerClick += infoPanel.Show;
        }

        UpdateView();
        infoPanel.Hide();
    }

    public override void Show()
    {
        base.Show();

        // Show also fires the animator's "Start" trigger; OnEnable alone does not.
        animator.SetTrigger(START_ANIMATOR_TRIGGER);
    }

    protected override void OnDisable()
    {
        base.OnDisable();

        if (Game.Instance != null)
        {
            Game.Instance.researches.onResearchUnlocked -= OnResearchUnlocked;
        }

        for (int i = 0; i < researchTree.ResearchButtons.Length; i++)
        {
            researchTree.ResearchButtons[i].onPointerClick -= infoPanel.Show;
        }
    }

    private void UpdateView()
    {
        for (int i = 0; i < researchTree.ResearchButtons.Length; i++)
        {
            researchTree.ResearchButtons[i].Redraw();
        }
        // Reset can be pressed only while UnlockedCount is above zero; at 0 it is disabled.
        resetButton.interactable = Game.Instance.researches.UnlockedCount > 0;
    }

    private void OnResearchUnlocked(ResearchType researchType)
    {
        UpdateView();
    }

    private void DiscardResearches()
    {
        Game.Instance.researches.Discard();

        // The info panel is hidden because the research it shows may have changed state after
        // Discard.
        infoPanel.Hide();
        UpdateView();
    }
}
