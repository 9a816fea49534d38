/*
 * The in-mission HUD, which wires game, input and dialog events to its child panels. Show
 * subscribes everything once, and Dispose undoes it on disable or when a mission ends. A failed or
 * won mission opens the game-over panel and fades the HUD out. Starting a drag hides the buy menu
 * and shows the drag UI; when the drag finishes, the buy menu either opens for the node or, in
 * hotkey mode, applies straight away. Selecting an object shows its info panel and click menu.
 */
using System.Collections;
using UnityEngine;

public class GameUIScreen : CanvasUIPanel
{
    /// <summary>
    /// Guards Init and Dispose, so subscriptions are added once per show and removed once, even
    /// when Show is called again or Dispose runs from both HideCanvasRoutine and OnDisable.
    /// </summary>
    private bool isInitialized;

    public EnemyHealthBarsManger healthBars;
    public BuyMenu buyMenu;
    public BuildingsPanel buildingsPanel;
    public AbilitiesPanel abilitiesPanel;
    public ObjectMenu objectMenu;
    public ObjectInfoPanel objectInfoPanel;
    public GameOverPanel gameOverPanel;
    public ObjectDragUI objectDragUI;
    public ObjectMenu objectClickUI;
    public MiniMap miniMap;
    public WaveTimer waveTimer;
    public PausePanel pausePanel;

    private void DragEnd(IDraggableWorldObject draggable)
    {
        buyMenu.Hide();
    }

    private void OnDraggingControlsEnabled(bool enabled)
    {
        // While dragging controls are on, the building and ability panels are not interactable.
        buildingsPanel.Interactable = !enabled;
        abilitiesPanel.Interactable = !enabled;
    }

    public override void Show()
    {
        base.Show();
        Init();

        // HideCanvasRoutine leaves Alpha at 0 after a mission ends, so showing again restores it.
        Alpha = 1;
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        Dispose();
    }

    private void Init()
    {
        if (!isInitialized)
        {
            isInitialized = true;

            Game.Instance.missions.onCurrentMissionFail += MissionFail;
            Game.Instance.missions.onCurrentMissionSuccess += MissionSuccess;

            Game.Instance.events.objectSelected.Subscribe(objectInfoPanel.Show);
            Game.Instance.events.objectSelected.Subscribe(objectClickUI.Show);

            Game.Instance.events.dragFinish.Subscribe(ShowOrApplyBuyMenu);
            Game.Instance.events.dragBegin.Subscribe(buyMenu.Hide);
            Game.Instance.events.dragBegin.Subscribe(objectDragUI.Show);
            Game.Instance.events.dragFinish.Subscribe(objectDragUI.Hide);

            Game.Instance.events.onWaveStart.Subscribe(waveTimer.Show);
            Game.Instance.events.onWaveTimer.Subscribe(waveTimer.UpdateTimer);

            // Opening a dialog cancels any drag in progress.
            UIController.Instance.dialogScreen.onShow += objectDragUI.Cancel;

            WorldInputsManager.Instance.onDraggingControlsEnabled += OnDraggingControlsEnabled;
            WorldInputsManager.Instance.onWorldClick += objectClickUI.OnWorldClick;
        }
    }

    private void Dispose()
    {
        if (isInitialized)
        {
            isInitialized = false;

            // Panels and menus are closed first, so nothing from the mission stays open after the
            // subscriptions are gone.
            objectInfoPanel.Hide();
            waveTimer.Hide();
            buyMenu.Cancel();
            objectDragUI.Cancel();
            objectClickUI.Cancel();

            // Each singleton can already be destroyed during scene teardown, so each is
            // null-checked before handlers are removed from it.
            if (Game.Instance != null)
            {
                Game.Instance.missions.onCurrentMissionFail -= MissionFail;
                Game.Instance.missions.onCurrentMissionSuccess -= MissionSuccess;

                Game.Instance.events.objectSelected.Unsubscribe(objectInfoPanel.Show);
                Game.Instance.events.objectSelected.Unsubscribe(objectClickUI.Show);

                Game.Instance.events.dragFinish.Unsubscribe(ShowOrApplyBuyMenu);
                Game.Instance.events.dragBegin.Unsubscribe(buyMenu.Hide);

                Game.Instance.events.onWaveStart.Unsubscribe(waveTimer.Show);
                Game.Instance.events.onWaveTimer.Unsubscribe(waveTimer.UpdateTimer);

                Game.Instance.events.dragFinish.Unsubscribe(objectDragUI.Hide);
                Game.Instance.events.dragBegin.Unsubscribe(objectDragUI.Show);
            }

            if (UIController.Instance != null)
            {
                UIController.Instance.dialogScreen.onShow -= objectDragUI.Cancel;
            }

            if (WorldInputsManager.Instance != null)
            {
                // Object-dragging controls are also turned off, so no drag continues once the HUD
                // is disposed.
                WorldInputsManager.Instance.DisableObjectDraggingControls();
                WorldInputsManager.Instance.onDraggingControlsEnabled -= OnDraggingControlsEnabled;
                WorldInputsManager.Instance.onWorldClick -= objectClickUI.OnWorldClick;
            }
        }
    }

    private void ShowOrApplyBuyMenu(NodeBehaviour node)
    {
        // In hotkey mode the purchase applies at once and the mode is cleared, so it covers a
        // single drag only.
        if (buildingsPanel.HotKeyMode)
        {
            buyMenu.Apply(node);
            buildingsPanel.HotKeyMode = false;
        }
        else
        {
            buyMenu.Show(node);
        }
    }

    private void MissionFail(MissionBase mission)
    {
        gameOverPanel.Show(false);
        HideCanvas();
    }

    private void MissionSuccess(MissionBase mission)
    {
        gameOverPanel.Show(true);
        HideCanvas();
    }

    private void ShowCanvas()
    {
        StartCoroutine(ShowCanvasRoutine());
    }

    private void HideCanvas()
    {
        StartCoroutine(HideCanvasRoutine());
    }

    private IEnumerator ShowCanvasRoutine()
    {
        // Fades Alpha from 0 to 1 over about one second of unscaled time.
        float progress = 0;
        Alpha = 0;
        while (progress <= 1)
        {
            Alpha = progress;
            progress += Time.unscaledDeltaTime;
            yield return null;
        }
        Alpha = 1;
    }

    private IEnumerator HideCanvasRoutine()
    {
        // Dispose runs before the fade, so HUD handlers are detached as soon as the mission ends
        // rather than after the fade.
        Dispose();
        float progress = 0;
        while (progress <= 1)
        {
            Alpha = 1 - progress;
            progress += Time.unscaledDeltaTime;
            yield return null;
        }
        Alpha = 0;
    }

    
}
