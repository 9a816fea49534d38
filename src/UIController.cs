/*
 * Singleton that holds the main screens and panels and switches between the menu, game and loading
 * screens. It routes events to panels: mission loading opens the loading screen, dialog start
 * opens the dialog screen, a rate request opens the rate panel, a purchase start opens the
 * purchase panel, and a finished purchase shows a notification. Each frame it also records whether
 * the first touch is over UI.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class UIController : MonoSingletone<UIController>
{
    public MainMenuScreen mainMenuScreen;
    public GameUIScreen gameUIScreen;
    public MissionLoadingPanel missionLoadingPanel;
    public SettingsPanel settingsPanel;
    public DialogScreen dialogScreen;
    public ConfirmationPanel confirmationPanel;
    public CautionPanel cautionPanel;
    public RateUsPanel rateUsPanel;
    public RateGameAction rateGameAction;
    public NotificationPanel notificationPanel;
    public PurchasePanel purchasePanel;

    private const string PURCHASE_SUCCESSFUL_KEY = "PURCHASE_SUCCESS";
    private const string PURCHASE_FAILED_KEY = "PURCHASE_FAIL";

    /// <summary>
    /// Written only in Update and only from touch input; with no touches it is false.
    /// </summary>
    public bool IsPointerOverUI { get; private set; }

	private void OnEnable()
	{
        Game.Instance.missions.onLoadingStart += SwapToLoadingScreen;
	    Game.Instance.dialogs.onDialogStart += dialogScreen.Show;

	    rateGameAction.onRateNeeded += rateUsPanel.Show;

        ItemsShop.onPurchaseInit += purchasePanel.Show;
        ItemsShop.onItemBuy += ShowPurchaseNotification;
    }

    private void OnDisable()
    {
        // Game events are removed only while Game.Instance exists; the rate and shop events are
        // always removed.
        if (Game.Instance != null)
        {
            Game.Instance.missions.onLoadingStart -= SwapToLoadingScreen;
            Game.Instance.dialogs.onDialogStart -= dialogScreen.Show;
        }

	    rateGameAction.onRateNeeded -= rateUsPanel.Show;
  
	    ItemsShop.onPurchaseInit -= purchasePanel.Show;
	    ItemsShop.onItemBuy -= ShowPurchaseNotification;
    }

    public void SwapToMainMenuFromMission()
    {
        mainMenuScreen.Show();

        // A mode other than CAMPAIGN or SURVIVAL leaves the menu layout unchanged.
        if (GameModeInitializer.Mode == GameMode.CAMPAIGN)
        {
            mainMenuScreen.SetMapLayout();
        }
        else if (GameModeInitializer.Mode == GameMode.SURVIVAL)
        {
            mainMenuScreen.SetSurvivalLayout();
        }

        gameUIScreen.Hide();
    }

    public void SwapToGameScreen()
    {
        mainMenuScreen.Hide();
        gameUIScreen.Show();
    }

    /// <summary>
    /// Both other screens are hidden before the loading panel appears, whichever one was showing.
    /// </summary>
    public void SwapToLoadingScreen(MissionData missionData)
    {
        gameUIScreen.Hide();
        mainMenuScreen.Hide();

        missionLoadingPanel.Show();
    }

    private void Update()
    {
        if (Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);

            // In the frame a touch ends or is canceled, the previous value is kept; it turns false
            // once no touches remain.
            if (touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled)
            {
                IsPointerOverUI = UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject(0);
            }
        }

        else
        {
            IsPointerOverUI = false;
        }
    }

    private void ShowPurchaseNotification(PurchaseItemType purchasedItem,PurchaseResult result)
    {
        // Any result other than SUCCESS shows the failure key.
        notificationPanel.Show(result == PurchaseResult.SUCCESS ? PURCHASE_SUCCESSFUL_KEY : PURCHASE_FAILED_KEY);
    }
}
