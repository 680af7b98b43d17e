// The host's part, as Unity's player does it with a built game: the Main and Play scenes and the
// prefabs, laid out as a designer leaves them. Art and sound are blank placeholders; text a
// designer would have typed (the story lines) is a placeholder line.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

/// <summary>
/// Stands in for the scene and prefab files: Start resets the engine, registers BuildMain,
/// BuildPlay and RegisterPrefabs, then loads Main and runs one frame. Each scene builder makes its
/// objects and adds the game's scripts. It sets by hand every reference whose layout or component
/// matters, then calls Fill to give each remaining unset public reference a new object named after
/// its field. Hide and Under calls come after Fill, because they act on objects Fill made. Make
/// creates engine and UI components, bare GameObjects and other engine objects, but never the
/// game's own scripts.
/// </summary>
public static class Scenes
{
    /// <summary>Starts the game as the player does: scenes and prefabs registered, Main loaded, one frame run.</summary>
    public static void Start()
    {
        Engine.Reset();
        // Each scene is registered by name with the method that builds it, so the
        // LoadSceneNow("Main") call below must use one of these two names.
        Engine.RegisterScene("Main", BuildMain);
        Engine.RegisterScene("Play", BuildPlay);
        Engine.Build(RegisterPrefabs);
        // Loading comes only after both scenes and the prefabs are registered, so the Main builder
        // and the scripts it adds can reach either scene and any prefab by name.
        Engine.LoadSceneNow("Main");
        Engine.Frame();
    }

    // ---- helpers ----

    static readonly Regex HiddenByDesign = new Regex("panel|^Sub|PopUp|Holder|TapToContinue|Decription|FillSecond|^Day[0-9]", RegexOptions.IgnoreCase);

    static GameObject Obj(string name, Transform parent = null)
    {
        GameObject go = new GameObject(name);
        // Passing false keeps the object's local position, rotation and scale, so a child made
        // here starts at the origin of its parent rather than at the world origin.
        if (parent != null) go.transform.SetParent(parent, false);
        return go;
    }

    static T Add<T>(string name, Transform parent = null) where T : Component
    {
        // Each call makes a new GameObject, so two calls with the same name give two separate
        // objects.
        return Obj(name, parent).AddComponent<T>();
    }

    /// <summary>
    /// What a scene file does for a script: every unset public reference gets an object of its type
    /// named after the field (array items with their index), under parent. Panels start hidden.
    /// </summary>
    static void Fill(MonoBehaviour script, Transform parent, Dictionary<string, int> arrays = null)
    {
        // The walk runs from the script's own class up to, but not including, MonoBehaviour. With
        // DeclaredOnly, each public field is seen once, on the class that declares it.
        for (Type t = script.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
            {
                // A field set by hand before Fill is kept, which is why the builders wire their
                // own objects first. Value-type fields box to a non-null value, so they always
                // stop here.
                if (f.GetValue(script) != null) continue;
                if (f.FieldType.IsArray)
                {
                    // An array is filled only when its field name is a key in arrays; any other
                    // array stays null.
                    if (arrays == null || !arrays.TryGetValue(f.Name, out int length)) continue;
                    Array items = Array.CreateInstance(f.FieldType.GetElementType(), length);
                    // Items are named after the field with their index, for example Cars[0] to
                    // Cars[7] for { "Cars", 8 }, and each item is parented under the same parent.
                    // When Make returns null for an item's type, that item stays null.
                    for (int i = 0; i < length; i++) items.SetValue(Make(f.FieldType.GetElementType(), f.Name + "[" + i + "]", parent), i);
                    f.SetValue(script, items);
                }
                else
                {
                    object made = Make(f.FieldType, f.Name, parent);
                    // Make returns null for the game's own scripts, strings and other plain
                    // classes, so those fields stay unset.
                    if (made == null) continue;
                    f.SetValue(script, made);
                    // Only single GameObject fields are hidden here, never array items or
                    // components. The regex ignores case, so convoPanel and
                    // levelCompleteConvoPanel both match "panel" and start inactive. MainPanel and
                    // PlayPanel also match but stay active.
                    if (made is GameObject go && HiddenByDesign.IsMatch(f.Name) && f.Name != "MainPanel" && f.Name != "PlayPanel") go.SetActive(false);
                }
            }
    }

    static object Make(Type type, string name, Transform parent)
    {
        if (type == typeof(GameObject)) return Obj(name, parent);
        if (typeof(Component).IsAssignableFrom(type))
        {
            // A MonoBehaviour counts as makeable only when it comes from the assembly that holds
            // Text, such as Button, Slider or Image. A script of the game itself gets null.
            if (typeof(MonoBehaviour).IsAssignableFrom(type) && !(type.Assembly == typeof(Text).Assembly)) return null;
            Component c = Obj(name, parent).AddComponent(type);
            // Level bars start empty until the code fills them.
            if (c is Image image && name.Contains("LevelFill")) image.fillAmount = 0;
            return c;
        }
        if (typeof(UnityEngine.Object).IsAssignableFrom(type))
        {
            // Engine assets that are not components, such as the GameManager's clips, are created
            // directly and are not placed under the parent.
            UnityEngine.Object o = (UnityEngine.Object)Activator.CreateInstance(type);
            o.name = name;
            return o;
        }
        return null;
    }

    /// <summary>
    /// Every argument must be set: a null entry throws before the objects after it are hidden.
    /// </summary>
    static void Hide(params GameObject[] objects) { foreach (GameObject go in objects) go.SetActive(false); }

    static void Under(GameObject parent, params GameObject[] children)
    {
        // This overload keeps each child's world position. Once moved under a hidden parent, the
        // child is no longer activeInHierarchy, so Show leaves it out and Tap and Find skip it.
        foreach (GameObject child in children) child.transform.SetParent(parent.transform);
    }

    static Slider Range(Slider slider, float min, float max)
    {
        slider.minValue = min;
        slider.maxValue = max;
        // The slider is returned so that a listener can be chained onto it in the same statement.
        return slider;
    }

    static GameObject Body(GameObject go, string tag, float width, float height)
    {
        go.tag = tag;
        go.AddComponent<Rigidbody2D>();
        // The tag set above is how other code picks the object out, and the collider spans width
        // by height around the object's position.
        go.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        return go;
    }

    /// <summary>A GameManager with its music source and the three road clips.</summary>
    static void AddGameManager()
    {
        GameObject go = new GameObject("GameManager");
        // The music source sits on the same object as the GameManager. Fill then makes the
        // GameManager's missing references as children of that object.
        go.AddComponent<AudioSource>();
        Fill(go.AddComponent<GameManager>(), go.transform);
    }

    // ---- Main: the menu ----

    static void BuildMain()
    {
        // Each scene builds its own GameManager, so Main and Play each start with one.
        AddGameManager();
        GameObject canvas = new GameObject("Canvas");
        MainUi mui = canvas.AddComponent<MainUi>();

        // Paint buttons each carry a tick image below them, shown only on the current paint.
        foreach (string paint in new[] { "Paint1", "Paint2", "Paint3", "Paint4" })
        {
            GameObject p = Obj(paint, canvas.transform);
            p.AddComponent<Button>();
            Add<Image>("Tick", p.transform).enabled = false;
            // The field is looked up by the paint name, so MainUi must have a public field named
            // Paint1 to Paint4. Setting it before Fill keeps this object and its Tick child.
            typeof(MainUi).GetField(paint).SetValue(mui, p);
        }
        // These fields hold GameObjects, so Fill would make a bare object with no Text. They are
        // made here with one instead.
        mui.CarCoinTextObj = Add<Text>("CarCoinTextObj", canvas.transform).gameObject;
        mui.CarSelectTextObj = Add<Text>("CarSelectTextObj", canvas.transform).gameObject;
        mui.DroneUpgradeBtnCoinTextObj = Add<Text>("DroneUpgradeBtnCoinTextObj", canvas.transform).gameObject;
        mui.DroneUpgradeBtnSelectTextObj = Add<Text>("DroneUpgradeBtnSelectTextObj", canvas.transform).gameObject;
        // The nine draw items are built by hand because they need an Image, which a GameObject
        // array filled by Fill would not have.
        mui.LuckyDrawItems = new GameObject[9];
        for (int i = 0; i < 9; i++) mui.LuckyDrawItems[i] = Add<Image>("LuckyDrawItems[" + i + "]", canvas.transform).gameObject;
        mui.LuckDrawHighLightedImagesHolder = Obj("LuckDrawHighLightedImagesHolder", canvas.transform);
        mui.LuckyDrawHighLightedImages = new Image[9];
        for (int i = 0; i < 9; i++)
        {
            mui.LuckyDrawHighLightedImages[i] = Add<Image>("LuckyDrawHighLightedImages[" + i + "]", mui.LuckDrawHighLightedImagesHolder.transform);
            mui.LuckyDrawHighLightedImages[i].enabled = false;
        }
        // The holder starts hidden, so its nine highlight images are out of the hierarchy even
        // apart from being disabled.
        mui.LuckDrawHighLightedImagesHolder.SetActive(false);
        // Arrays not listed here stay null. Each listed one gets that many bare objects.
        Fill(mui, canvas.transform, new Dictionary<string, int>
        {
            { "MainWeaponUpgrade", 10 }, { "SidePistolsObj", 8 }, { "TopMachineGunObj", 8 }, { "Cars", 8 },
            { "SideWeapons", 8 }, { "DroneUpgrades", 10 }, { "LuckyDrawIsAwarded", 9 },
        });
        // These names do not all match the hide pattern, so they are hidden after Fill has made
        // them.
        Hide(mui.keyBuysWhenPlayUnable, mui.LuckyDrawTapToContinueBtn, mui.RewardedAdVideoBtn);
        mui.NotEnoughCoinsDesText.text = "play more or collect more\ncoins";
        // Every item of these seven arrays starts hidden.
        foreach (GameObject[] row in new[] { mui.MainWeaponUpgrade, mui.SidePistolsObj, mui.TopMachineGunObj, mui.Cars, mui.SideWeapons, mui.DroneUpgrades, mui.LuckyDrawIsAwarded })
            Hide(row);

        // The command "slide SFXSlider -20" finds the object Fill named SFXSlider and sets the
        // slider to -20, which calls mui.Sfx with -20.
        Range(mui.SFXSlider, -80, 0).onValueChanged.AddListener(mui.Sfx);
        Range(mui.MusicSlider, -80, 0).onValueChanged.AddListener(mui.Music);
        Range(mui.PlayerControlSensitivitySlider, 0, 10).onValueChanged.AddListener(mui.PlayerControlSensitivity);

        // The daily calendar shows on the menu's own coin texts and main panel.
        DailyRewardHandler daily = canvas.AddComponent<DailyRewardHandler>();
        // Setting these four fields before Fill makes the calendar share the menu's own objects,
        // rather than Fill making new ones for it.
        daily.MainPanel = mui.MainPanel;
        daily.MainTotalCoins = mui.MainTotalCoins;
        daily.UpgradeTotalCoins = mui.UpgradeTotalCoins;
        daily.LuckyDrawTotalCoins = mui.LuckyDrawTotalCoins;
        Fill(daily, canvas.transform);

        Fill(canvas.AddComponent<PurchaseManagerShop>(), canvas.transform);
        canvas.AddComponent<nots>();
    }

    // ---- Play: a round ----

    static void BuildPlay()
    {
        AddGameManager();
        // The camera sits 10 units back on z.
        GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        camera.transform.position = new Vector3(0, 0, -10);

        GameObject canvas = new GameObject("Canvas");
        PlayUi pui = canvas.AddComponent<PlayUi>();

        // The eight player cars; PlayUi shows the current one.
        pui.Cars = new GameObject[8];
        for (int i = 0; i < 8; i++)
        {
            // Each car has a 1 by 2 collider and sits at y -6. Its PlayerManager's sprite renderer
            // is the car's own, so Fill does not make a separate one.
            GameObject car = Body(new GameObject("Cars[" + i + "]"), "Player", 1f, 2f);
            car.transform.position = new Vector3(0, -6, 0);
            car.AddComponent<AudioSource>();
            PlayerManager pm = car.AddComponent<PlayerManager>();
            pm.CarImage = car.AddComponent<SpriteRenderer>();
            Fill(pm, car.transform);
            // The four upgrades start hidden, as does the car itself; only inactive cars carry the
            // Player tag here.
            Hide(pm.Pistols, pm.MachineGun, pm.Armor, pm.NoCollision);
            car.SetActive(false);
            pui.Cars[i] = car;
        }
        // Car 0 is the default player car.
        pui.PlayerObj = pui.Cars[0];

        pui.Drones = new GameObject[10];
        for (int i = 0; i < 10; i++)
        {
            // All ten drones start inactive at (-1.5, -5).
            GameObject drone = new GameObject("Drones[" + i + "]") { tag = "Drone" };
            drone.transform.position = new Vector3(-1.5f, -5, 0);
            drone.AddComponent<Drone>();
            drone.SetActive(false);
            pui.Drones[i] = drone;
        }

        // The story lines of the first round, typed out letter by letter.
        foreach (string line in new[] { "T1", "T2", "T3", "T4" })
        {
            Text t = Add<Text>(line, canvas.transform);
            // Each placeholder line carries its own name, for example "(story line T2)".
            t.text = "(story line " + line + ")";
            typeof(PlayUi).GetField(line).SetValue(pui, t);
        }

        // The revive countdown sits inside the game-over ad panel.
        pui.GameOverAdpanel = Obj("GameOverAdpanel", canvas.transform);
        pui.GameOverTimer = Obj("GameOverTimer", pui.GameOverAdpanel.transform);
        // The timer is a child of the ad panel, so it is out of the hierarchy while that panel is
        // hidden.
        pui.GameOverTimer.AddComponent<Timer>();
        pui.GameOverAdpanel.SetActive(false);
        pui.IncomingDanger = Obj("IncomingDanger", canvas.transform);
        foreach (string boss in new[] { "Tank1", "Tank2", "Heli", "Van" })
            typeof(PlayUi).GetField(boss).SetValue(pui, Obj(boss, pui.IncomingDanger.transform));
        pui.IncomingDanger.SetActive(false);
        Animator highScore = Add<Animator>("HighScore", canvas.transform);
        // The high-score animator starts disabled, and its result text is a child of its object.
        highScore.enabled = false;
        pui.ResultHighScoreText = Add<Text>("ResultHighScoreText", highScore.transform);
        // The countdown sound is loaded by the same name RegisterPrefabs gives it.
        pui.CountdownSfxObj = (GameObject)Resources.Load("CountdownSfx");

        // The touch slider across the road steers and fires.
        GameObject sliderObj = new GameObject("PlayerMovementSliderObj");
        // The steering slider runs from -4 to 4 and starts at 0, the middle of the road.
        Slider steer = Range(sliderObj.AddComponent<Slider>(), -4, 4);
        sliderObj.AddComponent<AudioSource>();
        PlayerSliderMovement psm = sliderObj.AddComponent<PlayerSliderMovement>();
        Fill(psm, sliderObj.transform);
        // The value is dropped: any change, such as "slide PlayerMovementSliderObj 2", only calls
        // OnChe.
        steer.onValueChanged.AddListener(v => psm.OnChe());
        pui.PlayerMovementSliderObj = sliderObj;

        GameObject missiles = new GameObject("MissileShooting");
        pui.missileshooting = missiles.AddComponent<MissileShooting>();

        // The fields wired above are kept; Fill makes the rest.
        Fill(pui, canvas.transform);
        Hide(pui.leantE, pui.IncomingDanger, pui.Damage, pui.LevelCompleted, pui.GameOverAdBtn, pui.GameOverCoinBtn,
            pui.GameOverHomeBtn, pui.GameOverRestartBtn, pui.HoldYourFingerOnScreen, pui.Great, pui.SwipeLeftRight, pui.GetReady);
        // The story sits in its panel; the tally and revive offers in the game-over panel.
        Under(pui.convoPanel, pui.enemy, pui.player, pui.T1.gameObject, pui.T2.gameObject, pui.T3.gameObject, pui.T4.gameObject, pui.fB, pui.sB, pui.tb, pui.goButton);
        Under(pui.GameOverAdpanel, pui.GameOverAdBtn, pui.GameOverCoinBtn);
        Under(pui.GameOverPanelInner, pui.ResultDistanceCoverText.gameObject, pui.ResultKillScoreText.gameObject, pui.ResultCoinsText.gameObject,
            pui.ResultTotalScoreText.gameObject, highScore.gameObject, pui.ResultLevelCompleteBonusText.gameObject, pui.LevelCompleted, pui.LevelSlider.gameObject,
            pui.GameOverHomeBtn, pui.GameOverRestartBtn);
        // This nesting gives GameOverPanel holding GameOverAdpanel and GameOverPanelInner, with
        // the results and buttons inside the inner panel.
        Under(pui.GameOverPanel, pui.GameOverAdpanel, pui.GameOverPanelInner);
        Under(pui.RewardedOrNotPanel, pui.RewardedOrNotResultText.gameObject);
        Under(pui.IncomingDanger, pui.IncomingDangerEnemyLevelText.gameObject);
        // The three settings sliders live in the pause panel.
        Under(pui.PausePanel, pui.SFXSlider.gameObject, pui.MusicSlider.gameObject, pui.PlayerControlSensitivitySlider.gameObject);
        Range(pui.SFXSlider, -80, 0).onValueChanged.AddListener(pui.Sfx);
        Range(pui.MusicSlider, -80, 0).onValueChanged.AddListener(pui.Music);
        Range(pui.PlayerControlSensitivitySlider, 0, 10).onValueChanged.AddListener(pui.PlayerControlSensitivity);
        // Health runs from 0 to 100.
        Range(pui.HealthSlider, 0, 100);
        // Only the maximum is changed, so the level slider keeps its starting minimum.
        pui.LevelSlider.maxValue = 100000;

        // Between-level story: twelve lines, an enemy line and a reply for each of six talks.
        Convo convo = canvas.AddComponent<Convo>();
        // The twelve dialogue lines are made before Fill, so Fill leaves the array alone.
        convo.dialogues = new Text[12];
        for (int i = 0; i < 12; i++)
        {
            convo.dialogues[i] = Add<Text>("dialogues[" + i + "]", canvas.transform);
            convo.dialogues[i].text = "(dialogue line " + i + ")";
        }
        Fill(convo, canvas.transform);
        Under(convo.levelCompleteConvoPanel, convo.enemy, convo.player, convo.B1, convo.B2, convo.B3, convo.B4, convo.B5, convo.B6, convo.goButton);
        // The dialogue lines move into levelCompleteConvoPanel, which matches the hide pattern and
        // starts hidden.
        foreach (Text line in convo.dialogues) line.transform.SetParent(convo.levelCompleteConvoPanel.transform);

        // Lane traffic: four vehicle kinds, easiest first, pooled per lane; and the four bosses.
        GameObject traffic = new GameObject("EnemyVehiclePooling");
        EnemyVehiclePooling evp = traffic.AddComponent<EnemyVehiclePooling>();
        evp.LaneData = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            evp.LaneData[i] = Vehicle("LaneData[" + i + "]", null);
            // The lane templates are numbered 1 to 4 and start inactive.
            evp.LaneData[i].GetComponent<EnemyVehicle>().VehicleNumber = i + 1;
            evp.LaneData[i].SetActive(false);
        }
        foreach (string boss in new[] { "BigEnemyTank1", "BigEnemyTank2", "BigEnemyHeli", "BigEnemyVan" })
        {
            GameObject b = Obj(boss);
            b.transform.position = new Vector3(0, 6, 0);
            b.SetActive(false);
            // Each boss waits inactive at y 6, stored in the EnemyVehiclePooling field of the same
            // name.
            typeof(EnemyVehiclePooling).GetField(boss).SetValue(evp, b);
        }

        GameObject bullets = new GameObject("BulletPooling");
        BulletPooling pool = bullets.AddComponent<BulletPooling>();
        // Each bullet template is looked up by the name RegisterPrefabs gives it.
        pool.RegulerBullet = (GameObject)Resources.Load("RegulerBullet");
        pool.MachineGunBullet = (GameObject)Resources.Load("MachineGunBullet");
        pool.DroneBullet = (GameObject)Resources.Load("DroneBullet");

        new GameObject("MovingEnemy").AddComponent<MovingEnemy>();

        // The road: three tiles end to end scrolling down, moved back on top at the bottom trigger.
        GameObject road = new GameObject("Road");
        TilesPooling tiles = road.AddComponent<TilesPooling>();
        tiles.Tiles = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            GameObject tile = Body(Obj("Tiles[" + i + "]", road.transform), "Tile", 10, 12);
            // The tiles are 12 tall, stacked at y 0, 12 and 24, and cover y -6 to 30. They sit at
            // z 1, behind objects at z 0.
            tile.transform.position = new Vector3(0, 12 * i, 1);
            tile.AddComponent<TileMovement>();
            tiles.Tiles[i] = tile;
        }
        GameObject bottom = Obj("RemoveTile", road.transform);
        bottom.transform.position = new Vector3(0, -14, 0);
        bottom.AddComponent<BoxCollider2D>().size = new Vector2(10, 1);
        // A tile touches this bar once the tile's centre drops below about -7.5, since the tile
        // reaches 6 below its centre and the bar 0.5 above -14.
        bottom.AddComponent<RemoveTile>().tilespooling = tiles;
        GameObject removeVehicle = Obj("RemoveVehicle");
        removeVehicle.tag = "RemoveVehicle";
        // This bar lies 4 below the car at y -6. A vehicle 2 tall reaches it when its centre drops
        // below about -8.5.
        removeVehicle.transform.position = new Vector3(0, -10, 0);
        removeVehicle.AddComponent<BoxCollider2D>().size = new Vector2(12, 1);
    }

    /// <summary>An enemy car: body, sprite, collider and a life bar image below it.</summary>
    static GameObject Vehicle(string name, Type script)
    {
        GameObject v = new GameObject(name);
        v.AddComponent<Rigidbody2D>();
        v.AddComponent<SpriteRenderer>();
        v.AddComponent<PolygonCollider2D>().size = new Vector2(1.2f, 2f);
        // When no script is given, the plain EnemyVehicle is added, as for the lane templates.
        v.AddComponent(script ?? typeof(EnemyVehicle));
        // The LifeBar is an Image on a child object, not on the vehicle itself.
        Add<Image>("LifeBar", v.transform);
        return v;
    }

    // ---- prefabs that the scripts load by name ----

    static void Prefab(string name, GameObject go) { Engine.RegisterPrefab(name, go); }

    static GameObject Scrolling(string tag)
    {
        // The name doubles as the tag, and the pickup scrolls with the road through TileMovement.
        GameObject go = Body(new GameObject(tag), tag, 0.6f, 0.6f);
        go.AddComponent<TileMovement>();
        return go;
    }

    static GameObject Falling(string tag, float width, float height)
    {
        GameObject go = Body(new GameObject(tag), tag, width, height);
        go.AddComponent<EnemyBulletSpeed>();
        return go;
    }

    static GameObject Clearing(string name)
    {
        GameObject go = new GameObject(name);
        go.AddComponent<DestroyExplosion>();
        return go;
    }

    static void RegisterPrefabs()
    {
        // MissileWarning is a bare object with no components.
        Prefab("MissileWarning", new GameObject());
        Prefab("MissileLine", Clearing("MissileLine"));
        Prefab("Missile", Falling("Missile", 0.5f, 1.5f));
        Prefab("EnemyFire", Falling("EnemyFire", 0.3f, 0.5f));
        Prefab("Magnet", new GameObject().AddComponent<Magnet>().gameObject);
        // At boost speed a vehicle moves up to 0.62 a physics step, so the boost reaches 0.7 past
        // the car's front: a vehicle meets it a step before the car.
        GameObject boost = Body(new GameObject(), "Boost", 1.4f, 3.4f);
        boost.AddComponent<Boost>();
        Prefab("Boost", boost);
        Prefab("Explosion2", Clearing("Explosion2"));
        GameObject sfx = Clearing("ExplosionSfx");
        sfx.AddComponent<AudioSource>();
        Prefab("ExplosionSfx", sfx);
        GameObject countdown = Clearing("CountdownSfx");
        countdown.AddComponent<AudioSource>();
        Prefab("CountdownSfx", countdown);
        // This registers MovingEnemy1 to MovingEnemy10, all with the pattern vehicle script.
        for (int i = 1; i <= 10; i++)
            Prefab("MovingEnemy" + i, Vehicle("MovingEnemy" + i, typeof(PatternEnemyVehicle)));
        GameObject score = Clearing("ScoreCanvas");
        Add<Text>("Score", score.transform);
        Prefab("ScoreCanvas", score);
        // The coin is registered as NCoinP, but its object name and tag are CoinsP.
        Prefab("NCoinP", Scrolling("CoinsP"));
        foreach (string pickup in new[] { "DoubleBulletP", "MagnetP", "TwoX", "HealthP", "BoostP" })
            Prefab(pickup, Scrolling(pickup));
        // Bullet tags differ from the prefab names: RegulerBullet is tagged RBullet, for example.
        foreach ((string name, string tag) in new[] { ("RegulerBullet", "RBullet"), ("MachineGunBullet", "MBullet"), ("DroneBullet", "DBullet") })
        {
            GameObject bullet = Body(new GameObject(name), tag, 0.2f, 0.5f);
            bullet.AddComponent<MoveBullet>();
            Prefab(name, bullet);
        }
    }
}
