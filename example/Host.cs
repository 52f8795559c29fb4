// The host's part of the game: it builds the root objects that the game's main scene would hold, runs the
// stand-in engine's frame loop and turns typed commands into the touches, waits and native-window answers
// that a player and the device would give. No game rule is done here.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

namespace Example
{
    public static class Host
    {
        /// <summary>Starts the game anew with its save folder, as launching the app does.</summary>
        public static void Boot(string saveDirectory)
        {
            // Statics are reset first, then the save folder is set before BuildScene so the scene
            // starts against it, and one frame is stepped at the end so the first command meets a
            // scene that has already run a frame.
            EngineLoop.Reset();
            // A new launch starts with fresh static state, as Unity's domain reload gives.
            ((System.Collections.IDictionary)Static(typeof(DataFinder), "_cached").GetValue(null)).Clear();
            Static(typeof(CharacterCollectionView), "currentPage").SetValue(null, 0);
            Application.persistentDataPath = saveDirectory;
            BuildScene();
            EngineLoop.Step();
        }

        static System.Reflection.FieldInfo Static(Type type, string name)
        {
            return type.GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
        }

        /// <summary>
        /// Parentless objects made by Root, held inactive while BuildScene sets their fields; all
        /// are activated together at the end of BuildScene and the list is then cleared.
        /// </summary>
        static readonly List<GameObject> _roots = new List<GameObject>();

        /// <summary>
        /// A child is left active and follows its parent, so only roots are held back; e.g. the
        /// Camera under UI Root becomes active in the hierarchy when UI Root is activated.
        /// </summary>
        static GameObject Root(string name, string tag = "Untagged", Transform parent = null)
        {
            var go = new GameObject(name);
            go.tag = tag;
            if (parent != null) go.transform.parent = parent;
            else
            {
                // As a scene loads: every field is set before the first Awake.
                go.SetActive(false);
                _roots.Add(go);
            }
            return go;
        }

        /// <summary>
        /// Each state object was made inactive by Root; once moved under owner and off _roots, it
        /// is not activated at the end of BuildScene and stays inactive until ChangeState enters
        /// it. A null initial makes the manager's Start enter nothing.
        /// </summary>
        static StateManager States(GameObject owner, string initial, params GameObject[] states)
        {
            foreach (var s in states)
            {
                s.transform.parent = owner.transform;
                _roots.Remove(s);
            }
            var manager = owner.AddComponent<StateManager>();
            manager.states = states;
            manager.initialState = initial;
            return manager;
        }

        static void BuildScene()
        {
            Root("AppSettingsManager", "AppSettingsManager").AddComponent<AppSettingsManager>();

            var save = Root("SaveManager", "SaveManager");
            var storage = save.AddComponent<GameStorage>();
            save.AddComponent<SaveManager>().storage = storage;

            var data = Root("Data", "Data");
            data.AddComponent<CountableItemsData>();
            data.AddComponent<CageItemsData>();
            data.AddComponent<LevelData>();
            data.AddComponent<CharacterData>();
            data.AddComponent<FieldData>();
            data.AddComponent<TutorialData>();
            data.AddComponent<LoginBonusData>();
            data.AddComponent<IAPData>();
            data.AddComponent<FunData>();

            var uiRoot = Root("UI Root");
            uiRoot.AddComponent<UIRoot>();
            // Tap casts its rays through UICamera.list[0]; this is the only UICamera the scene
            // builds.
            var camera = Root("Camera", "Untagged", uiRoot.transform);
            camera.AddComponent<Camera>();
            camera.AddComponent<UICamera>();

            Root("DialogManager", "DialogManager").AddComponent<DialogManager>();
            Root("AppLocalization").AddComponent<AppLocalization>();
            Root("CharacterManager", "CharacterManager").AddComponent<CharacterManager>();
            Root("LoginBonusManager", "LoginBonusManager").AddComponent<LoginBonusManager>();
            var levelUp = Root("LevelUpDialogManager", "LevelUpDialogManager");
            var levelUpManager = levelUp.AddComponent<LevelUpDialogManager>();
            levelUp.AddComponent<LevelUpEvents>().levelUpDialogManager = levelUpManager;

            var bgm = Root("BGMManager", "BGMManager");
            foreach (BGMType type in Enum.GetValues(typeof(BGMType)))
            {
                // One child per BGMType value, named after it, with a looping 60-second clip named
                // e.g. "Field BGM".
                var source = Root(type.ToString(), "Untagged", bgm.transform).AddComponent<AudioSource>();
                source.playOnAwake = false;
                source.loop = true;
                source.clip = new AudioClip { name = type + " BGM", length = 60 };
            }
            bgm.AddComponent<BGMManager>();

            Root("TapjoyManager", "Tapjoy").AddComponent<TapjoyManager>();
            Root("ReviewRequestWithReward", "ReviewRequest").AddComponent<ReviewRequestWithReward>();
            Root("AdControllerChecker", "AdControllerChecker").AddComponent<AdControllerChecker>();
            Root("NotificationScheduler").AddComponent<NotificationScheduler>();
            Root("AppliPromotionManager").AddComponent<AppliPromotionManager>();

            var arrow = Root("TutorialArrow", "TutorialArrow", uiRoot.transform);
            arrow.AddComponent<TutorialArrow>().sprite = Root("Sprite", "Untagged", arrow.transform).AddComponent<UISprite>();

            var store = Root("Store");
            var android = Root("Android", "Store");
            android.AddComponent<AndroidStore>();
            var editor = Root("Editor", "Store");
            editor.AddComponent<EditorStore>();
            var ios = Root("iOS", "Store");
            ios.AddComponent<IOSStore>();
            // With no initial state, the three platform objects (each also tagged Store) stay
            // inactive until ChangeState is called on the manager that StoreInitializer holds.
            store.AddComponent<StoreInitializer>().store = States(store, null, android, editor, ios);

            var tutorial = Root("Tutorial Manager", "TutorialManager");
            // Ten phases, each on its own object named after its component type; ChangeState finds
            // a phase by that name.
            var phases = new[]
            {
                Phase<TutorialGoToFieldPhase>(), Phase<TutorialHarvestWoolPhase>(), Phase<TutorialFeverPhase>(),
                Phase<TutorialGoBackToHomePhase>(), Phase<TutorialPlayWithBallPhase>(), Phase<TutorialPlayWithTowerPhase>(),
                Phase<TutorialPlaceCageItemPhase>(), Phase<TutorialEvolutionPhase>(), Phase<TutorialCheckLoginBonusPhase>(),
                Phase<TutorialCompletePhase>(),
            };
            var tutorialStates = States(tutorial, null, phases);
            // No initial state, so no phase runs until ChangeState is called on tutorialStates;
            // the log handler below runs after the entered phase's OnEnter, since ChangeState
            // raises stateChanged last.
            tutorial.AddComponent<TutorialManager>().stateManager = tutorialStates;
            // The player sees each phase's message; the log names the phase.
            tutorialStates.stateChanged += (sender, e) => Debug.Log("Tutorial phase: " + e.to);

            var popups = Root("BootPopupManager");
            var ads = Root("Interstitial Ads", "Untagged", popups.transform);
            var adStates = new[] { "None", "Boot", "Reboot", "ComeBackToHome" }.Select(n => Root(n)).ToArray();
            var adManager = States(ads, "None", adStates);
            foreach (var state in adStates.Skip(1))
            {
                var adState = state.AddComponent<InterstitialAdState>();
                adState.stateManager = adManager;
                var ad = Root(state.name + " Ad", "Untagged", state.transform);
                // Made with a parent, the ad object started active; it is switched off so entering
                // its state does not activate it too.
                ad.SetActive(false);
                adState.ad = ad.AddComponent<LightGameFramework.GoogleAds.GoogleAdsInterstitialAd>();
            }
            popups.AddComponent<BootPopupManager>().interstitalAdStates = adManager;

            var screens = Root("ScreenManager", "ScreenManager");
            screens.AddComponent<ScreenManager>();
            screens.AddComponent<GAViewChangeTracker>();
            screens.AddComponent<CharacterCollectionPageReset>();

            // Roots are activated one by one in creation order, ScreenManager last; state objects
            // taken off the list by States stay inactive.
            foreach (var root in _roots) root.SetActive(true);
            _roots.Clear();
        }

        static GameObject Phase<T>() where T : MonoBehaviour
        {
            var go = Root(typeof(T).Name);
            go.AddComponent<T>();
            return go;
        }

        /// <summary>The active scene objects with this name or tag, oldest first (cells of a grid share a name).</summary>
        static List<GameObject> Active(string nameOrTag)
        {
            // A name or a tag matches, so "Store" finds the Store root and the three objects
            // tagged Store; states not entered are inactive and never match.
            return EngineLoop.sceneObjects.Where(go => go.activeInHierarchy && (go.name == nameOrTag || go.tag == nameOrTag)).ToList();
        }

        /// <summary>The newest active scene object with this name or tag (dialogs lie on top).</summary>
        public static GameObject FindActive(string nameOrTag)
        {
            return Active(nameOrTag).LastOrDefault();
        }

        /// <summary>
        /// Invariant culture reads "1.5" the same under any system locale; a word that is not a
        /// number throws FormatException.
        /// </summary>
        static float Number(string text)
        {
            return float.Parse(text, CultureInfo.InvariantCulture);
        }

        /// <summary>Runs one typed command and returns what it prints; false when the session ends.</summary>
        public static bool Execute(string line, Action<string> print)
        {
            // Only spaces separate words and runs of them count as one, so "tap  OK" names OK; a
            // blank line does nothing and keeps the session going.
            var words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return true;
            switch (words[0])
            {
                case "tap":
                    var names = words.Skip(1).ToList();
                    Vector3? point = null;
                    // The last two words become a point only when both are numbers and at least
                    // three words follow tap, so a name is always left: "tap Button 100 200"
                    // touches (100, 200) for Button, while "tap 100 200" looks for something named
                    // "100 200".
                    if (names.Count >= 3 && IsNumber(names[names.Count - 1]) && IsNumber(names[names.Count - 2]))
                    {
                        point = new Vector3(Number(names[names.Count - 2]), Number(names[names.Count - 1]), 0);
                        names.RemoveRange(names.Count - 2, 2);
                    }
                    Tap(string.Join(" ", names), point, print);
                    break;
                case "hold":
                    Input.SetMouse(new Vector3(Number(words[1]), Number(words[2]), 0), true);
                    EngineLoop.Step();
                    break;
                case "release":
                    Input.SetMouse(Input.mousePosition, false);
                    EngineLoop.Step();
                    break;
                case "wait":
                    EngineLoop.Run(Number(words[1]));
                    break;
                case "gui":
                    GUI.Press(string.Join(" ", words.Skip(1)));
                    EngineLoop.Step();
                    break;
                case "look":
                    foreach (var label in EngineLoop.sceneObjects.Where(go => go.activeInHierarchy).SelectMany(go => go.GetComponents<UILabel>()).Where(l => l.enabled))
                        print(string.Format("{0}: {1}", label.name, label.text));
                    break;
                case "pause":
                    EngineLoop.Pause();
                    EngineLoop.Step();
                    break;
                case "resume":
                    EngineLoop.Resume();
                    EngineLoop.Step();
                    break;
                case "quit":
                    return false;
                default:
                    // Any other line is tried as an answer to a native window; if none takes it,
                    // it is reported as unknown, and a frame is stepped either way.
                    if (!Answer(words)) print("unknown command: " + line);
                    EngineLoop.Step();
                    break;
            }
            return true;
        }

        /// <summary>The player's answer to an open native window: the review request, the interstitial ad, the offerwall.</summary>
        static bool Answer(string[] words)
        {
            var what = string.Join(" ", words);
            ReviewRequestWindow.UserResponse response;
            // The response is parsed ignoring case and needs exactly one word after review; "close
            // ad" while no ad is shown falls through to false, so Execute reports it as unknown.
            if (words[0] == "review" && words.Length == 2 && Enum.TryParse(words[1], true, out response))
                ReviewRequestWindow.Answer(response);
            else if (what == "close ad" && LightGameFramework.GoogleAds.GoogleAdsInterstitialAd.shown != null)
                LightGameFramework.GoogleAds.GoogleAdsInterstitialAd.shown.Close();
            else if (what == "close offerwall")
                TapjoyPlugin.CloseOffers();
            else
                return false;
            return true;
        }

        static bool IsNumber(string word)
        {
            float f;
            // NumberStyles.Float allows a sign, a decimal point and an exponent but no thousands
            // separator, so "1,000" stays part of the name.
            return float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out f);
        }

        /// <summary>
        /// Touches as NGUI's camera does: the named object (or the point) only gives where; the touch goes to the
        /// nearest enabled collider there on the NGUI layer, and the host says so when that is another object.
        /// </summary>
        public static void Tap(string nameOrTag, Vector3? point, Action<string> print)
        {
            // Every active object with the name counts as the one meant, but only the newest gives
            // the position.
            var named = Active(nameOrTag);
            var target = named.LastOrDefault();
            if (target == null)
            {
                print("nothing active named or tagged " + nameOrTag);
                return;
            }
            var collider = target.GetComponent<Collider>();
            var position = point ?? (collider != null ? collider.bounds.center : target.transform.position);
            RaycastHit hit;
            var ray = UICamera.list[0].camera.ScreenPointToRay(position);
            if (!Physics.Raycast(ray, out hit, float.PositiveInfinity, 1 << LayerMask.NameToLayer("NGUI")))
            {
                print(string.Format(CultureInfo.InvariantCulture, "nothing to touch at {0} {1}", position.x, position.y));
                return;
            }
            var touched = hit.collider.gameObject;
            // When the hit is neither a named object nor inside one, such as a dialog's collider
            // lying over the button, the host says so but still touches what was hit.
            if (!named.Any(go => Within(touched.transform, go.transform))) print("the touch went to " + touched.name);
            Touch(touched, position);
        }

        static bool Within(Transform t, Transform ancestor)
        {
            for (; t != null; t = t.parent)
                if (t == ancestor) return true;
            return false;
        }

        /// <summary>Touches this very object at a point: press, release and click by message.</summary>
        public static void Touch(GameObject target, Vector3 position)
        {
            // The mouse is set down before OnPress, so a handler reading Input sees the press; one
            // frame runs between press and release.
            Input.SetMouse(position, true);
            target.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
            EngineLoop.Step();
            Input.SetMouse(position, false);
            // A handler during the stepped frame may have destroyed target; a destroyed object
            // tests false, so the later messages are skipped.
            if (target) target.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
            if (target) target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
            EngineLoop.Step();
        }

        /// <summary>Ends the session as closing the app does: the game saves in OnApplicationQuit.</summary>
        public static void Quit()
        {
            EngineLoop.Quit();
        }
    }
}
