/*
 * Launch registers a builder for the main scene and one for each mission key of the campaign,
 * survival and training lists, then loads the main scene. The main builder creates the Game root
 * and its managers, fills their private fields by name through Set, then builds the canvas with
 * the main menu, the in-game HUD and the dialogs, and finally hides the panels that start closed.
 * Add makes a named child object with a component, so the names given here are the paths the host
 * prints and clicks. Many steps Get a field right after SceneFiller.Fill on the same object and
 * use it at once, so Fill must stay before those Gets.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The project's start: what the main scene file holds (the Game object with its managers and data,
/// the UI with its panels and the buttons' wiring), and the registration of every scene.
/// </summary>
public static class GameStart
{
    public const string MAIN_SCENE = "Main";

    /// <summary>
    /// Shared colours: Cyan marks active or researched items and Grey dark, disabled or default
    /// ones.
    /// </summary>
    private static readonly Color Cyan = new Color(0.3f, 0.8f, 1f), Grey = new Color(0.4f, 0.4f, 0.4f);

    public static void Launch()
    {
        // Registering only stores the builders; nothing is built until LoadScene below.
        SceneManager.Register(MAIN_SCENE, BuildMainScene);
        foreach (var mission in GameData.Campaign().Concat(GameData.Survival()).Concat(GameData.Training()))
        {
            var key = mission.nameKey;
            // Each lambda captures its own key, so every mission scene is built for its own
            // mission.
            SceneManager.Register(key, () => MissionScene.Build(key));
        }
        SceneManager.LoadScene(MAIN_SCENE);
    }

    private static void BuildMainScene()
    {
        var root = new GameObject("Game");
        var game = root.AddComponent<Game>();
        // The map is a child object named "Map", while the other managers sit on the root itself.
        game.map = Add<Map>(root, "Map");
        game.missions = root.AddComponent<MissionsManager>();
        game.researches = root.AddComponent<ResearchesManager>();
        game.researches.researches = GameData.Researches();
        game.dialogs = root.AddComponent<DialogsManager>();
        game.energyCounter = root.AddComponent<EnergyCounter>();
        // The capacity has a base of 100 and a value of 150 tied to the ENERGY_CAPACITY research.
        Set(game.energyCounter, "capacity", new { baseValue = 100, values = new[] { new { value = 150, research = ResearchType.ENERGY_CAPACITY } } });
        game.camControls = root.AddComponent<CameraControls>();
        root.AddComponent<LocalizationManager>();
        SceneFiller.Fill(root.AddComponent<AudioManager>());
        root.AddComponent<GraphicsManager>();
        var locker = root.AddComponent<FullGameLocker>();
        Set(locker, "lockedMissions", GameData.LockedMissions);
        Set(locker, "lockedResearches", GameData.LockedResearches);
        root.AddComponent<MissionStats>();
        Set(root.AddComponent<PrefabsFactory>(), "prefabs", MissionScene.FactoryPrefabs());
        // The campaign is built once and shared by the missions manager, the rate action and the
        // menu, so they hold the same MissionData objects; the later GameData calls make separate
        // copies.
        var campaign = GameData.Campaign();
        Set(game.missions, "missions", campaign);
        Set(game.missions, "survivalMissions", GameData.Survival());
        Set(game.missions, "trainingMissions", GameData.Training());
        new GameObject("World").AddComponent<WorldInputsManager>();
        new GameObject("EventSystem").AddComponent<EventSystem>();

        var canvas = new GameObject("Canvas");
        var ui = canvas.AddComponent<UIController>();
        ui.mainMenuScreen = Add<MainMenuScreen>(canvas, "MainMenu");
        ui.gameUIScreen = Add<GameUIScreen>(canvas, "GameUI");
        ui.rateGameAction = canvas.AddComponent<RateGameAction>();
        // The rate action is tied to the first campaign mission.
        Set(ui.rateGameAction, "requiredMission", campaign[0]);
        var videoCanvas = Add<UIVideo>(canvas, "Video");
        // The video is drawn to a 1920 by 1080 texture with no depth buffer.
        Set(videoCanvas, "rt", new RenderTexture(1920, 1080, 0));
        Set(root.AddComponent<VideoPlayer>(), "videoCanvas", videoCanvas);
        // The VideoPlayer is added on the root, so it is fetched back from there to be filled.
        SceneFiller.Fill(root.GetComponent<VideoPlayer>());
        SceneFiller.Fill(ui);
        BuildMainMenu(ui, campaign, game.researches.researches);
        BuildGameUI(ui.gameUIScreen);
        // The object menu scales with the camera's zoom.
        Set(ui.gameUIScreen.objectMenu.gameObject.AddComponent<UIMobileZoomTransformScaler>(), "camera", game.camControls);
        BuildDialogs(ui);
        // The true flag includes inactive children, needed since the menu's panels have been
        // hidden by BuildMainMenu at this point.
        var leaderboards = ui.mainMenuScreen.GetComponentInChildren<Leaderboards>(true);
        Set(game.missions, "leaderboards", leaderboards);
        root.AddComponent<PersistanceManager>();

        // Hiding happens after every builder has finished with these panels, so the wiring above
        // runs on them first.
        foreach (var panel in new Component[] { ui.gameUIScreen, ui.missionLoadingPanel, ui.settingsPanel, ui.dialogScreen,
                ui.confirmationPanel, ui.cautionPanel, ui.rateUsPanel, ui.notificationPanel, ui.purchasePanel, videoCanvas })
        {
            panel.gameObject.SetActive(false);
        }
        // The loading label is added after its panel is hidden, so it starts inactive in the
        // hierarchy.
        Loc(ui.missionLoadingPanel, "label", "LOADING");
    }

    private static void BuildMainMenu(UIController ui, MissionData[] campaign, ResearchData[] researchData)
    {
        // Fill's result is used as the filled menu screen.
        var menu = SceneFiller.Fill(ui.mainMenuScreen);
        Set(menu, "menuMusic", AudioClip.Create("menu_music"));
        var title = (TitlePanel)Get(menu, "titlePanel");
        title.animationCurve = AnimationCurve.Linear(0, 0, 1, 1);
        var settings = ui.settingsPanel;
        var training = Add<TrainingPanel>(menu, "trainingPanel");
        // The title's hidable objects are its four main buttons.
        title.hidableObjects = new[]
        {
            Btn(title, "Play", "PLAY", menu.ShowMap).gameObject,
            Btn(title, "Survival", "SURVIVAL", menu.ShowSurvivalScreen).gameObject,
            Btn(title, "Training", "TRAINING", training.Show).gameObject,
            Btn(title, "Settings", "SETTINGS", settings.Show).gameObject,
        };
        // Every text under the title, inactive ones included, gets a scaler with font size 20.
        foreach (var label in title.GetComponentsInChildren<Text>(true))
        {
            Set(label.gameObject.AddComponent<UITextScaler>(), "scaledFontSize", 20);
        }
        var planet = Add<UIMeshRenderer>(title, "planet");
        // The planet is a single triangle with zeroed UV sets.
        Set(planet, "mesh", new Mesh { vertices = new[] { new Vector3(-0.5f, -0.5f), new Vector3(0, 0.5f), new Vector3(0.5f, -0.5f) },
                uv = new Vector2[3], uv2 = new Vector2[3], triangles = new[] { 0, 1, 2 } });
        planet.gameObject.AddComponent<UIPlanetRotator>().speed = 0.05f;
        var generic = (MainMenuGenericElementsPanel)Get(menu, "genericPanel");
        Btn(generic, "Back", "BACK", menu.OnBackButtonClick);
        var tab = (Button)Get(menu, "researchTab");
        Loc(tab, "label", "RESEARCHES");
        tab.onClick.AddListener(menu.ShowResearches);
        SceneFiller.Fill(tab.gameObject.AddComponent<ResearchTabButton>());
        var difficulty = (DifficultyDropdown)Get(menu, "difficultyDropdown");
        difficulty.captionText = Add<Text>(difficulty, "label");
        difficulty.AddOptions(new[] { "EASY", "NORMAL", "HARD" }.ToList());
        // The research tab and difficulty dropdown move under the generic panel; false keeps their
        // local position, rotation and scale.
        tab.transform.SetParent(generic.transform, false);
        difficulty.transform.SetParent(generic.transform, false);

        // Campaign map: a button a mission, linked in order.
        var map = menu.mapPanel;
        var content = (RectTransform)Get(map, "contentContainer");
        // The map content gives each mission 800 units, and button i sits at 400 + 800 × i, the
        // middle of its slot; three missions make it 2400 wide, with buttons at 400, 1200 and
        // 2000.
        content.sizeDelta = new Vector2(800 * campaign.Length, 1080);
        map.RectTransform.sizeDelta = new Vector2(1920, 1080);
        ((UIMultiGraphics)Get(map, "selection")).gameObject.AddComponent<Image>();
        var parallax = Add<Image>(map, "stars").gameObject.AddComponent<UIParallax>();
        Set(parallax, "followTransform", content);
        Set(parallax, "multiplier", 0.25f);
        // Holds the last button, so each mission is linked from the one before. The link object is
        // a child of the earlier button and goes into its outLinks, giving 1 → 2 → 3 with no
        // out-link from the last.
        MissionButton previous = null;
        for (var i = 0; i < campaign.Length; i++)
        {
            var button = Add<MissionButton>(content, campaign[i].nameKey);
            button.missionKey = campaign[i].nameKey;
            button.RectTransform.anchoredPosition = new Vector2(400 + 800 * i, 0);
            Set(button, "m_color", Cyan);
            Set(button, "normalColor", Cyan);
            Set(button, "hoverColor", Color.white);
            Set(button, "darkNormalColor", Grey);
            Set(button, "selectedColor", Color.yellow);
            Set(button, "selectedTextColor", Color.black);
            Set(button, "disabledColor", Grey);
            // The button's text is its localized name under the mission key.
            Set(button, "text", Loc(button, "name", button.missionKey));
            var lockImage = Add<Image>(button, "lock");
            Loc(lockImage, "label", "LOCKED");
            Set(button, "lockImage", lockImage);
            Set(button, "m_graphics", new Graphic[] { Add<Image>(button, "circle") });
            SceneFiller.Fill(button);
            ((PlayableClip)Get(button, "disabledSound")).clip = AudioClip.Create("disabled");
            SetIcons((GraphicCountBar)Get(button, "rewardBar"));
            if (previous != null)
            {
                var link = SceneFiller.Fill(Add<UILink>(previous, "link"));
                Set(link, "activeSprite", Sprite.Create("link_active"));
                Set(link, "disabledSprite", Sprite.Create("link_disabled"));
                ((System.Collections.Generic.List<UILink>)Get(previous, "outLinks")).Add(link);
            }
            previous = button;
        }
        var info = (MissionInfoPanel)Get(map, "missionInfoPanel");
        SceneFiller.Fill(info);
        var fitter = info.gameObject.AddComponent<UIHeightFitter>();
        fitter.fitBy = (RectTransform)info.description.transform;
        // The info panel's height follows its description, starting from 300 with 100 for the
        // child.
        fitter.startSize = 300;
        fitter.childStartSize = 100;
        ((PlayableClip)Get(info, "showSound")).clip = AudioClip.Create("mission_show");
        SetIcons(info.rewardCounter);
        info.rewardCounter.normalIconColor = Cyan;
        info.rewardCounter.disabledIconColor = Grey;
        Btn(info, "Start", "START", info.LoadMission);
        Btn(info, "Close", "CLOSE", info.Hide);

        // Research tree.
        var researches = (ResearchesPanel)Get(menu, "researchPanel");
        SceneFiller.Fill(researches);
        var tree = (ResearchTree)Get(researches, "researchTree");
        // Hidden researches get no button. Each dependency adds a link image named after both
        // types, e.g. "MINER_UPGRADE_WEAPON_UPGRADE", to the dependency's outputLinks; First
        // throws when that button is not built yet.
        foreach (var data in researchData.Where(r => !r.isHidden))
        {
            var button = Add<ResearchButton>(tree, data.type.ToString());
            button.researchType = data.type;
            var multiImage = button.gameObject.AddComponent<MultiImageButton>();
            Set(button, "button", multiImage);
            Loc(button, "name", data.type.ToString());
            Set(button, "defaultColor", Grey);
            Set(button, "researchedColor", Cyan);
            Set(button, "defaultIcon", Sprite.Create("research"));
            Set(button, "researchedIcon", Sprite.Create("researched"));
            SceneFiller.Fill(button);
            foreach (var dependency in data.dependencies)
            {
                var from = tree.GetComponentsInChildren<ResearchButton>(true).First(b => b.researchType == dependency);
                ((System.Collections.Generic.List<Image>)Get(from, "outputLinks")).Add(Add<Image>(tree, dependency + "_" + data.type));
            }
        }
        var researchInfo = (ResearchInfoPanel)Get(researches, "infoPanel");
        SceneFiller.Fill(researchInfo);
        Loc(researchInfo.researchButton, "label", "RESEARCH");
        SetIcons(researchInfo.priceCounter);
        Loc((Button)Get(researches, "resetButton"), "label", "RESET");
        SceneFiller.Fill(Add<ResearchPointsCounter>(researches, "points"));

        // Survival: today's leaderboard and the start button.
        var survival = (SurvivalPanel)Get(menu, "survivalPanel");
        Set(survival, "survivalMissionKey", GameData.SURVIVAL_KEY);
        SceneFiller.Fill(survival);
        var board = (UILeaderboard)Get(survival, "leaderboardUI");
        // The leaderboard gets five rows, named row1 to row5, each highlighted in yellow.
        Set(board, "elements", Enumerable.Range(1, 5).Select(i =>
        {
            var row = SceneFiller.Fill(Add<UILeaderboardElement>(board, "row" + i));
            Set(row, "highlightColor", Color.yellow);
            return row;
        }).ToArray());
        SceneFiller.Fill(board);
        Btn(survival, "Start", "START", survival.StartSurvivalMode);

        // Training.
        SceneFiller.Fill(training);
        // One button for each training mission, named and labelled by its key.
        foreach (var mission in GameData.Training())
        {
            var button = Add<TrainingButton>(training, mission.nameKey);
            button.missionKey = mission.nameKey;
            Loc(button, "name", mission.nameKey);
        }
        var trainingInfo = (TrainingInfoPanel)Get(training, "infoPanel");
        SceneFiller.Fill(trainingInfo);
        ((PlayableClip)Get(trainingInfo, "showSound")).clip = AudioClip.Create("training_show");
        Btn(trainingInfo, "Start", "START", trainingInfo.LoadMission);
        Btn(trainingInfo, "Close", "CLOSE", trainingInfo.Hide);
        Btn(training, "Back", "BACK", training.Hide);

        // These panels start hidden, and the menu's background too.
        foreach (var hidden in new Component[] { map, researches, survival, training, generic, difficulty, info, trainingInfo })
        {
            hidden.gameObject.SetActive(false);
        }
        ((GameObject)Get(menu, "background")).SetActive(false);
    }

    private static void BuildDialogs(UIController ui)
    {
        var settings = ui.settingsPanel;
        SceneFiller.Fill(settings);
        // The version text shows the localized "VERSION" string.
        Set(Get(settings, "version"), "key", "VERSION");
        // Sounds and music each get a slider starting at 1, a label ("SOUNDS" or "MUSIC") and a
        // mute toggle.
        foreach (var name in new[] { "sounds", "music" })
        {
            var slider = (Slider)Get(settings, name + "Slider");
            slider.value = 1;
            Loc(slider, "label", name.ToUpperInvariant());
            Loc((Toggle)Get(settings, name + "Toggle"), "label", "MUTE");
        }
        Loc((Toggle)Get(settings, "distortionToggle"), "label", "DISTORTION");
        Loc((Toggle)Get(settings, "fullscreenToggle"), "label", "FULLSCREEN");
        var resolution = (Dropdown)Get(settings, "resolutionDropDown");
        resolution.captionText = Add<Text>(resolution, "label");
        resolution.RefreshShownValue();
        var language = Add<LanguageDropdown>(settings, "language");
        language.captionText = Add<Text>(language, "label");
        // The language dropdown offers two options.
        language.AddOptions(new[] { "English", "Русский" }.ToList());
        Btn(settings, "ResetProgress", "RESET_PROGRESS", settings.ResetGameProgress);
        Btn(settings, "Close", "CLOSE", settings.Hide);

        var caution = ui.cautionPanel;
        // Both confirmation panels get confirm and cancel texts with empty keys, since
        // ConfirmationPanel.Show sets the keys each time it opens.
        foreach (var panel in new[] { ui.confirmationPanel, caution })
        {
            var confirm = AddLoc<UITextLocalization>(panel, "confirm", "");
            confirm.gameObject.AddComponent<Button>().onClick.AddListener(panel.Confirm);
            Set(panel, "confirmText", confirm);
            var cancel = AddLoc<UITextLocalization>(panel, "cancel", "");
            cancel.gameObject.AddComponent<Button>().onClick.AddListener(panel.Cancel);
            Set(panel, "cancelText", cancel);
        }
        Btn(ui.notificationPanel, "Close", "CLOSE", ui.notificationPanel.Close);
        Loc(ui.rateUsPanel, "text", "RATE_US_TEXT");
        Btn(ui.rateUsPanel, "Rate", "RATE", ui.rateUsPanel.Rate);
        Btn(ui.rateUsPanel, "Close", "CLOSE", ui.rateUsPanel.Close);
        SceneFiller.Fill(ui.purchasePanel);
        Btn(ui.purchasePanel, "Buy", "BUY", ui.purchasePanel.Buy);
        Btn(ui.purchasePanel, "Restore", "RESTORE", ui.purchasePanel.Restore);
        Btn(ui.purchasePanel, "Close", "CLOSE", ui.purchasePanel.Close);
        SceneFiller.Fill(ui.dialogScreen);
        // The dialog screen carries a StaticKeyBlocker, the type ActionKeyBase counts when it
        // ignores keys.
        ui.dialogScreen.gameObject.AddComponent<StaticKeyBlocker>();
    }

    private static void BuildGameUI(GameUIScreen hud)
    {
        // One ObjectMenu serves as both the click UI and the object menu, set before the HUD is
        // filled.
        hud.objectClickUI = hud.objectMenu = Add<ObjectMenu>(hud, "objectMenu");
        SceneFiller.Fill(hud);
        Set(hud.healthBars, "healthBar", MissionScene.Prefab<HealthBar>());
        var info = hud.objectInfoPanel;
        // A single icon set covers levels up to 10.
        Set(Get(info, "levelBar"), "iconsData", new[] { new LevelIconData { maxLevel = 10, iconPrefab = MissionScene.Prefab<LevelIcon>() } });
        // Three feature buttons, 0 to 2, each calling UseFeature with its own index. A null key
        // gives a plain label, which then gets a UITextLocalization.
        Set(hud.objectMenu, "featureButtons", Enumerable.Range(0, 3).Select(i =>
        {
            var b = Btn(hud.objectMenu, "feature" + i, null, () => hud.objectMenu.UseFeature(i));
            b.GetComponentInChildren<Text>(true).gameObject.AddComponent<UITextLocalization>();
            return b;
        }).ToArray());
        var buy = hud.buyMenu;
        // The apply button is stored before the buy menu is filled, and Cancel is added after it.
        Set(buy, "applyButton", Btn(buy, "Apply", "APPLY", buy.Apply));
        SceneFiller.Fill(buy);
        Btn(buy, "Cancel", "CANCEL", buy.Cancel);
        var buildings = hud.buildingsPanel;
        var nodes = MissionScene.BuildablePrefabs();
        Set(buildings, "buildings", nodes);
        // Build button i, named and labelled by the node's name key, builds node i, so buttons and
        // nodes share one order.
        Set(buildings, "buildButtons", nodes.Select((n, i) => Btn(buildings, n.objectData.nameKey, n.objectData.nameKey, () => buildings.Build(i))).ToArray());
        // Keys 1 and 2 build nodes 0 and 1 in hot key mode.
        Key(hud, "BuildMinerKey", KeyCode.Alpha1, () => buildings.BuildWithHotKey(0));
        Key(hud, "BuildWeaponKey", KeyCode.Alpha2, () => buildings.BuildWithHotKey(1));
        // The abilities panel has no buttons and is shown by a ShowByCondition whose condition is
        // the EMP_MISSILES research.
        Set(hud.abilitiesPanel, "buttons", new Button[0]);
        var abilities = hud.gameObject.AddComponent<ShowByCondition>();
        abilities.target = hud.abilitiesPanel.gameObject;
        abilities.condition = hud.gameObject.AddComponent<ResearchUnlockedCondition>();
        Set(abilities.condition, "research", ResearchType.EMP_MISSILES);
        Set(buildings.gameObject.AddComponent<UITransformScaler>(), "scale", 1.5f);
        Set(hud.miniMap.gameObject.AddComponent<ScaledUIActivator>(), "componentToActivate", hud.miniMap);
        SceneFiller.Fill(hud.gameOverPanel);
        Set(hud.gameOverPanel, "winImage", Sprite.Create("win"));
        Set(hud.gameOverPanel, "defeatImage", Sprite.Create("defeat"));
        ((PlayableClip)Get(hud.gameOverPanel, "winSound")).clip = AudioClip.Create("win");
        ((PlayableClip)Get(hud.gameOverPanel, "defeatSound")).clip = AudioClip.Create("defeat");
        Btn(hud.gameOverPanel, "Continue", "CONTINUE", hud.gameOverPanel.Continue);
        // Key actions are blocked on the game over panel.
        hud.gameOverPanel.gameObject.AddComponent<StaticKeyBlocker>();
        // The pause panel both pauses the game and locks the controls; P opens it below.
        Set(hud.pausePanel, "pauseGame", true);
        Set(hud.pausePanel, "lockControls", true);
        Loc(hud.pausePanel, "text", "PAUSE");
        Btn(hud.pausePanel, "Continue", "CONTINUE", hud.pausePanel.UnPause);
        Key(hud, "PauseKey", KeyCode.P, hud.pausePanel.Show);
        SceneFiller.Fill(hud.waveTimer);

        var minerals = Add<MineralsCounter>(hud, "minerals");
        Set(minerals, "resource", ResourceType.MINERAL);
        var stepped = SceneFiller.Fill(Add<SteppedProgressBar>(minerals, "progressBar"));
        Set(minerals, "progressBar", stepped);
        // The minerals bar steps a quarter of progress at a time, with a first step of 10 and
        // later steps of 22.5.
        Set(stepped, "normStepProgress", 0.25f);
        Set(stepped, "initStepLength", 10f);
        Set(stepped, "defaultStepLength", 22.5f);
        foreach (var counter in new Component[] { minerals,
                Add<EnergyCounterUI>(hud, "energy"), Add<ResearchPointsCounter>(hud, "researchPoints"),
                Add<EnemiesCounter>(hud, "enemies"), Add<UITime>(hud, "time"), Add<TimeControlsPanel>(hud, "timeControls") })
        {
            SceneFiller.Fill(counter);
        }
        // Both bars' maximum length is set to 100 after Fill, through the bars the filled counters
        // hold.
        Set(Get(hud.GetComponentInChildren<MineralsCounter>(true), "progressBar"), "maxLength", 100f);
        Set(hud.GetComponentInChildren<EnergyCounterUI>(true).progressBar, "maxLength", 100f);
        var timeSlider = (Slider)Get(hud.GetComponentInChildren<TimeControlsPanel>(true), "timeSlider");
        // The time slider takes whole values from 1 to 3.
        timeSlider.minValue = 1;
        timeSlider.maxValue = 3;
        timeSlider.wholeNumbers = true;
        var ranges = Add<FireRangesUI>(hud, "fireRanges");
        Btn(ranges, "toggle", "FIRE_RANGES", ranges.SwapVisibility);
        // R swaps the fire ranges, as the toggle button does.
        Key(hud, "FireRangesKey", KeyCode.R, ranges.SwapVisibility);
        var levels = Add<LevelsUIManger>(hud, "levels");
        levels.levelsIcons = new[] { Sprite.Create("level2"), Sprite.Create("level3"), Sprite.Create("level4") };
        Set(levels, "levelUI", MissionScene.Prefab<ObjectLevelUI>());

        // These HUD panels start hidden.
        foreach (var hidden in new UIPanel[] { hud.buyMenu, hud.objectMenu, hud.objectInfoPanel, hud.gameOverPanel,
                hud.objectDragUI, hud.waveTimer, hud.pausePanel })
        {
            hidden.gameObject.SetActive(false);
        }
    }

    private static void SetIcons(GraphicCountBar bar)
    {
        Set(bar, "iconPrefab", MissionScene.Prefab<Image>());
    }

    /// <summary>
    /// A child UnityEventKey named after the binding invokes the action when its key goes down.
    /// </summary>
    private static void Key(Component parent, string name, KeyCode key, UnityAction action)
    {
        var binding = Add<UnityEventKey>(parent, name);
        Set(binding, "key", key);
        binding.onKeyDown.AddListener(action);
    }

    public static T Add<T>(Component parent, string name) where T : Component => Add<T>(parent.gameObject, name);

    /// <summary>
    /// False keeps the child's local transform as created rather than its world position.
    /// </summary>
    public static T Add<T>(GameObject parent, string name) where T : Component
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent.transform, false);
        return child.AddComponent<T>();
    }

    /// <summary>
    /// A Text showing the localized string of key, or a plain Text when key is null.
    /// </summary>
    private static Text Loc(Component parent, string name, string key)
    {
        var text = Add<Text>(parent, name);
        // Without a key the text stays plain, to be set by whoever uses it.
        if (key != null) Set(text.gameObject.AddComponent<LocalizedText>(), "key", key);
        return text;
    }

    private static T AddLoc<T>(Component parent, string name, string key) where T : LocalizedText
    {
        // The key is set even when empty, for the panel to replace later.
        var text = Add<Text>(parent, name).gameObject.AddComponent<T>();
        Set(text, "key", key);
        return text;
    }

    /// <summary>
    /// The label is a child named "label"; a null key leaves it plain.
    /// </summary>
    private static Button Btn(Component parent, string name, string key, UnityAction onClick)
    {
        var button = Add<Button>(parent, name);
        Loc(button, "label", key);
        button.onClick.AddListener(onClick);
        return button;
    }

    /// <summary>
    /// Set and Get reach fields by name through SceneFiller, so a misspelt name is not caught when
    /// the code compiles.
    /// </summary>
    public static void Set(object target, string field, object value) => SceneFiller.Set(target, field, value);

    public static object Get(object target, string field) => SceneFiller.Get(target, field);
}
