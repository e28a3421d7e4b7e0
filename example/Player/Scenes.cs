// The host's part of the game: builds the scenes and prefabs Unity would load, with each
// component's inspector fields filled as a scene holds them, and starts the game.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds every scene in code when the engine asks for it. Children are created for scripts' empty
/// fields, so scripts find objects where a scene would hold them.
/// </summary>
public static class Scenes
{
    /// <summary>Array sizes the scripts index (sign days, maps, level rows, cups, parts, car pages...).</summary>
    private static readonly Dictionary<string, int> Sizes = new Dictionary<string, int>
    {
        { "btn_Sign", 7 }, { "img_SignsOk", 7 }, { "ItemType_obj", 5 }, { "Locks", 5 }, { "LvItems", 3 }, { "cups", 3 },
        { "upgradeBtns", 4 }, { "slider_Lv", 4 }, { "stars", 5 }, { "CarInfoBar", 4 }
    };

    /// <summary>Parts a scene holds hidden until the scripts show them.</summary>
    private static readonly HashSet<string> Hidden = new HashSet<string>
    {
        "tips", "redCarIcon", "goodComment", "UpgradePlane", "shopPlane", "switchPay", "coinAwardedBox", "facePlane",
        "resurgencePlane", "ResurgencePrice", "img_FuelLow", "newRecord", "btn_Exit", "cups", "txt_goidsNum", "txt_diansNum"
    };

    /// <summary>
    /// Kept from Start until scene 0 is built, because Build runs later, when the engine loads that
    /// scene.
    /// </summary>
    private static string timeUrl;

    /// <summary>Starts the game afresh: saves from prefsFile (null: none), Timer pointed at timeServiceUrl; the start scene loads on the next frame.</summary>
    public static void Start(string prefsFile, string timeServiceUrl)
    {
        // The engine, MVC registries, cached data and prefs are all reset, so a second Start
        // begins with nothing left from the first.
        Engine.Reset();
        MVC.Models.Clear();
        MVC.Views.Clear();
        MVC.CommandMap.Clear();
        DataTools.ReleaseData();
        PlayerPrefs.Open(prefsFile);
        timeUrl = timeServiceUrl;
        // Prefabs must be registered before any scene is built, because Fill looks them up by
        // field name.
        RegisterPrefabs();
        // From here on the engine calls Build with each scene index it loads, and LoadScene(0)
        // queues the start scene.
        Engine.SceneBuilder = Build;
        SceneManager.LoadScene(0);
    }

    /// <summary>Steps frames of 1/30 s for the given seconds.</summary>
    public static void Wait(float seconds)
    {
        // The frame count is seconds × 30, rounded, with a minimum of one. 0.1 s gives 3 frames
        // and 1 s gives 30, while 0.01 s or any non-positive value still gives 1.
        for (int i = 0; i < Math.Max(1, (int)Math.Round(seconds * 30)); i++)
            Engine.Step(1f / 30f);
    }

    /// <summary>An object by path from a scene root ("MenuTools/ShopUI"), hidden ones too.</summary>
    public static GameObject Find(string path)
    {
        // Only the first slash splits. "MenuTools/CarSelect/CarScroll" becomes the root name
        // "MenuTools" and "CarSelect/CarScroll" for Transform.Find.
        string[] parts = path.Split(new[] { '/' }, 2);
        GameObject root = Engine.Roots.FirstOrDefault(r => r.name == parts[0]);
        // Returns null when the root or the child path is missing. A bare name returns the root
        // itself.
        return parts.Length == 1 || root == null ? root : root.transform.Find(parts[1])?.gameObject;
    }

    /// <summary>
    /// index is the build index: 0 boot, 1 start screen, 2 menu, 3 level.
    /// </summary>
    private static void Build(int index)
    {
        List<GameObject> roots = new List<GameObject>();
        switch (index)
        {
            case 0:
                GameObject game = Root(roots, "Game", typeof(Game), typeof(Sound), typeof(StaticData), typeof(Timer), typeof(ObjectPool));
                // Timer gets the time service address here, before the roots are activated at the
                // end of Build.
                game.GetComponent<Timer>().timeUrl = timeUrl;
                Root(roots, "UILoading", typeof(UILoading));
                Root(roots, "SDKInteractive", typeof(SDKInteractive));
                break;
            case 1:
                Panels(Root(roots, "UIStart", typeof(UIStart)), ("Sign", typeof(UISign)), ("SettingsMenu", typeof(Pause)),
                    ("UIRedeemCode", typeof(UIRedeemCode)), ("UIAboutUs", typeof(UIAboutUs)));
                break;
            case 2:
                GameObject menu = Root(roots, "MenuTools", typeof(MenuTools));
                Panels(menu, ("Sign", typeof(UISign)), ("MapSelect", typeof(MapSelect)), ("LevelSelect", typeof(UILevelSelect)),
                    ("CarSelect", typeof(UICarSelect)), ("Upgrade", typeof(Upgrade)), ("ShopUI", typeof(UIShop)), ("UIAchievement", typeof(UIAchievement)));
                // The scroll sits on a grandchild, which the roots loop below never reaches, so it
                // is filled here.
                ButtonScrollRect scroll = (ButtonScrollRect)Fill(Child(menu.transform.Find("CarSelect").gameObject, "CarScroll", typeof(ScrollRect), typeof(ButtonScrollRect)).GetComponent<ButtonScrollRect>());
                scroll.scrollType = ScrollType.Car;
                // Eight pages, one per car prefab registered in RegisterPrefabs.
                scroll.pageCount = 8;
                // Prices sit inside their buttons, and hide with them.
                scroll.txt_buyCarPrice.transform.SetParent(scroll.bnt_buyCar.transform, false);
                Upgrade upgrade = menu.transform.Find("Upgrade").GetComponent<Upgrade>();
                // The upgrade panel gets the same treatment: the car price goes into the buy
                // button, and each of the four upgrade prices goes into its button. upgradeBtns
                // gets four entries from Sizes, matching the index used here.
                upgrade.txt_buyCarPrice.transform.SetParent(upgrade.btn_buyCar.transform, false);
                Text[] prices = { upgrade.priceFuelTXT, upgrade.priceTorqueTXT, upgrade.priceSpeedTXT, upgrade.priceSuspensionTXT };
                for (int i = 0; i < prices.Length; i++)
                    prices[i].transform.SetParent(upgrade.upgradeBtns[i].transform, false);
                break;
            case 3:
                // The canvas is filled now because its fields are used just below. The later Fill
                // in the roots loop leaves them alone, since Fill skips fields that are already
                // set.
                LevelCanvas canvas = (LevelCanvas)Fill(Root(roots, "Canvas", typeof(LevelCanvas), typeof(CarInput)).GetComponent<LevelCanvas>());
                Panels(canvas.gameObject, ("Pause_Menu", typeof(Pause)), ("Win_Menu", typeof(UIWin)), ("Lost_Menu", typeof(UILost)));
                // The camera scrolls the backgrounds the level paints: two pieces a layer, the second one to the right.
                SmoothFollow2D follow = Root(roots, "Camera", typeof(Camera), typeof(SmoothFollow2D)).GetComponent<SmoothFollow2D>();
                follow.Bg = canvas.bg1;
                follow.Bg2 = canvas.bg2;
                // bg1 and bg2 are not in Sizes, so each holds two pieces. Index 1 is the second
                // piece, placed SmoothFollow2D.RIGHT to the right.
                canvas.bg1[1].transform.localPosition = canvas.bg2[1].transform.localPosition = new Vector3(SmoothFollow2D.RIGHT, 0);
                canvas.img_FuelLow.gameObject.AddComponent<Shake>();
                canvas.guide.AddComponent<Fade>();
                break;
        }
        // Only components on roots are filled here, because panels and other children were filled
        // when they were made.
        foreach (GameObject root in roots)
        {
            // The Game root's components are never filled, so their fields keep whatever the code
            // sets.
            if (root.name != "Game")
                foreach (MonoBehaviour b in root.GetComponents<MonoBehaviour>())
                    Fill(b);
            // Roots are made inactive, so each is switched on only once all its components and
            // fields are in place.
            root.SetActive(true);
        }
        // Terrain prefabs read level data from Game.Instance.StaticData, so they are made only
        // after the Game root is active.
        if (index == 0)
            RegisterTerrains();
    }

    private static GameObject Root(List<GameObject> roots, string name, params Type[] components)
    {
        GameObject go = new GameObject(name);
        // Created inactive, so the root stays off until Build has set it up.
        go.SetActive(false);
        foreach (Type t in components)
            go.AddComponent(t);
        roots.Add(go);
        return go;
    }

    private static void Panels(GameObject parent, params (string name, Type view)[] panels)
    {
        foreach (var p in panels)
            Fill(Child(parent, p.name, p.view).GetComponent(p.view) as MonoBehaviour).gameObject.SetActive(false);
    }

    private static GameObject Child(GameObject parent, string name, params Type[] components)
    {
        GameObject go = new GameObject(name);
        // Passing false keeps the local transform, so a new child starts at its parent's origin.
        go.transform.SetParent(parent.transform, false);
        foreach (Type t in components)
            go.AddComponent(t);
        return go;
    }

    /// <summary>Each empty public field of a Unity type gets a child object (arrays at their sizes); prefab fields get the prefab.</summary>
    private static MonoBehaviour Fill(MonoBehaviour component)
    {
        foreach (FieldInfo f in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            Type type = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
            // Skips fields declared by UnityEngine.UI classes, fields whose type is not a Unity
            // object, fields already set and fields marked HideInInspector.
            if (f.DeclaringType.Namespace == "UnityEngine.UI" || !typeof(UnityEngine.Object).IsAssignableFrom(type)
                || f.GetValue(component) != null || f.IsDefined(typeof(HideInInspector)))
                continue;
            // A single GameObject field named like a registered prefab gets that prefab instead of
            // a new child; for example, a field named buyItem gets "Prefabs/buyItem". Array fields
            // never get prefabs.
            if (f.FieldType == typeof(GameObject) && Resources.Load("Prefabs/" + f.Name) is GameObject prefab)
            {
                f.SetValue(component, prefab);
                continue;
            }
            if (!f.FieldType.IsArray)
            {
                // A single field gets one child named after the field.
                f.SetValue(component, Part(component.gameObject, f.Name, type));
                continue;
            }
            // Arrays take their size from Sizes, or 2 if unlisted, and their children are
            // numbered, so stars becomes stars0 to stars4.
            Array parts = Array.CreateInstance(type, Sizes.TryGetValue(f.Name, out int n) ? n : 2);
            for (int i = 0; i < parts.Length; i++)
                parts.SetValue(Part(component.gameObject, f.Name + i, type), i);
            f.SetValue(component, parts);
        }
        return component;
    }

    private static object Part(GameObject parent, string name, Type type)
    {
        // GameObject and Transform fields get a generic child carrying Image, Button and
        // SpriteRenderer, so any of those three can be fetched from it.
        bool plain = type == typeof(GameObject) || type == typeof(Transform);
        GameObject go = plain ? Child(parent, name, typeof(Image), typeof(Button), typeof(SpriteRenderer)) : Child(parent, name, type);
        // Trailing digits are dropped before the check, so each numbered element such as cups0 is
        // hidden just like cups.
        if (Hidden.Contains(name.TrimEnd("0123456789".ToCharArray())))
            go.SetActive(false);
        if (plain)
            return type == typeof(GameObject) ? go : (object)go.transform;
        Component c = go.GetComponent(type);
        // Only the game's own scripts, from the assembly holding Game, are filled in turn. Unity
        // components such as Text are left as added.
        if (c is MonoBehaviour b && b.GetType().Assembly == typeof(Game).Assembly)
            Fill(b);
        return c;
    }

    private static GameObject Prefab(string path, params Type[] components)
    {
        GameObject go = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
        // The prefab is registered under its full path before its components are added, so
        // Resources.Load of that path returns this object. Its name is the last path segment.
        Resources.Add(path, go);
        foreach (Type t in components)
            go.AddComponent(t);
        foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>())
            Fill(b);
        return go;
    }

    private static void RegisterPrefabs()
    {
        Prefab("Prefabs/Animation/GetResAnim", typeof(GetResAnim));
        Prefab("Prefabs/Animation/GetAnimation", typeof(GetAnimation));
        Prefab("Prefabs/Animation/MapLockAnimation");
        Prefab("Prefabs/Animation/parUI_ribbon");
        Prefab("Prefabs/OBJ/AchievePre", typeof(AchievePreUI));
        Prefab("Prefabs/LevelPre", typeof(Button), typeof(LevelPreUI));
        Prefab("Prefabs/buyItem", typeof(BuyItem));
        // Builds Car0 to Car7. The body child carries the controller and is tagged Player.
        for (int i = 0; i < 8; i++)
        {
            GameObject car = Prefab("Prefabs/Car/Car" + i);
            GameObject body = Child(car, "Body", typeof(Rigidbody2D), typeof(Collider2D), typeof(NewCarController), typeof(DeadTrigger));
            body.tag = "Player";
            foreach (string wheel in new[] { "Drive_Wheel", "Wheel_1" })
                body.AddComponent<WheelJoint2D>().connectedBody = Child(car, wheel, typeof(Rigidbody2D), typeof(Collider2D)).GetComponent<Rigidbody2D>();
            Child(body, "Head", typeof(Collider2D), typeof(HeadCollider));
        }
    }

    /// <summary>Level i: ground, a Roadblock, a SpeedUpTrigger, and the WinTrigger at the level's length.</summary>
    private static void RegisterTerrains()
    {
        foreach (LevelInfo level in Game.Instance.StaticData.LevelInfo.Values)
        {
            // Level ids start at 1, so level 1 becomes TerrainLevel0.
            GameObject terrain = Prefab("Prefabs/TerrainLevel/TerrainLevel" + (level.id - 1));
            // This GroundCollision is the one NewCarController finds with FindObjectOfType.
            Child(terrain, "Ground", typeof(Collider2D), typeof(GroundCollision)).tag = "Ground";
            // For a level length of 300, the Roadblock sits at 100, the SpeedUpTrigger at 150 and
            // the WinTrigger at 300.
            Child(terrain, "Roadblock", typeof(Collider2D), typeof(Roadblock)).transform.localPosition = new Vector3(level.levelLength / 3f, 0);
            Child(terrain, "SpeedUpTrigger", typeof(Collider2D), typeof(SpeedUpTrigger)).transform.localPosition = new Vector3(level.levelLength / 2f, 0);
            GameObject win = Child(terrain, "WinTrigger", typeof(Collider2D));
            win.tag = "WinTrigger";
            win.transform.localPosition = new Vector3(level.levelLength, 0);
        }
    }
}
