// The game's two scenes as the host builds them: the real classes of src/ on the Unity stand-in,
// their serialized fields set before the scene becomes active, as when Unity loads a scene.
// Animator controllers, clips and art are blank placeholders with the names the scripts use.
// Screen points are world points: the main camera stands at the origin of a 1280x720 screen.
using System;
using System.Collections.Generic;
using System.Reflection;
using Spine.Unity.Modules;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Costumes = WardrobeSelector.Costumes;
using Slot = WardrobeSelector.Slot;

/// <summary>
/// Each scene load refills Buttons through Build, so the host's clicks only reach the buttons of
/// the scene built last; two buttons with one name would leave only the later one reachable.
/// </summary>
public static class Scenes
{
    // The scene's buttons by name, for the host's clicks.
    public static readonly Dictionary<string, Button> Buttons = new Dictionary<string, Button>();

    public static void Add()
    {
        // Layers 8 and 9 are named before any build because DressUp looks them up by name; an
        // unnamed layer makes NameToLayer give -1.
        LayerMask.names[8] = "Trees";
        LayerMask.names[9] = "Chest";
        // These names are the ones loads use, such as "Menu" in Program and the Home button's
        // sceneToLoad.
        SceneManager.Add("Menu", () => Build("Menu", Menu));
        SceneManager.Add("DressUp", () => Build("DressUp", DressUp));
    }

    static void Build(string name, Action<Transform> content)
    {
        // Cleared first, since MakeButton fills the dictionary while content runs; names from the
        // previous scene stop resolving.
        Buttons.Clear();
        var root = new GameObject(name);
        root.SetActive(false);
        // The whole content, fields included, is made while the root is inactive, and only then is
        // the root activated.
        content(root.transform);
        root.SetActive(true);
    }

    static void Menu(Transform root)
    {
        // Made before any other camera, because Camera.main gives the first active one; the
        // character camera made later must not take that place.
        Make("Main Camera", root).AddComponent<Camera>();
        Managers(root, "menu_music");

        var play = MakeButton("Play", root);
        play.onClick.AddListener(Add<PlayButtonScript>(play.gameObject).StartGame);

        var settingsPanel = Frame("Settings", root, false);
        // Frame gives the panel, so its parent is the frame object, where the settings controller
        // goes.
        Add<SettingsButtonController>(settingsPanel.transform.parent.gameObject, new
        {
            m_SoundButton = Toggle("Sound", "settings_sound", settingsPanel),
            m_MusicButton = Toggle("Music", "settings_music", settingsPanel),
        });

        var infoPanel = Frame("Info", root, true);
        var page1 = Make("InfoPage1", infoPanel.transform);
        var page2 = Make("InfoPage2", infoPanel.transform);
        // Each page's button names itself as current and the other as the target, so Next and Back
        // swap the two pages both ways, starting on page 1.
        page2.SetActive(false);
        Add<OpenInfoPage>(MakeButton("Next", page1.transform).gameObject, new { m_CurrentInfoPage = page1, m_InfoPage = page2 });
        Add<OpenInfoPage>(MakeButton("Back", page2.transform).gameObject, new { m_CurrentInfoPage = page2, m_InfoPage = page1 });
        Add<OpenURLPlatformBased>(MakeButton("Link", infoPanel.transform).gameObject, new { urlLocaKeyAndroid = "url_privacy", urlLocaKeyIOS = "url_privacy" });
    }

    static void DressUp(Transform root)
    {
        Make("Main Camera", root).AddComponent<Camera>();
        var manager = Managers(root, "dressup_music");

        var characterCamera = Make("CharacterCamera", root).AddComponent<Camera>();
        var view = Make("CharacterView", root);
        view.AddComponent<RawImage>();
        Add<CharacterRenderTextureHandler>(view, new { m_CharacterCamera = characterCamera });

        // Prefabs are not in the scene: they wait under an inactive object.
        var prefabs = Make("Prefabs", root);
        prefabs.SetActive(false);
        // Every dust is built under the inactive Prefabs object, with one two-second "sparkle"
        // state as its default.
        GameObject Dust(string name)
        {
            var dust = Make(name, prefabs.transform);
            Anim(dust, new RuntimeAnimatorController().State("sparkle", 2));
            return dust;
        }
        // The property names are WardrobeSelector fields; Set hands all four dusts to every
        // selector.
        var dusts = new { m_FreddiePixxyDust = Dust("FreddyDust"), m_BonniePixxyDust = Dust("BonnieDust"), m_KittyPixxyDust = Dust("KittyDust"), m_DoodiePixxyDust = Dust("DoodyDust") };

        // At 640, 360 Freddy stands at the screen's centre; m_AccCostumes is not set and stays the
        // class's empty list.
        var freddy = Add<SyteraCharacterController>(Make("Freddy", root, 640, 360), new
        {
            m_Character = SyteraCharacterController.Character.frd,
            m_HatCostumes = new List<Costumes> { Costumes.unicorn, Costumes.knight },
            m_BodyCostumes = new List<Costumes> { Costumes.swimmer, Costumes.firefighter, Costumes.clown },
        });
        // Intro runs two seconds, starting background music and Freddy's name sound, then ends
        // into idle; the "change" trigger from SetDressable moves idle to frd_change, which
        // returns to idle after one second.
        freddy.GetComponent<Animator>().runtimeAnimatorController = new RuntimeAnimatorController()
            .State("frd_intro", 2, Set(new StartMusicBehaviour(), new { m_Music = AudioManager.Music.Background }),
                Set(new StartSFXBehaviour(), new { m_Sound = AudioManager.Sound.NameFreddy }), new StopSFXBehaviour())
            .State("idle", 3)
            .State("frd_change", 1, Set(new PlayOneShotSFX(), new { m_Sound = AudioManager.Sound.ChangeDress }))
            .Transition("frd_intro", "idle").Transition("idle", "frd_change", "change").Transition("frd_change", "idle");

        var parts = Make("FreddyParts", freddy.transform).AddComponent<SkeletonPartsRenderer>();
        parts.MeshRenderer.materials = new[] { new Material { name = "freddy_body (Instance)" }, new Material { name = "freddy_hat (Instance)" } };
        Add<MaterialSwapper>(Make("Masks", root), new
        {
            m_MaskMaterials = new List<Material> { new Material { name = "freddy_body_mask" } },
            m_MeshRenderer = new List<SkeletonPartsRenderer> { parts },
        });

        var wardrobe = Make("Wardrobe", root);
        // The swipe area is a child of the selector object, so DressUpController's
        // GetComponentInParent reaches the selector from a hit on it.
        WardrobeSelector Selector(string name, Slot slot, float y)
        {
            var selectorObject = Make(name + "Selector", wardrobe.transform);
            // A 500x140 box at x 640: hat at y 560 spans 490 to 630, acc at 400 spans 330 to 470,
            // body at 240 spans 170 to 310, so the three bands never overlap.
            var area = Add<Collider2D>(Make(name + "SwipeArea", selectorObject.transform, 640, y), new { size = new Vector2(500, 140) });
            // Set runs twice on one selector: once for slot and area, then for the dusts.
            var selector = Set(Add<WardrobeSelector>(selectorObject, new { m_Slot = slot, m_SwipeArea = area }), dusts);
            // The Next and Back buttons sit under the wardrobe object, so CoDisableButtons on the
            // wardrobe finds and blocks them.
            MakeButton(name + "Next", selectorObject.transform).onClick.AddListener(selector.IncreaseSelection);
            MakeButton(name + "Back", selectorObject.transform).onClick.AddListener(selector.DecreaseSelection);
            return selector;
        }
        manager.m_DressUpController = Add<DressUpController>(wardrobe, new
        {
            m_SelectedCharacter = freddy,
            m_HatSelector = Selector("Hat", Slot.hat, 560),
            m_AccSelector = Selector("Acc", Slot.acc, 400),
            m_BodySelector = Selector("Body", Slot.body, 240),
        });

        // The 200x160 box covers x 1000 to 1200 and y 40 to 200, below Tree2's box, which starts
        // at y 300.
        var chest = Make("Chest", root, 1100, 120);
        chest.layer = LayerMask.NameToLayer("Chest");
        Add<Collider2D>(chest, new { size = new Vector2(200, 160) });
        // The "chest_open" bool drives both ways: true opens, false closes, checked every frame.
        Add<ChestController>(chest, new
        {
            m_Animator = Anim(chest, new RuntimeAnimatorController().State("chest_closed", 1).State("chest_open", 1)
                .Transition("chest_closed", "chest_open", "chest_open").Transition("chest_open", "chest_closed", "chest_open", false)),
        });

        // Tree boxes are 200x360 around y 480, covering y 300 to 660; Tree1 spans x 50 to 250 and
        // Tree2 1050 to 1250, clear of the swipe areas at x 390 to 890.
        foreach (var (name, x) in new[] { ("Tree1", 150f), ("Tree2", 1150f) })
        {
            var tree = Make(name, root, x, 480);
            tree.layer = LayerMask.NameToLayer("Trees");
            Add<Collider2D>(tree, new { size = new Vector2(200, 360) });
            Anim(tree, new RuntimeAnimatorController().State("tree_idle", 4).State("tree_tap", 1)
                .Transition("tree_idle", "tree_tap", "tree_tap").Transition("tree_tap", "tree_idle"));
            tree.AddComponent<TreeController>();
        }

        Add<SceneLoadingButtonController>(MakeButton("Home", root).gameObject, new { sceneToLoad = "Menu" });
    }

    // The scene's GameManager, with its audio, scene loading and loading screen.
    static GameManager Managers(Transform root, string music)
    {
        // The managers go under the GameManager's object because its properties find them with
        // GetComponentInChildren.
        var manager = Make("GameManager", root).AddComponent<GameManager>();
        var audio = Make("Audio", manager.transform);
        AudioSource Source(string name) => Make(name, audio.transform).AddComponent<AudioSource>();
        Add<AudioManager>(audio, new
        {
            m_MusicSource = Source("Music"),
            m_AmbientSource = Source("Ambient"),
            m_SFXSource = Source("SFX"),
            m_OneShotSFXSource = Source("OneShot"),
            m_Background = Clip(music),
            m_Ambient = Clip("forest_ambience"),
            m_NameFreddy = Clips("freddy_name"),
            m_ButtonClick = Clips("click"),
            m_ChangeDress = Clips("sparkle"),
            m_ChestOpen = Clips("chest_creak"),
            m_ChestClose = Clips("chest_thud"),
            m_TreeTap = Clips("leaves_rustle"),
        });
        Make("SceneLoading", manager.transform).AddComponent<SceneLoadingManager>();
        var loading = Make("LoadingScreen", manager.transform);
        var canvas = Make("LoadingCanvas", loading.transform).AddComponent<Canvas>();
        Make("LoadingImage", canvas.transform).AddComponent<Image>();
        Add<LoadingScreenManager>(loading, new { m_LoadingScreen = canvas });
        return manager;
    }

    // A GUIFrame opened and closed by the button of its name; gives its panel (the CanvasGroup).
    static GameObject Frame(string name, Transform root, bool showAtStart)
    {
        var frameObject = Make(name + "Frame", root);
        var panel = Make(name + "Panel", frameObject.transform);
        panel.AddComponent<RectTransform>();
        panel.AddComponent<CanvasGroup>();
        // The panel starts inactive; the frame's own button, made below, opens it.
        panel.SetActive(false);
        var frame = Add<GUIFrame>(frameObject, new
        {
            showAtStart,
            animators = new List<Animator>
            {
                Anim(frameObject, new RuntimeAnimatorController().State("HIDDEN", 0.3f).State("OPEN", 0.3f).State("CLOSING", 0.3f)
                    .Transition("HIDDEN", "OPEN", "SHOW").Transition("OPEN", "CLOSING", "SHOW", false).Transition("CLOSING", "OPEN", "SHOW")),
            },
        });
        // The button has the frame's own name, so the host's "click Settings" or "click Info"
        // toggles that frame.
        MakeButton(name, root).onClick.AddListener(frame.ToggleShowHide);
        return panel;
    }

    // Left is muted; with nothing saved a toggle starts right, unmuted.
    static SettingsToggleController Toggle(string name, string key, GameObject panel)
    {
        var button = MakeButton(name, panel.transform);
        var toggle = Add<SettingsToggleController>(button.gameObject, new { playerPrefsKey = key, defaultIsLeft = false, leftEvent = new UnityEvent(), rightEvent = new UnityEvent() });
        // IS_LEFT true moves RIGHT to LEFT and false moves back; RIGHT is the default state,
        // matching defaultIsLeft false.
        toggle.GetComponent<Animator>().runtimeAnimatorController = new RuntimeAnimatorController().State("RIGHT", 0.2f).State("LEFT", 0.2f)
            .Transition("RIGHT", "LEFT", "IS_LEFT").Transition("LEFT", "RIGHT", "IS_LEFT", false);
        button.onClick.AddListener(toggle.ToggleIsLeft);
        return toggle;
    }

    static GameObject Make(string name, Transform parent, float x = 0, float y = 0)
    {
        var go = new GameObject(name);
        go.transform.parent = parent;
        // This is the world position that Collider2D.Contains and ScreenPointToRay compare, so x
        // and y are screen points whatever the parent's position.
        go.transform.position = new Vector3(x, y, 0);
        return go;
    }

    static Button MakeButton(string name, Transform parent)
    {
        var button = Make(name, parent).AddComponent<Button>();
        // Indexer assignment, so a repeated name replaces the earlier button instead of throwing.
        Buttons[name] = button;
        return button;
    }

    static T Add<T>(GameObject go, object fields = null) where T : Component => Set(go.AddComponent<T>(), fields);

    // Sets serialized fields, private ones too, named by the properties of an anonymous object.
    static T Set<T>(T target, object fields)
    {
        // With null fields nothing is set; GetField only sees fields of the component's own type
        // and public ones inherited, so a private base-class field or a misspelt name gives null
        // and SetValue throws a NullReferenceException.
        foreach (var p in fields?.GetType().GetProperties() ?? new PropertyInfo[0])
            target.GetType().GetField(p.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, p.GetValue(fields));
        return target;
    }

    static Animator Anim(GameObject go, RuntimeAnimatorController controller) => Add<Animator>(go, new { runtimeAnimatorController = controller });

    static AudioClip Clip(string name) => new AudioClip { name = name };

    /// <summary>
    /// One-element lists for fields that take several clips.
    /// </summary>
    static List<AudioClip> Clips(string name) => new List<AudioClip> { Clip(name) };
}
