/*
 * Builds each scene's objects in code in place of Unity's scene files, and records the pages and
 * clickable buttons that GameHost reads for its screen and its click checks. Each Build method
 * starts from Root, which clears those lists and returns an inactive root. It then adds the game
 * scripts and fills their inspector fields by reflection through Pages, Fill and Buttons.
 * GameHost.Boot calls BuildKeptObjects itself and registers the other three with SceneManager
 * under their scene names.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the three scenes from the game's own classes, with their fields filled as the scripts
/// expect them from Unity's scene files. Each scene is built inactive and then activated, so
/// Awake runs on filled objects, as when Unity loads a scene.
/// </summary>
public static class Scenes
{
    /// <summary>The current scene's pages, for the screen.</summary>
    public static readonly List<GameObject> pages = new List<GameObject>();

    /// <summary>The current scene's button objects, named after the click that they send.</summary>
    public static readonly List<GameObject> buttons = new List<GameObject>();

    /// <summary>
    /// Even a child made active here stays inactive in hierarchy while its root is inactive, so its
    /// scripts do not wake early.
    /// </summary>
    static GameObject Obj(string name, Transform parent, bool active = true)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent);
        go.SetActive(active);
        return go;
    }

    /// <summary>A new scene's inactive root; the last scene's pages and buttons are forgotten.</summary>
    static GameObject Root(string name)
    {
        // The lists are cleared first because GameHost checks clicks and lists pages only against
        // the scene built last.
        pages.Clear();
        buttons.Clear();
        // The root is inactive, so no Awake or OnEnable runs beneath it until its Build method
        // activates it at the end.
        return Obj(name, null, false);
    }

    static T Add<T>(string name, Transform parent) where T : Component, new()
    {
        return Obj(name, parent).AddComponent<T>();
    }

    /// <summary>
    /// Screen lists a Text only while its text is non-empty, so a label left at the default empty
    /// string stays off the screen until a script writes to it.
    /// </summary>
    static Text Label(string name, Transform parent, string text = "")
    {
        Text label = Add<Text>(name, parent);
        label.text = text;
        return label;
    }

    /// <summary>An inactive page with its pop-up animation: a background and two scaling buttons.</summary>
    static GameObject Page(string name, Transform parent)
    {
        // A page starts inactive, so it shows only once a script opens it; Screen lists it only
        // while it is active in hierarchy.
        GameObject page = Obj(name, parent, false);
        PopUpAnimationHandler anim = page.AddComponent<PopUpAnimationHandler>();
        anim.canvas_BG = page.AddComponent<CanvasGroup>();
        anim.obj_ScalingButtons = new[] { Obj("btn_1", page.transform), Obj("btn_2", page.transform) };
        pages.Add(page);
        return page;
    }

    /// <summary>Each named field of the script gets a page of that name.</summary>
    static void Pages(object script, Transform parent, params string[] fields)
    {
        // GetField finds public fields only; a name with no such field gives null, and SetValue
        // then throws.
        foreach (string field in fields)
            script.GetType().GetField(field).SetValue(script, Page(field, parent));
    }

    /// <summary>Names the script's button objects after their clicks, in field / click pairs.</summary>
    static void Buttons(object script, params string[] pairs)
    {
        for (int i = 0; i < pairs.Length; i += 2)
        {
            // The cast throws unless the field holds a GameObject, and the value is null unless a
            // Fill or an assignment ran first, so Buttons must come after the Fills.
            GameObject button = (GameObject)script.GetType().GetField(pairs[i]).GetValue(script);
            // In the menu, btn_UnlockAll is renamed All, so "click All" gets through only while
            // its parent, obj_Store, is active.
            button.name = pairs[i + 1];
            buttons.Add(button);
        }
    }

    /// <summary>
    /// Fills a script's empty inspector fields (or only those named) with new objects named after
    /// the field; clip and sprite lists get one entry per language.
    /// </summary>
    static void Fill(object script, Transform parent, params string[] only)
    {
        // As in Unity's inspector, a private field counts only if it has SerializeField.
        foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
        {
            Type type = f.FieldType;
            // A field that already holds a live object is kept, so an earlier Fill with names
            // decides the parent, and a later Fill with no names only fills what is left.
            if ((!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) || (f.GetValue(script) is UnityEngine.Object o && o)
                || (only.Length > 0 && Array.IndexOf(only, f.Name) < 0))
                continue;
            // Each new object is named after its field; any field type not listed below, including
            // other arrays, is left as it is.
            if (type == typeof(GameObject)) f.SetValue(script, Obj(f.Name, parent));
            else if (type == typeof(Transform)) f.SetValue(script, Obj(f.Name, parent).transform);
            else if (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract) f.SetValue(script, Obj(f.Name, parent).AddComponent(type));
            else if (type == typeof(AudioClip)) f.SetValue(script, new AudioClip(f.Name));
            else if (type == typeof(AudioClip[])) f.SetValue(script, new[] { new AudioClip(f.Name + "_0"), new AudioClip(f.Name + "_1") });
            else if (type == typeof(Sprite[])) f.SetValue(script, new[] { new Sprite(f.Name + "_0"), new Sprite(f.Name + "_1") });
        }
    }

    /// <summary>Sounds, the external interface and the SDK, kept across scenes.</summary>
    public static void BuildKeptObjects()
    {
        // The object is filled while still inactive, so SoundsHandler wakes with its fields
        // already set.
        GameObject sounds = Obj("SoundsHandler", null, false);
        Fill(sounds.AddComponent<SoundsHandler>(), sounds.transform);
        sounds.SetActive(true);

        GameObject services = Obj("Services", null, false);
        services.AddComponent<AndroidExternalInterfaceHandler>();
        services.AddComponent<MyAdsManager>();
        services.AddComponent<AdsManager>();
        services.AddComponent<BigCodeLibHandler>();
        services.AddComponent<SocialButtonEvents>();
        services.AddComponent<PlayGameServicesHandler>();
        UnityEngine.Object.DontDestroyOnLoad(services);
        services.SetActive(true);
    }

    public static void BuildMenu()
    {
        GameObject root = Root("MenuScene");
        MenuHandler menu = Add<MenuHandler>("MenuHandler", root.transform);
        Transform t = menu.transform;
        // These are the eleven menu pages, all under the handler and all closed at first.
        Pages(menu, t, "obj_Menu", "obj_Settings", "obj_Store", "obj_Shop", "obj_DailyBonus", "obj_LevelSelect", "obj_FreeCash", "obj_Discount", "obj_Rate1", "obj_Rate2", "obj_Modes");
        Fill(menu.obj_Shop.AddComponent<ShopHandler>(), menu.obj_Shop.transform);
        // DailyBonusScript marks today's bonus as taken in OnEnable, so the date is written only
        // when this page opens.
        menu.obj_DailyBonus.AddComponent<DailyBonusScript>();
        // The pulse animation sits on the PlusButton parent, and obj_PlusButton is its child.
        menu.obj_PlusButton = Obj("obj_PlusButton", Add<ButtonClickAnimation>("PlusButton", t).transform);
        // These named fields go under the pages whose visibility they share; Fill(menu, t) below
        // then puts every other empty field under the handler.
        Fill(menu, menu.obj_Menu.transform, "btn_Rate", "spr_SignIn", "spr_SignOut");
        Fill(menu, menu.obj_Store.transform, "btn_UnlockVehicles_Store", "btn_UnlockVehicles", "btn_UnlockAll", "btn_NoAds");
        Fill(menu, menu.obj_Discount.transform, "txt_DiscountDes", "txt_DiscountOldCost", "txt_DiscountNewCost");
        // Both labels carry text, so Screen shows whichever of them is active.
        menu.txt_SoundOn = Label("txt_SoundOn", menu.obj_Settings.transform, "Sound: On").gameObject;
        menu.txt_SoundOff = Label("txt_SoundOff", menu.obj_Settings.transform, "Sound: Off").gameObject;
        Fill(menu, t);
        Buttons(menu, "btn_Rate", "Rate", "btn_UnlockVehicles_Store", "Vehicles", "btn_UnlockAll", "All", "btn_NoAds", "NoAds");
        // _img exists only after Fill(menu, t), so this line must follow it.
        menu._img.name = "Fade";
        Add<UpdateCoinCount>("CoinCount", t)._CoinText = Label("txt_Coins", t);
        Add<QualitySettingsInGame>("Quality", root.transform);

        // With LanguageHandler.currentLanguageIndex 1, Observer.ShowCurrentLanguage gives this
        // label Jouer; an index past the array's end gives an empty string.
        Label("txt_PlayLabel", menu.obj_Menu.transform).gameObject.AddComponent<UITextObserver>().sourceTexts = new[] { "Play", "Jouer" };
        TextObserver title = Add<TextObserver>("Title", t);
        // Screen lists TextMesh texts even when they are empty.
        title.textHolder = title.gameObject.AddComponent<TextMesh>();
        title.sourceTexts = new[] { "Race", "Course" };
        ImageObserver flag = Add<ImageObserver>("Flag", t);
        SpriteeObserver logo = Add<SpriteeObserver>("Logo", t);
        Fill(flag, flag.transform);
        Fill(logo, logo.transform);
        root.SetActive(true);
    }

    public static void BuildLoading()
    {
        GameObject root = Root("LoadingScene");
        LoadingPage page = Add<LoadingPage>("LoadingPage", root.transform);
        Fill(page, page.transform);
        // The loading page is added by hand because it is not made through Page; without this,
        // Screen would not list it.
        pages.Add(page.gameObject);
        root.SetActive(true);
    }

    public static void BuildGamePlay()
    {
        GameObject root = Root("GamePlay");
        UIHandler ui = Add<UIHandler>("UIHandler", root.transform);
        Transform t = ui.transform;
        Pages(ui, t, "obj_InGame", "obj_LevelComplete", "obj_LevelFail", "obj_VehicleSelection", "obj_Shop", "obj_FreeCash", "obj_Pause", "obj_CC", "obj_Rate", "obj_Share");
        Fill(ui.obj_Shop.AddComponent<ShopHandler>(), ui.obj_Shop.transform);
        GameObject cam = Obj("GameCamera", root.transform);
        ui.GameCamera = cam.AddComponent<Camera>();
        ui._camScript = cam.AddComponent<CameraSmoothFollow>();
        ui.obj_PlusButton = Obj("obj_PlusButton", Add<ButtonClickAnimation>("PlusButton", t).transform);
        // These pages are nested, so their contents are active in hierarchy only while
        // obj_VehicleSelection is open too.
        Pages(ui, ui.obj_VehicleSelection.transform, "obj_Locked", "obj_UnLocked");
        Fill(ui, ui.obj_Locked.transform, "obj_BuyBtn", "obj_ShareUnlockBtn", "obj_VideoUnlockBtn", "txt_BuyVal", "txt_VideoVal");
        Fill(ui, ui.obj_VehicleSelection.transform, "btn_UnlockVehicles_VS");
        Fill(ui, ui.obj_FreeCash.transform, "btn_FC_FB", "btn_FC_INSTA", "btn_FC_TWEET", "btn_FC_YOUTUBE");
        Fill(ui, ui.obj_LevelComplete.transform, "txt_TimeLC", "txt_LevelsRewardsLC", "_2XButton", "btn_UnlockVehicles_LC");
        Fill(ui, ui.obj_LevelFail.transform, "txt_TimeLF", "txt_LevelsRewardsLF");
        Fill(ui, ui.obj_Rate.transform, "txt_Rate");
        Fill(ui, ui.obj_Share.transform, "txt_Share");
        Fill(ui, t);
        // obj_CoinShop and obj_Free500 come from Fill(ui, t) under the handler. Two objects share
        // the click UnlockVehicles, so that click gets through while either of them is active.
        Buttons(ui, "obj_BuyBtn", "Buy", "obj_VideoUnlockBtn", "VideoUnlock", "obj_ShareUnlockBtn", "ShareUnlock", "_2XButton", "2X",
            "btn_UnlockVehicles_VS", "UnlockVehicles", "btn_UnlockVehicles_LC", "UnlockVehicles", "btn_FC_FB", "FreeCashLike",
            "btn_FC_INSTA", "FreeCashInsta", "btn_FC_TWEET", "FreeCashTweet", "btn_FC_YOUTUBE", "FreeCashYoutube",
            "obj_CoinShop", "CoinShop", "obj_Free500", "Free500");
        // Play is not a field; this object only lets a Play click be checked against obj_UnLocked
        // being open.
        buttons.Add(Obj("Play", ui.obj_UnLocked.transform));
        ui._img.name = "Fade";
        // Naming it Player lets enter and exit commands find it with GameObject.Find, which sees
        // it only once something activates it.
        ui._Player.name = "Player";
        ui._Player.SetActive(false);
        ui._Player.AddComponent<Animator>();
        VehicleTransform progress = Add<VehicleTransform>("VehicleTransform", ui.obj_InGame.transform);
        progress.txt_Transformation = progress.gameObject.AddComponent<Text>();

        LevelManager levels = Add<LevelManager>("LevelManager", root.transform);
        levels._levels = new GameObject[3];
        levels.TriggerPoint = new TransformTriggerScript[3];
        // With a count of 1, VehicleTransform shows the triggered count followed by "/1".
        levels.VehicleTransCount = 1;
        for (int i = 1; i <= 3; i++)
        {
            // Levels start inactive, and only an activated level wakes, so LevelData.Instance
            // holds that level.
            GameObject level = Obj("Level" + i, root.transform, false);
            LevelData data = level.AddComponent<LevelData>();
            data.mVehicleStartState = eVEHICLE_STATE.Cars;
            // Level 1 gets speeds of 50 to 80, level 2 gets 60 to 90 and level 3 gets 70 to 100.
            data.AICarMinSpeed = 40 + 10 * i;
            data.AICarMaxSpeed = 70 + 10 * i;
            TransformTriggerScript trigger = Add<TransformTriggerScript>("TransformTrigger" + i, level.transform);
            trigger.gameObject.AddComponent<Collider>();
            // From the Cars start, the trigger in level 2 turns the vehicle into a Bike, and the
            // triggers in levels 1 and 3 turn it into a Truck.
            trigger.mState = i == 2 ? eVEHICLE_STATE.Bike : eVEHICLE_STATE.Truck;
            levels.TriggerPoint[i - 1] = trigger;
            CameraPointScript point = Add<CameraPointScript>("CameraPoint" + i, level.transform);
            point.gameObject.AddComponent<Collider>();
            point._distance = 8f;
            point._height = 3.5f;
            SideCameraAction side = Add<SideCameraAction>("CameraTrigger" + i, level.transform);
            side.gameObject.AddComponent<Collider>();
            side.Cam = Add<Camera>("SideCamera" + i, side.transform);
            side.Cam.enabled = false;
            // EndPoint and LevelFail repeat in every level; GameObject.Find skips inactive
            // objects, so each name reaches the active level's collider.
            Add<Collider>("EndPoint", level.transform);
            Add<Collider>("LevelFail", level.transform);
            levels._levels[i - 1] = level;
        }

        // Id 0 is the Opponent, and ids 1 to 4 are Vehicle1 to Vehicle4.
        for (int id = 0; id <= 4; id++)
            AddVehicle(id == 0 ? "Opponent" : "Vehicle" + id, id, root.transform);
        Add<Collider>("MyChar", root.transform);
        root.SetActive(true);
    }

    /// <summary>A vehicle with its three chassis, controller, particle, camera values and a wheel;
    /// vehicle 1 is a car with a door.</summary>
    static void AddVehicle(string name, int id, Transform parent)
    {
        VehiclesController vehicle = Add<VehiclesController>(name, parent);
        GameObject v = vehicle.gameObject;
        // Vehicles are spaced 5 apart: the Opponent sits at x 0 and Vehicle4 at x 20.
        v.transform.position = new Vector3(id * 5f, 0, 0);
        vehicle.iVehicleID = id;
        vehicle.isPlayer = id > 0;
        foreach (string chassis in new[] { "Chassis_CarJoint", "Chassis_TruckJoint", "Chassis_BikeJoint" })
            Obj(chassis, v.transform, false);
        v.AddComponent<RCC_CarControllerV3>().enabled = false;
        v.AddComponent<Rigidbody>();
        vehicle.mParticle = Add<ParticleSystem>("Particle", v.transform);
        vehicle._cameraVal = new[] { new CameraValues { _fDistance = 4f, _fHeight = 1.5f }, new CameraValues { _fDistance = 6f, _fHeight = 2.5f } };
        GameObject wheel = Obj("WheelCollider", v.transform);
        wheel.AddComponent<WheelCollider>();
        // The RCC_WheelCollider shares its object with the WheelCollider, and the
        // WheelRotationHandler on the mesh object points at it.
        Add<WheelRotationHandler>("WheelMesh", v.transform)._wheelCollider = wheel.AddComponent<RCC_WheelCollider>();
        if (id == 1)
        {
            vehicle._carOpenPos = Obj("CarOpenPos", v.transform).transform;
            // This is set after the vehicle is placed, so with id 1 at x 5 the point lands at x
            // 3.5.
            vehicle._carOpenPos.position = v.transform.position + new Vector3(-1.5f, 0, 0);
            vehicle._carDOOR = Obj("Door", v.transform, false);
        }
    }
}
