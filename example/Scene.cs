// The engine's part for the game's scripts, on the Unity stand-in of stubs/: the scene as Unity would
// load it, with each field as the Inspector and the editor stored it, then the frame loop and the
// mouse that turns the head.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class Scene
{
    /// <summary>
    /// Length of each frame that Look runs; Look turns seconds into a count of frames, so 1 s gives
    /// 60 frames.
    /// </summary>
    public const float FRAME = 1 / 60f;

    public GameObject m_player;
    public GameObject m_head;
    public Bag[] m_bags = new Bag[4];
    /// <summary>
    /// Build also hands this same array to the shelves as ShelvePropsParent.
    /// </summary>
    public GameObject[] m_closets = new GameObject[10];

    /// <summary>
    /// Parents with worldPositionStays false, so x, y and z are the local position under parent,
    /// not world coordinates.
    /// </summary>
    static GameObject Make(string name, GameObject parent, float x, float y, float z)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    static T Add<T>(string name, GameObject parent, float x, float y, float z) where T : Component, new()
    {
        return Make(name, parent, x, y, z).AddComponent<T>();
    }

    /// <summary>A gaze target: a box on the Interactable layer.</summary>
    static Interactable Target(string name, GameObject parent, float x, float y, float z)
    {
        GameObject go = Make(name, parent, x, y, z);
        go.layer = LayerMask.NameToLayer("Interactable");
        go.AddComponent<BoxCollider>();
        return go.AddComponent<Interactable>();
    }

    static void Button(string name, GameObject screen, float x, UnityAction onClick)
    {
        // Buttons sit 1.2 below their screen's origin, one at x = -1.5 and one at x = 1.5 in the
        // calls below; the action is added as a persistent listener of the target's click event.
        Target(name, screen, x, -1.2f, 0).m_OnClick.AddPersistentListener(onClick);
    }

    static Sprite Art(string name)
    {
        // A sprite carries only a name, which Show prints for an Image.
        return new Sprite { name = name };
    }

    /// <summary>Builds the scene under an inactive root, then activates it, as at a scene load.</summary>
    public static Scene Build()
    {
        Scene s = new Scene();
        GameObject root = new GameObject("Scene");
        // Components added below an inactive root get neither Awake nor OnEnable from
        // AddComponent, so every field set below is in place before any script runs; the
        // SetActive(true) at the end runs them.
        root.SetActive(false);

        // At activation, Awake and OnEnable run in creation order, parent before children, so
        // ConfigData, MenuFlowManager, SaveData and AudioMgr come before the player and the
        // screens.
        ConfigData config = Add<ConfigData>("ConfigData", root, 0, 0, 0);
        MenuFlowManager flow = Add<MenuFlowManager>("MenuFlowManager", root, 0, 0, 0);
        Add<SaveData>("SaveData", root, 0, 0, 0);
        AudioMgr audio = Add<AudioMgr>("AudioMgr", root, 0, 0, 0);
        audio.m_click = Add<AudioSource>("click", audio.gameObject, 0, 0, 0);
        audio.m_Done = Add<AudioSource>("done", audio.gameObject, 0, 0, 0);
        audio.m_Fail = Add<AudioSource>("fail", audio.gameObject, 0, 0, 0);
        audio.m_belt = Add<AudioSource>("belt", audio.gameObject, 0, 0, 0);
        audio.m_hit = Add<AudioSource>("hit", audio.gameObject, 0, 0, 0);
        Add<GoogleAnalyticsV3>("Analytics", root, 0, 0, 0).gameObject.AddComponent<Analytics>();

        // The player, with the head, the pointer, the HUD and the cart.
        s.m_player = Make("Player", root, 0, 2, 0);
        // The player stands at y = 2; the head, pointer and cart below are placed relative to it.
        walk player = s.m_player.AddComponent<walk>();
        s.m_head = Make("Head", s.m_player, 0, 0, 0);
        s.m_head.AddComponent<FreeCamera>();
        VRCamera vr = s.m_head.AddComponent<VRCamera>();
        vr.m_pointerAnchor = Make("PointerAnchor", s.m_head, 0, 0, 1);
        vr.m_cameraLeft = Add<Camera>("CameraLeft", s.m_head, -0.03f, 0, 0);
        vr.m_cameraRight = Add<Camera>("CameraRight", s.m_head, 0.03f, 0, 0);
        player.m_pointer = Add<Pointer>("Pointer", s.m_player, 0, 0, 0);
        player.m_pointer.m_point = Make("Dot", player.m_pointer.gameObject, 0, 0, 0);
        player.m_pointer.m_Bg = Make("Ring", player.m_pointer.gameObject, 0, 0, 0);
        vr.m_pointer = player.m_pointer.gameObject;
        HUDFPS hud = Add<HUDFPS>("HUD", s.m_head, 0, -0.5f, 2);
        hud.text = hud.gameObject.AddComponent<TextMesh>();
        config.m_cart = Add<Cart>("Cart", s.m_player, 0, -1.2f, 0.8f);
        for (int i = 0; i < 4; i++)
        {
            // Slots 0 to 3 sit at x = -0.3, -0.1, 0.1 and 0.3.
            config.m_cart.m_cartItems[i] = Make("CartSlot" + i, config.m_cart.gameObject, -0.3f + 0.2f * i, 0, 0);
        }

        // The shop: ten closets along the walls at x = 4 and x = -4, three shelves high.
        ShelveProps shelves = Add<ShelveProps>("Shelves", root, 0, 0, 0);
        shelves.m_shelvesPos = new[] { new Vector3(0, 0.6f, 0), new Vector3(0, 1.2f, 0), new Vector3(0, 1.8f, 0) };
        for (int i = 0; i < 10; i++)
        {
            // Even closets stand at x = 4 and odd ones at x = -4, and each pair takes a z from the
            // table by i / 2: closets 0 and 1 at z = 0, 2 and 3 at 3, 4 and 5 at -3, 6 and 7 at 6,
            // 8 and 9 at -6.
            s.m_closets[i] = Make("Closet" + i, shelves.gameObject, i % 2 == 0 ? 4 : -4, 0, new[] { 0, 3, -3, 6, -6 }[i / 2]);
        }
        // ShelvePropsParent and m_closets are one array, so replacing an element in either shows
        // in both.
        shelves.ShelvePropsParent = s.m_closets;
        config.m_cart.m_shelveParent = shelves;
        RoofSign sign = Add<RoofSign>("RoofSign", root, 0, 4, 3);
        sign.FRECUENCY = 4;
        sign.MIN_POSX = -0.3f;
        sign.MAX_POSX = 0.3f;

        // The level menu: the belt with its bags, and an arrow on each side.
        Sprite[] art = new[] { "button_regular", "button_active", "button_locked", "star_active", "star_inactive", "star_current" }.Select(Art).ToArray();
        config.m_scrLevelMenu = Make("LevelMenu", root, 0, 2, 5);
        config.m_scrLevelMenu.AddComponent<MenuScr>();
        Belt belt = Add<Belt>("Belt", config.m_scrLevelMenu, 0, 0, 0);
        belt.m_beltPieces = Enumerable.Range(0, 4).Select(i => Make("BeltPiece" + i, belt.gameObject, 0, -0.6f, 0)).ToArray();
        belt.m_bags = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            Bag bag = Add<Bag>("Bag" + i, Make("BagSlot" + i, belt.gameObject, 0, 0, 0), 0, 0, 0);
            bag.m_text1 = Add<Text>("Text1", bag.gameObject, 0, 0.2f, -0.5f);
            bag.m_text2 = Add<Text>("Text2", bag.gameObject, 0, 0.2f, 0.5f);
            bag.m_button = Add<Image>("Button", bag.gameObject, 0, -0.3f, -0.5f);
            bag.m_star1 = Add<Image>("Star1", bag.gameObject, -0.3f, 0.5f, -0.5f);
            bag.m_star2 = Add<Image>("Star2", bag.gameObject, 0, 0.5f, -0.5f);
            bag.m_star3 = Add<Image>("Star3", bag.gameObject, 0.3f, 0.5f, -0.5f);
            bag.m_buttonRegular = art[0];
            bag.m_buttonActive = art[1];
            bag.m_buttonLocked = art[2];
            bag.m_starActive = art[3];
            bag.m_starInactive = art[4];
            bag.m_starCurrent = art[5];
            // The bag's gaze target is its BagMesh child, and clicking it calls that bag's
            // ClickedPlay.
            Interactable mesh = Target("BagMesh" + i, bag.gameObject, 0, 0, 0);
            mesh.m_OnClick.AddPersistentListener(bag.ClickedPlay);
            bag.m_bagMesh = mesh.gameObject;
            bag.m_scaleAnimation = bag.gameObject.AddComponent<ScaleAnimation>();
            belt.m_bags[i] = bag.gameObject;
            s.m_bags[i] = bag;
        }
        foreach (bool right in new[] { false, true })
        {
            // The left arrow is at x = -5 and the right at x = 5, both 1.2 below the menu's
            // origin.
            Interactable target = Target(right ? "ArrowRight" : "ArrowLeft", config.m_scrLevelMenu, right ? 5 : -5, -1.2f, 0);
            BeltArrow arrow = target.gameObject.AddComponent<BeltArrow>();
            arrow.m_belt = belt;
            arrow.m_bRight = right;
            arrow.m_textureActive = new Texture { name = "arrow_active" };
            arrow.m_textureInactive = new Texture { name = "arrow_inactive" };
            arrow.m_textureOn = new Texture { name = "arrow_on" };
            // The chained assignment gives arrow.m_material the same value that is assigned to the
            // renderer's material.
            arrow.m_material = target.gameObject.AddComponent<MeshRenderer>().material = new Material { name = "arrow" };
            target.m_OnEnter.AddPersistentListener(arrow.Enter);
            target.m_OnExit.AddPersistentListener(arrow.Exit);
        }

        // The in-game object and the screens, hidden at the start.
        config.m_ingame = Make("InGame", root, 0, 0, 0);
        config.m_ingame.AddComponent<PlayScr>();
        // The finish, replay and pre-play screens share the menu's place, 2 up and 5 ahead of the
        // origin.
        FinishScr finish = Add<FinishScr>("Finish", root, 0, 2, 5);
        finish.m_player = s.m_player;
        finish.m_shelveProps = shelves;
        finish.m_starActive = art[3];
        finish.m_starInactive = art[4];
        finish.m_bag = Make("FinishBag", finish.gameObject, 0, 3, 0);
        BagFall fall = finish.m_bag.AddComponent<BagFall>();
        fall.m_initY = 3;
        fall.m_acc = -9.8f;
        finish.m_star1 = Add<Image>("Star1", finish.m_bag, -0.3f, 0.5f, -0.5f);
        finish.m_star2 = Add<Image>("Star2", finish.m_bag, 0, 0.5f, -0.5f);
        finish.m_star3 = Add<Image>("Star3", finish.m_bag, 0.3f, 0.5f, -0.5f);
        finish.m_text1 = Add<Text>("Text1", finish.m_bag, 0, 0.2f, -0.5f);
        finish.m_text2 = Add<Text>("Text2", finish.m_bag, 0, 0.2f, 0.5f);
        finish.m_bag.SetActive(false);
        Button("ButtonMenu", finish.gameObject, -1.5f, flow.MenuFromGame);
        Button("ButtonAgain", finish.gameObject, 1.5f, flow.PlayAgainFromFinish);
        config.m_scrFinish = finish.gameObject;
        config.m_scrReplay = Make("Replay", root, 0, 2, 5);
        Button("ButtonMenu", config.m_scrReplay, -1.5f, flow.MenuFromGame);
        Button("ButtonPlay", config.m_scrReplay, 1.5f, flow.PlayFromRrePlay);
        config.m_scrPlay = Make("PrePlay", root, 0, 2, 5);
        Button("ButtonMenu", config.m_scrPlay, -1.5f, flow.MenuFromPreplay);
        Button("ButtonPlay", config.m_scrPlay, 1.5f, flow.PlayFromPrePlay);
        // These are hidden before the root is activated, so their OnEnable, such as PlayScr
        // setting up a level, does not run at load but only when the game shows them.
        foreach (GameObject hidden in new[] { config.m_ingame, config.m_scrFinish, config.m_scrReplay, config.m_scrPlay })
        {
            hidden.SetActive(false);
        }

        // Runs Awake and OnEnable on every component under the root that is active in the
        // hierarchy.
        root.SetActive(true);
        return s;
    }

    static float Degrees(float y, float x)
    {
        // Atan2 in degrees with the y argument first, giving -180 to 180; Degrees(1, 0) is 90 and
        // Degrees(0, -1) is 180.
        return (float)(Math.Atan2(y, x) * 180 / Math.PI);
    }

    /// <summary>
    /// Runs frames for that long; with a target, the mouse turns the head toward it every frame,
    /// through FreeCamera.
    /// </summary>
    public void Look(Func<Vector3> target, float seconds)
    {
        // The count is seconds / FRAME rounded to nearest, so 0.5 s gives 30 frames, and half a
        // frame or less gives none.
        for (int i = 0; i < Math.Round(seconds / FRAME); i++)
        {
            if (target != null)
            {
                Transform head = m_head.transform;
                // The head's localRotation is relative to the player, so the world offset to the
                // target is turned back by the parent's rotation to put both directions in the
                // same frame.
                Vector3 to = Quaternion.Inverse(head.parent.rotation) * (target() - head.position);
                Vector3 now = head.localRotation * Vector3.forward;
                // Headings are measured from +z toward +x, so a target straight to the right gives
                // Degrees(1, 0) = 90.
                float yaw = Degrees(to.x, to.z) - Degrees(now.x, now.z);
                // Each elevation lies in -90 to 90, so the pitch difference needs no wrapping.
                float pitch = Degrees(to.y, new Vector3(to.x, 0, to.z).magnitude) - Degrees(now.y, new Vector3(now.x, 0, now.z).magnitude);
                // Degrees per unit of mouse axis over one frame; with a sensitivity of 90 that is
                // 1.5, so a yaw of 30 gives an axis value of 20.
                float perUnit = m_head.GetComponent<FreeCamera>().cameraSensitivity * FRAME;
                // Wraps the yaw into -180 to 180 so the head turns the short way: a difference of
                // 270 gives (810 % 360) - 180 = -90. Yaw lies in -360 to 360, so the sum is never
                // negative.
                Input.SetAxis("Mouse X", ((yaw + 540) % 360 - 180) / perUnit);
                Input.SetAxis("Mouse Y", pitch / perUnit);
            }
            // With no target, no axis is set, and the axes are cleared after each frame, so the
            // head stays still.
            Host.RunFrame(FRAME);
        }
    }

    public static string ScreenShown()
    {
        ConfigData c = ConfigData.Get();
        // The first screen in this order with its own active flag set wins; an inactive parent is
        // not checked.
        return c.m_scrLevelMenu.activeSelf ? "menu" : c.m_ingame.activeSelf ? "in game" : c.m_scrFinish.activeSelf ? "finish"
            : c.m_scrReplay.activeSelf ? "replay" : c.m_scrPlay.activeSelf ? "pre-play" : "none";
    }

    public string Status()
    {
        return string.Format(System.Globalization.CultureInfo.InvariantCulture, "time {0:F2} screen {1} player {2}", Time.time, ScreenShown(), m_player.transform.position);
    }

    /// <summary>A line for the object and each under it: name, active, position, layer, and what it shows.</summary>
    public static void Show(Transform t, string indent)
    {
        GameObject go = t.gameObject;
        Text text = go.GetComponent<Text>();
        TextMesh mesh = go.GetComponent<TextMesh>();
        Image image = go.GetComponent<Image>();
        MeshRenderer renderer = go.GetComponent<MeshRenderer>();
        // Uses the first of these that exists: the Text, the TextMesh, the Image's sprite name, or
        // the name of the material's _MainTex texture; with none of them, nothing is printed.
        string shows = text != null ? text.text : mesh != null ? mesh.text : image != null && image.sprite != null ? image.sprite.name
            : renderer != null && renderer.material.GetTexture("_MainTex") != null ? renderer.material.GetTexture("_MainTex").name : null;
        Console.WriteLine(indent + go.name + (go.activeSelf ? " active " : " inactive ") + t.position + " layer " + go.layer + (shows == null ? "" : " shows " + shows));
        for (int i = 0; i < t.childCount; i++)
        {
            // Each level of depth indents two more spaces.
            Show(t.GetChild(i), indent + "  ");
        }
    }
}
