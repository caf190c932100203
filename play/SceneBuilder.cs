// The start's part of the engine: builds in code the objects the startup scene holds (scenes are not written as asset files).
using System;
using System.Reflection;
using SelneRa.DebugPerformance;
using UnityEngine;
using UnityEngine.Host;

namespace Play
{
    public static class SceneBuilder
    {
        /// <summary>
        /// Creates a GameObject with a component of type T and fills each unset serialized field of a Component or
        /// GameObject type with a blank child object of that type: the scene's wiring, with blank art.
        /// Awake and OnEnable run once the object is wired, as when a scene loads; setup, when given, sets fields first.
        /// </summary>
        public static T Create<T>(string name, Transform parent = null, Action<T> setup = null) where T : Component
        {
            T component = null;
            Engine.BuildHeld(() =>
            {
                GameObject go = new GameObject(name);
                if (parent != null)
                {
                    go.transform.SetParent(parent, false);
                }
                component = go.AddComponent<T>();
                setup?.Invoke(component);
                Wire(component);
                return go;
            });
            return component;
        }

        /// <summary>Fills the unset Component and GameObject fields of a component with blank children (wired in turn,
        /// unless of a type already being wired above them), and unset strings with empty ones (as the engine loads them).
        /// A field hidden from the inspector is left for the code to set.</summary>
        public static void Wire(Component component)
        {
            Wire(component, new System.Collections.Generic.List<Type>());
        }

        private static void Wire(Component component, System.Collections.Generic.List<Type> chain)
        {
            chain.Add(component.GetType());
            for (Type t = component.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!Cloner.IsSerialized(field) || field.IsDefined(typeof(HideInInspector), true) || field.GetValue(component) is UnityEngine.Object existing && existing)
                    {
                        continue;
                    }
                    if (field.FieldType == typeof(string))
                    {
                        field.SetValue(component, field.GetValue(component) ?? string.Empty);
                    }
                    else if (field.FieldType == typeof(GameObject))
                    {
                        field.SetValue(component, Child(component, field.Name).gameObject);
                    }
                    else if (field.FieldType == typeof(Transform))
                    {
                        field.SetValue(component, Child(component, field.Name));
                    }
                    else if (typeof(Component).IsAssignableFrom(field.FieldType) && !field.FieldType.IsAbstract)
                    {
                        Component part = Child(component, field.Name).gameObject.AddComponent(field.FieldType);
                        field.SetValue(component, part);
                        if (!chain.Contains(part.GetType()))
                        {
                            Wire(part, chain);
                        }
                    }
                }
            }
            chain.RemoveAt(chain.Count - 1);
        }

        private static Transform Child(Component owner, string name)
        {
            GameObject child = new GameObject(name);
            child.transform.SetParent(owner.transform, false);
            return child.transform;
        }

        /// <summary>The startup scene: the managers that run from the first frame.</summary>
        public static void BuildStartup()
        {
            Create<TimeController>("TimeController");
            BuildServices();
            BuildWeb();
            BuildUi();
            BuildMatch();
            BuildHud();
            BuildLockerRoomAndDebugPanels();
            BuildSocial();
            BuildMultiplayer();
        }

        /// <summary>The game's services, saved data and debug console with its commands.</summary>
        public static void BuildServices()
        {
            SelneRa.GameDataConfig.Init();
            Create<LogConsole>("LogConsole");
            Create<SelneRa.ConnectivityMonitor>("ConnectivityMonitor");
            Create<ZalretecHelpers.UtBehaviour>("UtBehaviour");
            Create<Data>("Data");
            Create<SelneRa.MemoryManager>("MemoryManager");
            Create<SelneRa.SoccerHeroes.ItemsHistory.CGItemsHistoryManager>("ItemsHistoryManager");
            Transform console = new GameObject("Console").transform;
            Create<QualityConsole>("QualityConsole", console);
            Create<StoreConsole>("StoreConsole", console);
            Create<TutorialConsole>("TutorialConsole", console);
            Create<UiCurrencyConsole>("CurrencyConsole", console);
            Create<TutorialManager>("TutorialManager");
            Create<EnergyManager>("EnergyManager");
        }

        /// <summary>
        /// The web client (its request processor) and the game's Facebook layer, which restores the local user's
        /// session; their console commands: lb (leaderboards) and player.
        /// </summary>
        public static void BuildWeb()
        {
            SelneRa.WebRequestProcessor.Init();
            Create<SelneRa.Facebook.FacebookManager>("FacebookManager");
            Transform console = GameObject.Find("Console").transform;
            Create<LeaderboardConsole>("LeaderboardConsole", console);
            Create<PlayerConsole>("PlayerConsole", console);
        }

        /// <summary>
        /// The special event: its manager (it loads event_data.xml; its button sits on the main menu, which is the
        /// UiDVMainMenu panel), its entry panel, and the map (a button per match) and pre-level panels the code loads,
        /// registered as prefabs. The pre-level panel is not in the scene: the manager loads it on the first match
        /// pressed. The event button calls the manager's handler, as the art's does. Play builds it with the startup
        /// scene; it is apart because the manager asks the backend for the player's rank as it starts.
        /// </summary>
        public static void BuildEvent()
        {
            Transform root = GuiManager.Instance.transform.parent;
            Transform menu = root.Find("MainMenu");
            menu.gameObject.AddComponent<UiDVMainMenu>();
            EventEntryPanel entry = Create<EventEntryPanel>("EventEntryPanel", root);
            entry.Init();
            EventManager events = Create<EventManager>("EventManager", null, m =>
            {
                m._EntryPanel = entry;
                m._EventButton = Child(menu, "EventButton").gameObject;
            });
            UnityEngine.Object.Destroy(events._PreLevelUI.gameObject);
            events._PreLevelUI = null;
            OnClick(events._EventButton.transform, events.HandleOnEventClicked);
            Engine.RegisterPrefab("eventui.unity3d/Panel - EventMap", Create<EventMapPanel>("Panel - EventMap", null, p =>
            {
                p.gameObject.SetActive(false);
                for (int i = 0; i < 3; i++)
                {
                    p._MatchButtons.Add(Child(p, "Match" + i).gameObject);
                }
            }).gameObject);
            Engine.RegisterPrefab("prelevelpanel.unity3d/Panel - PreLevelUI-DV", Create<PreLevelPanel>("Panel - PreLevelUI-DV", null, p => p.gameObject.SetActive(false)).gameObject);
        }

        /// <summary>
        /// The interface: the UI root (with the display's measures), its camera (which turns touches into widget
        /// events), the fall-through input object, the shared panels and the GuiManager that holds them (its Awake
        /// readies every panel). The in-game transition's clips carry the events its code waits for; the lives
        /// panel's buttons call its handlers and the EULA's and the purchase panel's close buttons their Hide, as the
        /// art's do; the log viewer's list clips to the screen. The reward popup the code loads is registered as a prefab.
        /// </summary>
        public static void BuildUi()
        {
            Transform root = Create<UIRoot>("UIRoot", null, r => r.gameObject.AddComponent<UIDisplay>().root = r).transform;
            Camera camera = Create<UICamera>("Camera", root).GetComponent<Camera>();
            camera.orthographic = true;
            camera.orthographicSize = 1f;
            Create<UserInput>("UserInput", root);
            PopupPanel popup = Create<PopupPanel>("PopupPanel", root);
            TutorialPanel tutorial = Create<TutorialPanel>("TutorialPanel", root);
            AchievementPanel achievement = Create<AchievementPanel>("AchievementPanel", root);
            EffectsPanel effects = Create<EffectsPanel>("EffectsPanel", root);
            UiTransitionPanel transition = Create<UiTransitionPanel>("TransitionPanel", root);
            DVTransitionPanel inGameTransition = Create<DVTransitionPanel>("InGameTransitionPanel", root, panel =>
            {
                panel._InOutAnimTrigger = panel.gameObject.AddComponent<Anim3D>();
                panel._InOutAnimTrigger._Anims.Add(Clip(panel._InAnimName, 0.5f, "OnPanelAnimationInComplete"));
                panel._InOutAnimTrigger._Anims.Add(Clip(panel._OutAnimName, 0.5f, "OnTopContainerAnimOut"));
            });
            VideoAdRewardPopup videoReward = Create<VideoAdRewardPopup>("VideoRewardPopup", root);
            EulaPanel eula = Create<EulaPanel>("EulaPanel", root);
            OnClick(Child(eula, "CloseButton"), () => eula.Hide());
            Create<NotificationPanel>("NotificationPanel", root);
            PurchaseConfirmationPanel confirmation = Create<PurchaseConfirmationPanel>("PurchaseConfirmationPanel", root);
            LivesRefillPanel lives = LivesPanel(root);
            Create<UiTopBar>("TopBar", root);
            UiPurchase purchase = Create<UiPurchase>("PurchasePanel", root);
            OnClick(Child(purchase, "CloseButton"), () => purchase.Hide());
            Create<PurchaseManager>("PurchaseManager", null, m => m._PurchasePanel = purchase);
            ReadConsole logs = Create<ReadConsole>("ReadConsole", root, panel =>
            {
                panel._ReadMenu = Create<ReadConsoleMenu>("ReadMenu", panel.transform, menu =>
                {
                    menu._TemplateWidget = Create<ReadLogItem>("LogItem", menu.transform).gameObject;
                    menu._TemplateWidget.SetActive(false);
                    UIEventListener.Get(menu._TemplateWidget).onClick = row => row.GetComponent<ReadLogItem>().ShowStack();
                });
                panel._Grid = panel._ReadMenu._Grid;
            });
            logs._LogWindow.gameObject.SetActive(false);
            logs._ReadMenu._ScrollView.panel.baseClipRegion = new Vector4(0f, 0f, Screen.width, Screen.height);
            OnClick(Child(logs, "ExceptionsTab"), logs.LoadExceptions);
            OnClick(Child(logs, "WarningsTab"), logs.LoadWarnings);
            OnClick(Child(logs, "GeneralTab"), logs.LoadGenral);
            OnClick(Child(logs._LogWindow, "CloseButton"), logs.HandleCloseLogWindow);
            OnClick(Child(logs._LogWindow, "CopyButton"), logs.CopyStack);
            OnClick(Child(root, "LogsButton"), () => logs.Show());
            Create<UiDebugInfo>("DebugInfo");
            BuildMiniGames(root);
            BuildStages(root);
            Create<GuiManager>("GuiManager", root, gui =>
            {
                gui.popupPanel = popup;
                gui.tutorialPanel = tutorial;
                gui.achievementPanel = achievement;
                gui._EffectsPanel = effects;
                gui._TransitionPanel = transition;
                gui._InGameTransitionPanel = inGameTransition;
                gui._VideoRewardPopupPanel = videoReward;
                gui._BuyLivesPanel = lives;
                gui.purchaseConfirmationPanel = confirmation;
            });
            Engine.RegisterPrefab("Panel - RewardPopUp", Create<RewardPopupPanel>("Panel - RewardPopUp", null, p => p.gameObject.SetActive(false)).gameObject);
        }

        /// <summary>
        /// The mini-games: the free-kick entry panel with its manager, which hears its Play (its buttons call its handlers; closing hides it)
        /// and the gesture-tracing panel (its close button hides it), whose server's recogniser holds the shipped templates
        /// (its serialized data).
        /// </summary>
        public static void BuildMiniGames(Transform root)
        {
            MiniGamePanel mini = Create<MiniGamePanel>("MiniGamePanel", root);
            Create<SelneRa.FreeKickManager>("FreeKickManager", null, m => m._MiniGamePanel = mini);
            OnClick(Child(mini, "PlayButton"), mini.HandleOnFreeKickPlayClicked);
            OnClick(Child(mini, "CloseButton"), mini.HandleOnCloseClicked);
            mini.OnClickClosed += () => mini.Hide();
            GesturePanel gestures = Create<GesturePanel>("GesturePanel", root, panel =>
            {
                panel._PointTemplate = Create<GesturePoint>("Point", panel.transform, point => point.sprites = new[] { point.gameObject.AddComponent<UISprite>() });
                panel._PointTemplate.gameObject.SetActive(false);
                panel._PopFx = Create<ParticleSystem>("PopFx", panel.transform);
                panel._PopFx.gameObject.SetActive(false);
                panel._Server = Create<GestureServer>("GestureServer", panel.transform);
                JsonUtility.FromJsonOverwrite(Resources.Load<TextAsset>("GestureTemplates").text, panel._Server.recognizer);
            });
            OnClick(Child(gestures, "CloseButton"), () => gestures.Hide());
        }

        /// <summary>
        /// The stage screens: the stage selection with its card template (a card per arena when shown) and the career
        /// map with its slot template (a slot per stage).
        /// </summary>
        public static void BuildStages(Transform root)
        {
            Create<UiStageSelection>("StageSelection", root, panel =>
            {
                panel._Grid = Create<UIGrid>("Cards", panel.transform);
                panel._CardTemplate = Create<UiStageInfo>("Card", panel.transform, card => card.gameObject.SetActive(false));
            });
            Create<CareerMap>("CareerMap", root, map =>
            {
                map._Grid = Create<UIGrid>("Stages", map.transform);
                map._SlotTemplate = Create<MapItemSlot>("Stage", map.transform, slot => slot.gameObject.SetActive(false));
            });
        }

        /// <summary>
        /// The career match and the game's states: the stage, quest and booster managers (with the golden ball's
        /// effect); the stadium (goal with its net, keeper, ball, kicker, camera, billboards with their config, crowd
        /// meter, lights, scoreboard, pitch and shadows); the match logic; and the state machine with its states, which enters the main menu as the game
        /// boots. As the art's buttons do, the main menu's Play button goes to "Single Player" with a career match (with
        /// no life left and no unlimited lives, it shows the lives panel instead), its Terms button shows the EULA, the
        /// top bar's energy button shows the lives panel and the result panel's Continue button goes back to the menu;
        /// the menu and the top bar show in the main menu state only.
        /// </summary>
        public static void BuildMatch()
        {
            Create<StageManager>("StageManager");
            Create<QuestManager>("QuestManager");
            PowerupManager powerups = Create<PowerupManager>("PowerupManager");
            GoldenBall golden = Create<GoldenBall>("GoldenBall", powerups.transform, e => e._Type = PowerupType.GoldenBall);
            golden.gameObject.SetActive(false);
            powerups._Effects.Add(golden);
            Transform stadium = new GameObject("Stadium").transform;
            Camera camera = Create<Camera>("Main Camera", stadium, c => c.fieldOfView = 30f);
            camera.tag = "MainCamera";
            camera.transform.position = new Vector3(0f, 1.6f, -4f);
            camera.gameObject.AddComponent<ShotCamera>();
            camera.gameObject.AddComponent<VUController>();
            Goal goal = Create<Goal>("Goal", stadium, g => Box(g, new Vector3(0f, 1.22f, 0.5f), new Vector3(7.32f, 2.44f, 1f)).isTrigger = true);
            goal.transform.position = new Vector3(0f, 0f, 20f);
            Net net = Create<Net>("Net", goal.transform, n => n.multiplier = 0.5f);
            net.tag = "Net";
            Box(net, new Vector3(0f, 1.22f, 1.3f), new Vector3(7.32f, 2.44f, 0.2f));
            Ball ball = Create<Ball>("Ball", stadium, b => Box(b, Vector3.zero, Vector3.one * 0.22f).gameObject.AddComponent<Rigidbody>().isKinematic = true);
            ball.tag = "Ball";
            Create<TrackingShadow>("BallShadow", stadium, t => t.trackingTarget = ball.GetComponent<Rigidbody>());
            KickHandler kicker = Create<KickHandler>("Kicker", stadium);
            GoalieController keeper = Create<GoalieController>("Keeper", stadium, k =>
            {
                k._KickHandler = kicker;
                k.goalieBody = Create<GoalieBody>("GoalieBody", k.transform, b => Box(b, new Vector3(0f, 0.95f, 0f), new Vector3(1f, 1.9f, 0.4f)));
            });
            keeper.transform.position = new Vector3(0f, 0f, 19f);
            Create<LookatBall>("Head", keeper.goalieBody.transform, l => l.ball = ball.transform).transform.localPosition = new Vector3(0f, 1.7f, 0f);
            Create<BlobShadow>("KeeperShadow", keeper.goalieBody.transform, b => { b.target = keeper.goalieBody.transform; b.gameObject.AddComponent<MeshRenderer>(); });
            Create<BillboardCycler>("Billboards", stadium, b =>
            {
                b.config = Resources.Load<BillboardConfig>("BillboardConfig");
                b.billboardGroups = new[] { new BillboardCycler.BillboardAdGroup { billboards = new Renderer[] { Create<MeshRenderer>("Board1", b.transform), Create<MeshRenderer>("Board2", b.transform) } } };
            });
            Create<VUMeter>("Crowd", stadium);
            Create<AmbientLightSetter>("Light", stadium);
            Create<StadiumLightFlicker>("Floodlights", stadium, f => f.gameObject.AddComponent<MeshRenderer>());
            Create<RendererMaterialsFlipper>("Scoreboard", stadium, f =>
            {
                f._MatTextureMapping = new RendererMaterialsFlipper.MaterialTextureMapping { _Renderer = f.gameObject.AddComponent<MeshRenderer>(), _Materials = new[] { new Material((Shader)null) { name = "scoreboard_1" }, new Material((Shader)null) { name = "scoreboard_2" } } };
                f._PlayOnAwake = true;
            });
            Create<Saturation>("Pitch", stadium, p => p.saturationMaterial = new[] { new Material((Shader)null) { name = "grass" } });
            Create<BackAndForth>("Cameraman", stadium, m => { m.distanceLeft = 2f; m.moveTime = 3f; m.gameObject.AddComponent<Rigidbody>().isKinematic = true; });
            MatchLogic match = Create<MatchLogic>("MatchLogic", null, m => m.scenarioLogic = Create<ScenarioLogic>("ScenarioLogic", m.transform, s =>
            {
                s._KickHandler = kicker;
                s._Ball = ball;
                s._Goal = goal;
                s.goalieController = keeper;
            }));

            Transform root = GuiManager.Instance.transform.parent;
            LevelCompletePanel result = Create<LevelCompletePanel>("ResultPanel", root, p => p._Widgets = new System.Collections.Generic.List<CGWidget> { Create<CGWidget>("ResultText", p.transform) });
            GameObject menu = Child(root, "MainMenu").gameObject;
            BullyFSM fsm = Create<BullyFSM>("StateMachine", null, f =>
            {
                Create<StateBase>(States.MainMenu, f.transform);
                Create<MatchSelectLogic>(States.MatchSelect, f.transform);
                Create<StateBase>(States.PostMatch, f.transform);
                Create<StateBase>(States.PostMatchFail, f.transform);
                Create<SinglePlayerLogic>(States.SinglePlayer, f.transform, s => { s._MatchLogic = match; s._ResultPanel = result; });
            });
            fsm.OnStateChange += () =>
            {
                bool inMenu = fsm.current.name == States.MainMenu;
                menu.SetActive(inMenu);
                Show(UiTopBar.Instance, inMenu);
                Show(result, fsm.current.name == States.PostMatch || fsm.current.name == States.PostMatchFail);
            };
            OnClick(Child(menu.transform, "PlayButton"), () =>
            {
                EnergyManager energy = EnergyManager.GetInstance();
                if (energy.EnergyCount <= 0 && !energy.pIsUnlimitedEnergyOn)
                {
                    GuiManager.Instance._BuyLivesPanel.Show();
                    return;
                }
                StageManager.SelectCareerMatch();
                fsm.ChangeState(States.SinglePlayer);
            });
            OnClick(Child(menu.transform, "TermsButton"), () => root.GetComponentInChildren<EulaPanel>(true).ShowEula());
            OnClick(Child(result, "ContinueButton"), () => fsm.ChangeState(States.MainMenu));
            OnClick(UiTopBar.Instance._EnergyBtn.transform, () => GuiManager.Instance._BuyLivesPanel.Show());
        }

        /// <summary>
        /// The multiplayer states: "Multiplayer" (the turn-based match, on the match's objects) and "OneVsOne" (the
        /// stage cards join an arena's tournament room; the post-match screen, hidden until shown, has the result,
        /// both score cards and the new-match button). The main menu's buttons enter them, as the art's do; the 1v1
        /// button also shows the stage cards. The stage cards' and the post-match screen's back buttons go back to the
        /// main menu, as the career map's does. Registered prefabs: the turn-based interface the state loads from its
        /// bundle, each player's networked ball tracker and the room's networked keeper.
        /// </summary>
        public static void BuildMultiplayer()
        {
            MatchLogic match = UnityEngine.Object.FindObjectOfType<MatchLogic>();
            BullyFSM fsm = BullyFSM.pInstance;
            Create<TurnbasedMultiplayerLogic>(States.Multiplayer, fsm.transform, s => s._MatchLogic = match);
            Create<OneVsOneStateLogic>(States.OneVsOne, fsm.transform);
            Transform root = GuiManager.Instance.transform.parent;
            UiOneVsOnePostMatch postMatch = Create<UiOneVsOnePostMatch>("OneVsOnePostMatch", root);
            OnClick(Child(postMatch, "NewMatchButton"), postMatch.OnNewMatchClicked);
            OnClick(Child(postMatch, "BackButton"), () => { postMatch.Hide(); fsm.ChangeState(States.MainMenu); });
            OnClick(Child(UiStageSelection.Instance, "BackButton"), () => fsm.ChangeState(States.MainMenu));
            postMatch.Hide(false);
            Transform menu = root.Find("MainMenu");
            OnClick(Child(menu, "MultiplayerButton"), () => fsm.ChangeState(States.Multiplayer));
            OnClick(Child(menu, "OneVsOneButton"), () =>
            {
                fsm.ChangeState(States.OneVsOne);
                UiStageSelection.Instance.ShowStageSelection(States.OneVsOne);
            });
            Engine.RegisterPrefab(TurnbasedMultiplayerLogic.TurnbasedUIPath, Create<UITurnbased>("UITurnbased").gameObject);
            Engine.RegisterPrefab(SoccerTurnManager.BallTrackerGO, Create<CGPhotonView>(SoccerTurnManager.BallTrackerGO, null, view =>
            {
                view._OnInstantiated = "OnBallTrackerInstantiated";
                view.gameObject.AddComponent<BallTracker>();
                view.gameObject.AddComponent<MeshRenderer>();
                Box(Child(view, "Ball"), Vector3.zero, Vector3.one * 0.22f).gameObject.AddComponent<Rigidbody>();
            }).gameObject);
            Engine.RegisterPrefab(SoccerTurnManager.Goalie, Create<CGPhotonView>(SoccerTurnManager.Goalie, null, view =>
            {
                view._OnInstantiated = "OnGoalieInRoom";
                view.gameObject.AddComponent<PlayerControlledGolie>();
                Box(view, new Vector3(0f, 0.95f, 0f), new Vector3(1f, 1.9f, 0.4f));
            }).gameObject);
        }

        private static void Show(GuiPanel panel, bool show)
        {
            if (show)
            {
                panel.Show();
            }
            else if (panel.isShown)
            {
                panel.Hide();
            }
        }

        private static BoxCollider Box(Component owner, Vector3 center, Vector3 size)
        {
            BoxCollider box = owner.gameObject.AddComponent<BoxCollider>();
            box.center = center;
            box.size = size;
            return box;
        }

        /// <summary>
        /// The locker room (its logic loads the article catalogue; the mannequin wears the debug IMGUI menu, the logic
        /// shows the catalogue dump), its panel, the jersey manager with a colour tile per jersey colour, a more-games
        /// row per game the shipped MoreGamesData.xml shows on this platform, and the debug performance panels.
        /// </summary>
        public static void BuildLockerRoomAndDebugPanels()
        {
            Transform root = UnityEngine.Object.FindObjectOfType<UIRoot>().transform;
            LockerRoomLogic locker = Create<LockerRoomLogic>("LockerRoom");
            Create<MannequinUI>("MannequinUI", locker._Mannequin.transform, m => m.mann = locker._Mannequin);
            Create<SerObjGUI>("SerObjGUI", locker.transform);
            Create<LockerRoomPanel>("LockerRoomPanel", root, p => p._LockerLogic = locker).Init();
            Create<JerseyManager>("JerseyManager");
            Transform tiles = Child(root, "JerseyColors");
            foreach (CustomJerseyColor color in Enum.GetValues(typeof(CustomJerseyColor)))
            {
                Create<CustomJerseyColorSlot>(color.ToString(), tiles, s => s.jerseyColor = color);
            }
            MoreGamesData data = Utilities.DeserializeFromXml<MoreGamesData>(Resources.Load<TextAsset>("MoreGamesData").text, "MoreGamesData", true);
            Transform games = Child(root, "MoreGames");
            foreach (MoreGames game in data.info.Find(i => i.Platform == SelneRa.PlatformUtilities.GetCurrentPlatform()).MoreGames.FindAll(g => g.ShowGame))
            {
                MoreGameItem row = Create<MoreGameItem>(game.Name, games);
                row._Bkg.gameObject.AddComponent<UITexture>();
                row.SetGameData(game);
                row.CheckIfAppInstalled();
            }
            BuildDebugPerformance(Child(root, "DebugPerformance"));
        }

        /// <summary>
        /// The debug build's performance panels, registered as the prefabs SceneObjects.Show loads, with a button under
        /// the given parent that opens each. Their buttons and their rows' buttons call their handlers, and their
        /// "all" switches start on, as the art's do.
        /// </summary>
        private static void BuildDebugPerformance(Transform buttons)
        {
            DebugPanel<SceneObjects, SceneObject>(buttons, "Objects", "o", "PfUiSceneObjects",
                row => OnClickUp<SceneObject>(row, "_Name", r => r.OnChangeState()), null);
            DebugPanel<SceneCameras, SceneCamera>(buttons, "Cameras", "c", "PfUiSceneObjects-Cameras",
                row => OnClickUp<SceneCamera>(row, "_GameObjectBtn", r => r.OnChangeState()),
                panel =>
            {
                panel._Active = panel._ReceiveSahdows = true;
                OnClickUp<SceneCameras>(panel, "StateAllButton", p => p.OnChangeStateAll());
            });
            DebugPanel<SceneRenderers, SceneRenderer>(buttons, "Renderers", "r", "PfUiSceneObjects-Renderers", row =>
            {
                OnClickUp<SceneRenderer>(row, "_GameObjectBtn", r => r.OnChangeState());
                OnClickUp<SceneRenderer>(row, "_ReceiveShadowsBtn", r => r.OnChangeReceiveShadows());
                OnClickUp<SceneRenderer>(row, "_CastShadowsBtn", r => r.OnChangeCastShadows());
            }, panel =>
            {
                panel._Active = panel._ReceiveSahdows = true;
                panel._ShadowCasting = UnityEngine.Rendering.ShadowCastingMode.On;
                OnClickUp<SceneRenderers>(panel, "StateAllButton", p => p.OnChangeStateAll());
                OnClickUp<SceneRenderers>(panel, "ReceiveShadowsAllButton", p => p.OnChangeReceiveShadowsAll());
                OnClickUp<SceneRenderers>(panel, "CastShadowsAllButton", p => p.OnChangeCastShadowsAll());
            });
            DebugPanel<SceneScripts, SceneScript>(buttons, "Scripts", "s", "PfUiSceneObjects-Scripts",
                row => OnClickUp<SceneScript>(row, "_GameObjectBtn", r => r.OnChangeEnableState()), panel =>
            {
                panel._Active = true;
                OnClickUp<SceneScripts>(panel, "_EnableAllBtn", p => p.OnClickDesableAll());
                OnClickUp<SceneScripts>(panel, "StopCoroutinesButton", p => p.OnClickStopAllCoroutines());
            });
        }

        /// <summary>One debug panel P with its row template R (rows go in its scroll group), registered as a prefab.</summary>
        private static void DebugPanel<P, R>(Transform buttons, string button, string tag, string prefab, Action<R> wireRow, Action<P> wirePanel)
            where P : SceneObjects where R : Component
        {
            P panel = Create<P>(prefab, null, p =>
            {
                p._Grid = Create<UnityEngine.UI.LayoutGroup>("_ScrollGroup", p.transform);
                p._ScrollGroup = p._Grid.gameObject;
                p._Template = Create<R>("_Template", p.transform).gameObject;
            });
            wireRow(panel._Template.GetComponent<R>());
            OnClickUp<P>(panel, "RefreshButton", p => p.OnClickRefresh());
            OnClickUp<P>(panel, "_VisibilityBtn", p => p.OnClickVisibility());
            OnClickUp<P>(panel, "CloseButton", p => p.Hide());
            wirePanel?.Invoke(panel);
            Engine.RegisterPrefab(prefab, panel.gameObject);
            OnClick(Child(buttons, button), () => SceneObjects.Show(tag));
        }

        /// <summary>A click on the named child (made when absent) calls the handler on the T above it; being on the
        /// clicked object, it holds in copies too.</summary>
        private static void OnClickUp<T>(Component owner, string child, Action<T> call) where T : Component
        {
            Transform button = owner.transform.Find(child) ?? Child(owner, child);
            UIEventListener.Get(button.gameObject).onClick = go => call(go.GetComponentInParent<T>());
        }

        /// <summary>
        /// The match HUD, as the match scene holds it: the objective boxes (with the target score), the round's
        /// objectives popup, shot feedback (its texts fade out as the art's tweens do), the shot tally, the multiplier
        /// badge (a clip per multiplier), the round-complete popup and the booster bar (a slot per booster the player
        /// fires and the retake button) with the booster seller. The HUD shows while the match is played; each round's
        /// start sets the boxes and opens a quest's popup; the climax shot shows the power-shot badge. The career map state
        /// shows the map and the stage cards, the one-vs-one state the stage cards. The main menu's buttons open the
        /// career map and the mini-games; a tap on the tutorial panel closes it (ending its tutorial). The match's static
        /// events reach the HUD while it is in the scene.
        /// </summary>
        public static void BuildHud()
        {
            Transform root = GuiManager.Instance.transform.parent;
            ScenarioLogic scenario = UnityEngine.Object.FindObjectOfType<MatchLogic>().scenarioLogic;
            Transform hud = Child(root, "Hud");
            UiTargetObjective objectives = Create<UiTargetObjective>("Objectives", hud, p =>
            {
                p._ScenarioLogic = scenario;
                p._TableObjectives = new Objectives { _Objectives = new System.Collections.Generic.List<CGWidget>(), _ObjectiveComplete = new System.Collections.Generic.List<UISprite>() };
                p._GridObjective = Create<UIGrid>("Boxes", p.transform);
                for (int i = 1; i <= 3; i++)
                {
                    CGWidget box = Create<CGWidget>("Box" + i, p._GridObjective.transform, b => b.gameObject.AddComponent<BoxCollider>());
                    p._TableObjectives._Objectives.Add(box);
                    p._TableObjectives._ObjectiveComplete.Add(Create<UISprite>("Done", box.transform, d => d.spriteName = "Tick"));
                }
                p._ObjIncrementalStar = new Anim3D[0];
                Create<TargetScorePanel>("TargetScore", p.transform);
            });
            UiObjectivePanel popup = Create<UiObjectivePanel>("ObjectivesPopup", hud, p =>
            {
                p._ScenarioLogic = scenario;
                for (int i = 1; i <= 3; i++)
                {
                    Transform slot = Child(p, "Objective" + i);
                    typeof(UiObjectivePanel).GetField("_Objective_" + i + "_Label").SetValue(p, Create<UILabel>("Count", slot));
                    typeof(UiObjectivePanel).GetField("_Objective_" + i + "_Sprite").SetValue(p, Create<UISprite>("Icon", slot));
                }
                p._InfoWidget = Create<CGWidget>("Hint", Child(p, "Info"));
            });
            ShotFeedbackPanel feedback = Create<ShotFeedbackPanel>("ShotFeedback", hud, p =>
            {
                p._Particles = Create<ScoreParticles3D>("ScoreParticles", p.transform, s => s.gameObject.SetActive(false)).gameObject;
                p.successObject = Child(p, "Success").gameObject;
                p.goalLabel = Create<UILabel>("GoalText", p.successObject.transform);
                p.missLabel = Create<UILabel>("MissText", p.transform);
                FadeOut(p.successObject, p.HandleOnSuccessAnimFinished);
                FadeOut(p.missLabel.gameObject, p.HandleOnMissAnimFinished);
            });
            feedback.Deinit();
            ShotRecordPanel record = Create<ShotRecordPanel>("ShotRecord", hud, p => p.labelAnimateIn = p.labelAnimateOut = new UITweener[0]);
            MultiplierPanel multiplier = Create<MultiplierPanel>("Multiplier", hud, p =>
            {
                p._Multiplier = Child(p, "Badge").gameObject;
                Anim3D badge = p._Multiplier.AddComponent<Anim3D>();
                p._Multiplier.AddComponent<Animation>().wrapMode = WrapMode.ClampForever;
                foreach (string clip in new[] { "OriginalP", "2X", "3X", "4X", "5X" })
                {
                    badge._Anims.Add(Clip(clip, 0.5f, null));
                }
            });
            BonusPopUp bonus = Create<BonusPopUp>("RoundPopup", hud);
            PowerUpPanel boosters = Create<PowerUpPanel>("Boosters", hud, p =>
            {
                p._BoosterPanel = Create<UITable>("Slots", p.transform);
                for (int i = 1; i <= 2; i++)
                {
                    Create<PowerupSlot>("Booster", Child(p._BoosterPanel, "Slot" + i), s =>
                    {
                        s.buttonCollider = s.gameObject.AddComponent<BoxCollider>();
                        s._Charges = Create<UILabel>("Charges", Child(s, "ChargesBadge"));
                    });
                }
                Create<MulliganPanel>("Retake", p.transform, m =>
                {
                    m.type = PowerupType.Retake;
                    m.mulliganAnimateIn = m.mulliganAnimateOut = new UITweener[0];
                });
            });
            SelneRa.SoccerHeroes.Gameplay.Booster.BoosterManager seller = Create<SelneRa.SoccerHeroes.Gameplay.Booster.BoosterManager>("BoosterManager", hud, b => b._PowerUpPanel = boosters);
            GuiPanel[] panels = { objectives, feedback, record, multiplier, boosters };
            foreach (GuiPanel panel in new GuiPanel[] { objectives, feedback, record, multiplier, boosters, popup, bonus })
            {
                panel.Hide(false);
            }

            int round = -1;
            ScenarioLogic.OnScenarioStart += (name, climax) =>
            {
                if (!hud || BullyFSM.pInstance.current.name != States.SinglePlayer)
                {
                    return;
                }
                Show(bonus, false);
                if ((StageManager.matchStateData.currentScenario == 0 && !scenario.pRetake) || StageManager.pCurrentRound != round)
                {
                    round = StageManager.pCurrentRound;
                    RoundData quest = QuestManager.Instance.GetRoundData();
                    RoundData data = quest ?? new RoundData();
                    objectives.SetObjectives(data._Goals, data._Score, data._CollectStarsCount, data._CollectData);
                    if (quest != null)
                    {
                        popup.Show();
                    }
                }
            };
            scenario.OnScenarioComplete += (s, climax, goal) =>
            {
                if (QuestManager.Instance.CanStartNextRound())
                {
                    bonus.ShowRoundComplete();
                }
            };
            MatchLogic.OnClimaxActivated += on =>
            {
                if (hud)
                {
                    objectives.HandleOnClimaxActivated(on);
                }
            };
            ScenarioLogic.OnGoal += (s, factor, position, range) =>
            {
                if (hud)
                {
                    feedback.HandleOnGoal();
                }
            };
            ScenarioLogic.OnMiss += s =>
            {
                if (hud)
                {
                    feedback.HandleOnMiss();
                }
            };
            BullyFSM.pInstance.OnStateChange += () =>
            {
                string state = BullyFSM.pInstance.current.name;
                foreach (GuiPanel panel in panels)
                {
                    Show(panel, state == States.SinglePlayer);
                }
                if (state == States.SinglePlayer)
                {
                    record.Init();
                    seller.ReadyBoosters();
                }
                Show(popup, state == States.SinglePlayer && popup.isShown);
                if (state == States.CareerMap)
                {
                    StageManager.SelectCareerMatch();
                    CareerMap.Instance.ShowMap();
                }
                else
                {
                    CareerMap.HideMap();
                }
                if (state == States.CareerMap || state == States.OneVsOne)
                {
                    UiStageSelection.Instance.ShowStageSelection(state);
                }
                else
                {
                    UiStageSelection.HideStageSelection();
                }
            };
            Create<StateBase>(States.CareerMap, BullyFSM.pInstance.transform);
            OnClick(Child(root.Find("MainMenu"), "CareerMapButton"), () => BullyFSM.pInstance.ChangeState(States.CareerMap));
            OnClick(Child(CareerMap.Instance, "BackButton"), () => BullyFSM.pInstance.ChangeState(States.MainMenu));
            OnClick(Child(root.Find("MainMenu"), "FreeKickButton"), () => root.GetComponentInChildren<MiniGamePanel>(true).Show());
            OnClick(Child(root.Find("MainMenu"), "GestureButton"), () => root.GetComponentInChildren<GesturePanel>(true).Show());
            OnClick(GuiManager.Instance.tutorialPanel, () => GuiManager.Instance.tutorialPanel.Hide());
        }

        /// <summary>A 1.5 s fade of the object whose end calls the handler, as the art's tweens do.</summary>
        private static void FadeOut(GameObject go, EventDelegate.Callback finished)
        {
            TweenAlpha fade = go.AddComponent<TweenAlpha>();
            fade.duration = 1.5f;
            fade.enabled = false;
            fade.onFinished.Add(new EventDelegate(finished));
        }

        /// <summary>The lives panel, its buttons calling its handlers.</summary>
        private static LivesRefillPanel LivesPanel(Transform root)
        {
            LivesRefillPanel panel = Create<LivesRefillPanel>("LivesPanel", root);
            OnClick(Child(panel, "CloseButton"), panel.OnCloseButtonClick);
            OnClick(panel._FullLivesBtn, panel.OnRefillFullLiveClick);
            OnClick(panel._WatchAd, panel.OnFreeLiveClick);
            OnClick(panel._UnlimitedBuyBtn, panel.OnUnlimitedLivesClick);
            OnClick(panel._UnlimitedIIBuyBtn, panel.OnUnlimitedLivesIIClick);
            return panel;
        }

        private static void OnClick(Component widget, EventDelegate.Callback call)
        {
            UIButton button = widget.GetComponent<UIButton>();
            if (button == null)
            {
                button = widget.gameObject.AddComponent<UIButton>();
            }
            button.onClick.Add(new EventDelegate(call));
        }

        /// <summary>
        /// The social screens: the friend manager; the play-with-friends screen (state "ChallengeFriends"; tab
        /// "Friends": the friends list, "Inbox": the challenges and the buddy requests, "League": the week's board of
        /// the player and the Facebook friends, read when its tab opens; a button per tab) with the profile and
        /// add-friends screens; the main menu's bottom bar, whose buttons open the friends, the challenges, the gifts
        /// panel (the gift button's badge counts the senders of Facebook requests) and the inbox;
        /// the toasts (templates under UIRoot/Notifications; the friend manager shows the buddy-request, friend-online
        /// and friend's challenge ones, a click on one or its buttons calls its handlers); the avatars of the career map
        /// (its stage slots are map slots). Rows are copies of their menu's template, their buttons calling the row's
        /// handlers, as the art's do. The panels start hidden.
        /// </summary>
        public static void BuildSocial()
        {
            Transform root = UnityEngine.Object.FindObjectOfType<UIRoot>().transform;
            BullyFSM fsm = BullyFSM.pInstance;
            Create<StateBase>(States.ChallengeFriends, fsm.transform);
            Create<PWFModeManager>("PWFModeManager");
            Transform toasts = Child(root, "Notifications");
            SelneRa.UiFriendOnlineNotification online = Toast<SelneRa.UiFriendOnlineNotification>("FriendOnline", toasts, toast => toast.OnNotificationClicked());
            Toast<SelneRa.UiInboxNotification>("Inbox", toasts, toast => toast.OnNotificationClicked());
            Toast<SelneRa.UiOfflineChallengeNotification>("OfflineChallenge", toasts, toast => toast.OnNotificationClicked());
            SelneRa.UiFriendRequestNotification request = Toast<SelneRa.UiFriendRequestNotification>("FriendRequest", toasts, null);
            request._MultipleFriendRequest.gameObject.AddComponent<Anim3D>();
            OnClickUp<SelneRa.UiFriendRequestNotification>(request, "AcceptButton", toast => toast.OnClickAccept());
            OnClickUp<SelneRa.UiFriendRequestNotification>(request, "RejectButton", toast => toast.OnClickReject());
            UiFriendChallengeNotification challenge = Toast<UiFriendChallengeNotification>("FriendChallenge", toasts, null);
            OnClickUp<UiFriendChallengeNotification>(challenge, "AcceptButton", toast => toast.OnAcceptingChallenge());
            OnClickUp<UiFriendChallengeNotification>(challenge, "RejectButton", toast => toast.OnRejectingChallenge());
            Create<FriendManager>("FriendManager", null, manager =>
            {
                manager._FriendRequestToast = request;
                manager._FriendOnlineToast = online;
                manager._FriendChallengeToast = challenge;
            });
            UiAddFriends addFriends = Create<UiAddFriends>("AddFriends", root);
            UiBottomBar bar = Create<UiBottomBar>("BottomBar", root);
            fsm.OnStateChange += () => Show(bar, fsm.current.name == States.MainMenu);
            UiPlayWithFriends friends = Create<UiPlayWithFriends>("PlayWithFriends", root, panel =>
            {
                panel._FriendsUI = Create<UiFriends>("Friends", panel.transform, tab =>
                {
                    tab.gameObject.SetActive(false);
                    tab._FriendsMenu = Menu<UiFriendsMenu, UiFriendItem>("FriendsMenu", tab.transform, row =>
                    {
                        row._Icon.gameObject.AddComponent<SelneRa.UI.UIProfilePicture2D>();
                        UnityEngine.Object.Destroy(row._AddFriends.gameObject);
                        row._AddFriends = addFriends;
                        OnClickUp<UiFriendItem>(row, "_BlockBtn", item => item.OnClickBlock());
                        OnClickUp<UiFriendItem>(row, "_UnblockBtn", item => item.OnClickUnblock());
                        OnClickUp<UiFriendItem>(row, "_ChallengeBtn", item => item.OnClickChallenge());
                        OnClickUp<UiFriendItem>(row, "ProfileButton", item => item.OnClickShowProfile());
                        row._ChallengeBtn.gameObject.SetActive(false);
                        row._BlockBtn.SetActive(false);
                        row._UnblockBtn.SetActive(false);
                        row._GapWidget.SetActive(false);
                        row._LoadingGear.SetActive(false);
                        UiInvitableFriendItem invite = row.gameObject.AddComponent<UiInvitableFriendItem>();
                        invite._Container = Child(row, "Invite").gameObject;
                        invite._Name = Create<UILabel>("_Name", invite._Container.transform);
                        invite._Picture = Create<SelneRa.UI.UIProfilePicture2D>("_Picture", invite._Container.transform);
                        invite._Container.SetActive(false);
                        OnClickUp<UiInvitableFriendItem>(invite._Container.transform, "InviteButton", item => item.OnClickInvite());
                    }, menu => menu._FriendsUI = tab);
                    tab._Grid = tab._FriendsMenu._Grid;
                });
                OnClick(Child(panel._FriendsUI, "EditButton"), panel._FriendsUI.OnClickEdit);
                OnClick(Child(panel._FriendsUI, "DoneButton"), panel._FriendsUI.OnClickDone);
                OnClick(Child(panel._FriendsUI, "AddFriendsButton"), panel._FriendsUI.OnClickAddFriends);
                OnClick(Child(panel._FriendsUI, "InviteButton"), panel._FriendsUI.OnClickInvite);
                OnClick(panel._FriendsUI._FBConnectButton.transform, panel._FriendsUI.HandleOnFacebookPressed);
                panel._ChallengesUI = Create<UiChallenges>("Inbox", panel.transform, challenges =>
                {
                    challenges.gameObject.SetActive(false);
                    challenges._Menu = Menu<UiChallengesMenu, UiChallengeItem>("ChallengesMenu", challenges.transform, row =>
                    {
                        row._NudgeBtn.gameObject.AddComponent<UIButton>();
                        OnClickUp<UiChallengeItem>(row, "_NudgeBtn", item => item.OnClickNudge());
                        OnClickUp<UiChallengeItem>(row, "DeleteButton", item => item.OnClickDelete());
                    }, menu => menu._ChallengesUI = challenges);
                    challenges._RequestTemplate = Create<UiFriendRequestItem>("Request", Child(challenges, "Requests"), row => row.gameObject.SetActive(false));
                    OnClickUp<UiFriendRequestItem>(challenges._RequestTemplate, "_AcceptObject", row => row.OnClickAccept());
                    OnClickUp<UiFriendRequestItem>(challenges._RequestTemplate, "_RejectObject", row => row.OnClickReject());
                    OnClickUp<UiFriendRequestItem>(challenges._RequestTemplate, "ProfileButton", row => row.OnClickShowProfile());
                });
                UiFriendsLeagueMenu league = Menu<UiFriendsLeagueMenu, CGWidget>("League", panel.transform, row => { });
                panel._Tabs = new[] { panel._FriendsUI.gameObject, panel._ChallengesUI.gameObject, league.gameObject };
            });
            GiftsSendAndRequest gifts = Create<GiftsSendAndRequest>("GiftsPanel", root, panel =>
            {
                panel._SelectAll = Child(panel, "_SelectAll").gameObject.AddComponent<UICheckbox>();
                panel._Menu = Menu<GiftsSendAndRequestMenu, GiftsSendAndRequestItem>("GiftsMenu", panel.transform, row =>
                {
                    row._InviteItems = new System.Collections.Generic.List<GiftItem> { GiftSlot(row, "Friend1"), GiftSlot(row, "Friend2") };
                });
                panel._Menu._SelectAll = panel._SelectAll;
            });
            UiInbox inbox = Create<UiInbox>("Inbox", root, panel => panel._Tabs = new[] { Child(panel, "Message").gameObject });
            OnClick(Child(bar, "FriendsButton"), () => { fsm.ChangeState(States.ChallengeFriends); UiPlayWithFriends.ShowUI("Friends"); });
            OnClick(Child(bar, "ChallengesButton"), () => { fsm.ChangeState(States.ChallengeFriends); UiPlayWithFriends.ShowUI("Inbox"); });
            GiftButton giftButton = Create<GiftButton>("GiftsButton", bar.transform, button => button._Count = Create<UILabel>("Count", Child(button, "Badge")));
            OnClick(giftButton, () => gifts.Show());
            OnClick(Child(bar, "InboxButton"), () => UiInbox.ShowInbox("Message"));
            foreach (GuiPanel panel in new GuiPanel[] { friends, gifts, inbox, Create<UiProfile>("Profile", root), addFriends })
            {
                panel.Init();
                OnClick(Child(panel, "CloseButton"), () => panel.Hide());
            }
            CareerMap map = GuiSingleton<CareerMap>.Instance;
            map._SlotTemplate.gameObject.AddComponent<SelneRa.SoccerHeroes.UI.MapSlot>();
            Create<SelneRa.SoccerHeroes.UI.UIMapAvatarController>("Avatars", map.transform, avatars =>
            {
                avatars._PlayerAvatar = Avatar<SelneRa.SoccerHeroes.UI.UIPlayerAvatar>("Player", avatars.transform);
                avatars._PlayerAvatar.gameObject.AddComponent<Animator>();
                avatars._FriendAvatarTemplate = Avatar<SelneRa.SoccerHeroes.UI.UIFriendAvatar>("Friend", avatars.transform);
                avatars._FriendAvatarTemplate.gameObject.SetActive(false);
            });
            OnClick(friends.transform.Find("CloseButton"), () => fsm.ChangeState(States.MainMenu));
            foreach (GameObject tab in friends._Tabs)
            {
                string name = tab.name;
                OnClick(Child(friends, name + "Tab"), () => UiPlayWithFriends.ShowUI(name));
            }
            OnClick(friends.transform.Find("LeagueTab"), friends._Tabs[2].GetComponent<UiFriendsLeagueMenu>().LoadFriendsLeaderboard);
        }

        /// <summary>A menu whose rows are copies of its template (a TRow with a CGWidget), laid out in a view of ten
        /// rows; setup wires the template's buttons, menuSetup the menu's own fields.</summary>
        private static TMenu Menu<TMenu, TRow>(string name, Transform parent, Action<TRow> setup, Action<TMenu> menuSetup = null) where TMenu : CGUIMenu where TRow : Component
        {
            return Create<TMenu>(name, parent, menu =>
            {
                menuSetup?.Invoke(menu);
                menu._ScrollView = Create<UIScrollView>("ScrollView", menu.transform);
                menu._ScrollView.panel.baseClipRegion = new Vector4(0f, 0f, 600f, 1000f);
                menu._Grid = Create<UIGrid>("Grid", menu._ScrollView.transform);
                menu._Grid.cellHeight = 100f;
                TRow row = Create<TRow>("Row", menu.transform);
                if (row.GetComponent<CGWidget>() == null)
                {
                    row.gameObject.AddComponent<CGWidget>();
                }
                setup(row);
                row.gameObject.SetActive(false);
                menu._TemplateWidget = row.gameObject;
            });
        }

        /// <summary>An inactive toast template (the game makes copies); a click on a copy calls onClick on it.</summary>
        private static T Toast<T>(string name, Transform parent, Action<T> onClick) where T : Component
        {
            T toast = Create<T>(name, parent);
            toast.gameObject.SetActive(false);
            if (onClick != null)
            {
                UIEventListener.Get(toast.gameObject).onClick = go => onClick(go.GetComponent<T>());
            }
            return toast;
        }

        /// <summary>A map avatar showing its user's picture.</summary>
        private static T Avatar<T>(string name, Transform parent) where T : SelneRa.SoccerHeroes.UI.UIMapAvatar
        {
            return Create<T>(name, parent, avatar => typeof(SelneRa.SoccerHeroes.UI.UIMapAvatar).GetField("mProfilePicture", BindingFlags.Instance | BindingFlags.NonPublic)
                .SetValue(avatar, avatar.gameObject.AddComponent<SelneRa.UI.UIProfilePicture2D>()));
        }

        private static GiftItem GiftSlot(Component row, string name)
        {
            return Create<GiftItem>(name, row.transform, slot => slot._Picture = slot.gameObject.AddComponent<SelneRa.UI.UIProfilePicture2D>());
        }

        /// <summary>A blank clip of the given length whose end sends the given event (null: none), as the art's.</summary>
        public static AnimBase Clip(string name, float length, string endEvent)
        {
            AnimationClip clip = new AnimationClip { name = name, length = length };
            if (endEvent != null)
            {
                clip.AddEvent(new AnimationEvent { functionName = endEvent, time = length });
            }
            return new AnimBase { _Name = name, _Clip = clip };
        }
    }
}
