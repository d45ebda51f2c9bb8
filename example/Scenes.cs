// The example host's scenes, built by name when loaded: each object named as the code finds it, each
// link set as the scripts expect. Art is blank: sprites and animations are placeholders named by use.
using System;
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// These names are also the names of SaveAndLoad's public fields, which Editable fills by
    /// reflection; Character picks each one's HP and script from the name.
    /// </summary>
    public static readonly string[] Characters = { "Nian", "Xi", "DuskDragon", "BigMouth", "BOSS" };
    /// <summary>
    /// Each name is also a SaveAndLoad field; a Stone prefix selects stone stats in Prop, and
    /// Banger_Item gets the exploding setup instead of an Item.
    /// </summary>
    public static readonly string[] Props = { "Stone_BigBall", "Stone_Box", "Stone_Rectangle_Long", "Stone_Rectangle_Middle",
        "Stone_Rectangle_Short", "Stone_Square", "Stone_TriangleA", "Stone_TriangleB", "Wood_Ball", "Wood_BigBall", "Wood_Box",
        "Wood_Rectangle_Long", "Wood_Rectangle_Middle", "Wood_Rectangle_Short", "Wood_Square", "Wood_TriangleA",
        "Wood_TriangleB", "Banger_Item" };

    /// <summary>
    /// The four effect prefabs of one scene, handed to every character, prop and shot that spawns
    /// effects.
    /// </summary>
    class Effects { public GameObject boom, explode, smoke, score; }

    // An effect's blank placeholder animation (1 s): at its end it calls its event, as the clip's animation event does.
    class EffectAnimation : MonoBehaviour
    {
        /// <summary>
        /// Seconds of scaled game time before endEvent is sent, since EngineHost scales deltaTime
        /// by Time.timeScale.
        /// </summary>
        public float length = 1;
        public string endEvent = "destroying";
        float played;
        /// <summary>
        /// Once played reaches length, the message is sent on this and every later frame while the
        /// component runs, because played keeps growing.
        /// </summary>
        void Update() { if ((played += Time.deltaTime) >= length) gameObject.SendMessage(endEvent); }
    }

    public static void Register()
    {
        EngineHost.Scenes["MainMenu"] = MainMenu;
        for (int i = 1; i <= 3; i++)
        {
            // A for loop shares one i across its iterations, so without this copy every lambda
            // would read its final value, 4; n keeps 1, 2 or 3.
            int n = i;
            // This registers Level01 to Level03 and CreateScence01 to CreateScence03.
            EngineHost.Scenes["Level0" + n] = () => Level(n);
            EngineHost.Scenes["CreateScence0" + n] = () => Create("CreateScence0" + n);
        }
        EngineHost.Scenes["CreateModel"] = () => Create("CreateModel");
        EngineHost.Scenes["Birds"] = Birds;
    }

    static GameObject Obj(string name, float x = 0, float y = 0, GameObject parent = null, string tag = "Untagged", bool active = true)
    {
        var g = new GameObject(name) { tag = tag };
        // The parent is set before localPosition, so x and y are offsets from the parent; with no
        // parent they are world coordinates.
        g.transform.parent = parent?.transform;
        g.transform.localPosition = new Vector3(x, y, 0);
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// The set action runs right after AddComponent, so fields are filled before the host runs any
    /// frame of the scene.
    /// </summary>
    static T Add<T>(GameObject g, Action<T> set = null) where T : Component, new()
    {
        var c = g.AddComponent<T>();
        set?.Invoke(c);
        return c;
    }

    /// <summary>
    /// A child object carrying a Text, used for every label; show prints its text.
    /// </summary>
    static Text Label(string name, GameObject parent, string text = "") => Add<Text>(Obj(name, parent: parent), t => t.text = text);
    /// <summary>
    /// A placeholder asset named by use; the Spine stub turns it into an animation of 1 s.
    /// </summary>
    static AnimationReferenceAsset Anim(string name) => new AnimationReferenceAsset { name = name };

    /// <summary>
    /// Each call builds a fresh set, since loading a scene drops every object, prefabs included.
    /// </summary>
    static Effects Fx()
    {
        GameObject Effect(string name)
        {
            var g = Obj(name);
            Add<EffectDelet>(g);
            Add<EffectAnimation>(g);
            // Prefab takes the effect out of the scene, so it neither runs nor shows until cloned.
            return EngineHost.Prefab(g);
        }
        return new Effects { boom = Effect("Boom"), explode = Effect("Explode"), smoke = Effect("Smoke"), score = Effect("ScoreEffect") };
    }

    static void Sound()
    {
        var g = Obj("SoundManager");
        Add<AudioSource>(g);
        Add<SoundManager>(g);
    }

    static void Camera(bool follow)
    {
        // Camera.main looks up the MainCamera tag, and EngineHost maps the mouse through
        // Camera.main; z = -10 puts the camera in front of the z = 0 plane where Obj places
        // everything.
        var g = Obj("Main Camera", tag: "MainCamera");
        g.transform.position = new Vector3(0, 0, -10);
        Add<Camera>(g);
        // Camera bounds run from (-10, -2) to (10, 5), the same box WatchPointMove uses in the
        // editor scenes.
        if (follow) Add<CameraFollow>(g, f => { f.min = new Vector3(-10, -2); f.max = new Vector3(10, 5); f.smoothing = 5; });
    }

    /// <summary>
    /// Two anchor points 0.4 apart at y = -1 and the two band renderers; Birds looks them up by
    /// these names, so Sling must run first.
    /// </summary>
    static void Sling()
    {
        Obj("rightPos", -6, -1);
        Obj("leftPos", -6.4f, -1);
        Add<LineRenderer>(Obj("right"));
        Add<LineRenderer>(Obj("left"));
    }

    /// <summary>
    /// A child collider holding an explosion's damage: 100 for the three shots, 60 for the
    /// Banger_Item.
    /// </summary>
    static GameObject BoomChild(GameObject parent, int damage)
    {
        var b = Obj("BoomCollider", parent: parent);
        Add<CircleCollider2D>(b);
        Add<BoomCollider>(b, x => { x.boomDamage = damage; x.endTime = 0.05f; x.boomWav = 10; });
        return b;
    }

    /// <summary>
    /// What every hittable body shares: BasicData with name, HP and lessCrashDamage, a Rigidbody2D
    /// and a Collider2D.
    /// </summary>
    static GameObject Body(string name, float x, float y, string tag, int hp, int lessCrashDamage)
    {
        var g = Obj(name, x, y, tag: tag);
        Add<BasicData>(g, d => { d.Name = name; d.HP = hp; d.lessCrashDamage = lessCrashDamage; });
        Add<Rigidbody2D>(g);
        Add<Collider2D>(g);
        return g;
    }

    // A character by the name the loader reads: Nian (the player's side) or one of the monsters.
    static GameObject Character(string name, float x, float y, string tag, Effects fx)
    {
        // BOSS gets 300, BigMouth 150 and DuskDragon 200; Nian and Xi fall through to 100.
        int hp = name == "BOSS" ? 300 : name == "BigMouth" ? 150 : name == "DuskDragon" ? 200 : 100;
        var g = Body(name, x, y, tag, hp, 5);
        if (name == "Nian")
        {
            var sk = Add<SkeletonAnimation>(g);
            Add<Nian>(g, n => { n.skeletonAnimation = sk; n.reload = Anim("reload"); n.sit = Anim("sit_00"); n.sit_CarryBanger = Anim("sit_CarryBanger"); n.boomEffect = fx.boom; n.scoreEffect = fx.score; });
            return g;
        }
        // Every character but Nian gets a Bloodline child one unit above it, holding the HP image.
        GameObject bar = Obj("Bloodline", 0, 1, g);
        Image img = Add<Image>(Obj("HP", parent: bar));
        if (name == "Xi")
        {
            var skeleton = Add<SkeletonAnimation>(g);
            Add<HurtableEnemy>(g, h =>
                {
                    h.skeletonAnimation = skeleton; h.sit = Anim("sit"); h.sit_Hurt01 = Anim("sit_Hurt01"); h.sit_Hurt02 = Anim("sit_Hurt02"); h.sit_Hurt03 = Anim("sit_Hurt03");
                    h.score = 1000; h.bloodline_Object = bar; h.HP_Img = img; h.boomEffect = fx.boom; h.scoreEffect = fx.score;
                });
            return g;
        }
        // dynamic lets the three monster scripts take the same field names without a shared type
        // here; the fields are bound by name at run time, so a missing one throws while the scene
        // is built.
        dynamic monster = name == "BOSS" ? Add<BOSS>(g) : name == "BigMouth" ? Add<BigMouth>(g) : (Component)Add<DuskDragon>(g);
        // Score is ten times HP: BOSS 3000, BigMouth 1500, DuskDragon 2000, while Xi's is fixed at
        // 1000.
        monster.score = hp * 10;
        monster.bloodline_Object = bar;
        monster.HP_Img = img;
        monster.boomEffect = fx.boom;
        monster.scoreEffect = fx.score;
        return g;
    }

    // A prop: wood or stone (Item, sprite by thirds) or the exploding Banger_Item.
    static GameObject Prop(string name, float x, float y, Effects fx)
    {
        bool stone = name.StartsWith("Stone");
        // HP is 200 for stone, 20 for the Banger_Item and 60 for wood; scores below are 200 for
        // stone and 100 for wood.
        var g = Body(name, x, y, "Item", stone ? 200 : name == "Banger_Item" ? 20 : 60, 5);
        if (name == "Banger_Item")
        {
            var bc = BoomChild(g, 60);
            Add<Banger_Item>(g, b => { b.boomCollider = bc; b.boomEffect = fx.boom; });
            return g;
        }
        Add<SpriteRenderer>(g);
        Add<Item>(g, i =>
        {
            i.score = stone ? 200 : 100;
            // Four blank sprites named from the prop, as Wood_Box_A to Wood_Box_D, so show's
            // sprite= tells which state is displayed.
            i.stateA = new Sprite { name = name + "_A" }; i.stateB = new Sprite { name = name + "_B" };
            i.stateC = new Sprite { name = name + "_C" }; i.stateD = new Sprite { name = name + "_D" };
            i.boomEffect = fx.boom; i.scoreEffect = fx.score;
        });
        return g;
    }

    // The three shots as prefabs, each with the children its fields use.
    static GameObject Shot(string name, Effects fx)
    {
        // All three shots carry the Banger tag, whatever their script.
        var g = Obj(name, tag: "Banger");
        Add<Rigidbody2D>(g);
        Add<SpringJoint2D>(g);
        Add<CircleCollider2D>(g);
        Add<BasicData>(g, d => { d.Name = name; d.HP = 50; d.lessCrashDamage = 20; });
        var bc = BoomChild(g, 100);
        // Banger and Fireworks get their own scripts; any other name gets the C4 setup, whose
        // PhoneRing starts inactive.
        if (name == "Banger")
            Add<Banger>(g, b =>
            {
                b.maxDis = 3; b.countBackwards = 3; b.showTime = 2; b.Num = Label("Num", g);
                b.boomCollider = bc; b.fireBanger = Obj("FireBanger", parent: g); b.boom = fx.boom;
            });
        else if (name == "Fireworks")
            Add<Fireworks>(g, f =>
            {
                f.maxDis = 3; f.moveSpeed = 8; f.countBackwards = 5; f.boomCollider = bc; f.fireLine = Obj("FireLine", parent: g);
                f.fireBanger = Obj("FireBanger", parent: g); f.boom = fx.boom; f.explode = fx.explode; f.smoke = fx.smoke;
            });
        else
        {
            Add<SpriteRenderer>(g, r => r.sprite = new Sprite { name = "C4" });
            Add<C4>(g, c =>
            {
                c.maxDis = 3; c.countBackwards = 10; c.showTime = 3; c.backwardsState = new Sprite { name = "C4_Ring" };
                c.phoneRing = Obj("PhoneRing", parent: g, active: false); c.boomCollider = bc; c.boom = fx.boom; c.explode = fx.explode;
            });
        }
        // As prefabs the shots stay out of the scene; when EngineHost clones one, fields pointing
        // into it, such as boomCollider, Num or fireBanger, are redirected to the clone's own
        // children.
        return EngineHost.Prefab(g);
    }

    // What every level and custom level holds: sound, camera, sling, HUD, panels and the GameController.
    static GameController PlayParts(Effects fx, GameObject canvas)
    {
        // Each play scene gets its sound, follow camera and sling here, so its MainCamera always
        // has CameraFollow.
        Sound();
        Camera(true);
        Sling();
        var createPos = Obj("CreatePos", -6, -1);
        // A HUD label with a <type>Heighlight child whose BangerHeighlight owns a
        // Heighlight_<type> object; GameController gets each label's Text.
        GameObject Hud(string name, string type)
        {
            var g = Label(name, canvas).gameObject;
            var h = Obj(type + "Heighlight", parent: g);
            Add<BangerHeighlight>(h, b => { b.Name = type; b.heighlight = Obj("Heighlight_" + type, parent: h); });
            return g;
        }
        var uiBanger = Hud("UI_Banger", "Banger");
        var uiFireworks = Hud("UI_Fireworks", "Fireworks");
        var uiC4 = Hud("UI_C4", "C4");
        var uiLevel = Label("UI_Level", canvas);
        var uiScore = Label("UI_Score", canvas);
        var mainButton = Obj("MainButton", parent: canvas);
        Add<CameraSlider>(Obj("CameraSlider", parent: canvas), s => { s.xMin = 5; s.xMax = 10; });
        var black = Obj("Background_Black", parent: canvas);
        var box = Obj("TalkingBox", parent: canvas);
        var win = Obj("YouWin", parent: box);
        Add<ScoreSum>(Label("ScoreSum", win).gameObject);
        var lose = Obj("YouLose", parent: box);
        var pause = Obj("GamePause", parent: box);
        // GameController is made last, after every object it references exists; each call builds
        // three new shot prefabs.
        return Add<GameController>(Obj("GameController"), gc =>
        {
            gc.levelText = uiLevel; gc.scoreText = uiScore; gc.createPos = createPos; gc.currentType = "Banger";
            gc.Banger = Shot("Banger", fx); gc.Fireworks = Shot("Fireworks", fx); gc.C4 = Shot("C4", fx);
            gc.bangerText = uiBanger.GetComponent<Text>(); gc.fireworksText = uiFireworks.GetComponent<Text>(); gc.c4Text = uiC4.GetComponent<Text>();
            gc.Background_Black = black; gc.TalkingBox = box; gc.YouWin = win; gc.YouLose = lose; gc.GamePause = pause;
            gc.UI_Banger = uiBanger; gc.UI_Fireworks = uiFireworks; gc.UI_C4 = uiC4; gc.UI_Level = uiLevel.gameObject;
            gc.UI_Score = uiScore.gameObject; gc.MainButton = mainButton;
        });
    }

    static void MainMenu()
    {
        // The menu panels are children of Canvas, linked into MainMenu_GameController's fields
        // inside Add.
        var menu = Obj("MainMenu_GameController");
        Sound();
        var canvas = Obj("Canvas");
        var levelSelect = Obj("LevelSelect", parent: canvas);
        Add<MainMenu_GameController>(menu, m =>
        {
            m.MainMenu = Obj("MainMenu", parent: canvas); m.LevelSelect = levelSelect; m.CreateModel = Obj("CreateModel", parent: canvas);
            m.BlackBackground = Obj("BlackBackground", parent: canvas); m.ResetChoice = Obj("ResetChoice", parent: canvas);
        });
        for (int i = 1; i <= 3; i++)
        {
            // Each button is LevelButton0N with children Button_Level0N, Button_Lock0N and a
            // Score0N label, and it knows its level number N.
            var b = Obj("LevelButton0" + i, parent: levelSelect);
            int level = i;
            Add<LevelButton_Controller>(b, l =>
            {
                l.level = level; l.Button_Level = Obj("Button_Level0" + level, parent: b);
                l.Button_Lock = Obj("Button_Lock0" + level, parent: b); l.scoreText = Label("Score0" + level, b);
            });
        }
    }

    // Level01 to Level03: Nian, monsters and props spread over the levels.
    static void Level(int n)
    {
        var fx = Fx();
        var gc = PlayParts(fx, Obj("Canvas"));
        gc.levelNum = n;
        // Only Level03 has no next level.
        gc.hasNextLevel = n < 3;
        // Level01 gives three bangers and the others two; every level gives one fireworks and one
        // C4.
        gc.bangerNum = n == 1 ? 3 : 2;
        gc.fireworksNum = 1;
        gc.c4Num = 1;
        // Nian stands near the sling at (-7.2, -3.3) with the Player tag; every monster is tagged
        // Enemy.
        Character("Nian", -7.2f, -3.3f, "Player", fx);
        if (n == 1) { Character("Xi", 3, -3.25f, "Enemy", fx); Prop("Wood_Box", 5, -3, fx); }
        if (n == 2) { Character("BigMouth", 4, -3, "Enemy", fx); Character("DuskDragon", 7, -3, "Enemy", fx); Prop("Banger_Item", 5.5f, -3, fx); }
        if (n == 3) { Character("BOSS", 6, -2.5f, "Enemy", fx); Prop("Stone_Box", 3, -3, fx); Prop("Wood_Square", 3, -2, fx); }
    }

    // The editor and the three custom levels: a level's play parts, SaveAndLoad with its 23 prefabs and UI.
    static void Create(string scene)
    {
        var fx = Fx();
        var uiObject = Obj("UI_CreateModel");
        var saveObject = Obj("SaveAndLoad");   // before GameController: its Start sets the ammo that LoadBanger reads
        var canvas = Obj("Canvas");
        var gc = PlayParts(fx, canvas);
        // The CreateModel scene is the editor; CreateScence01 to 03 are played custom levels.
        gc.isCreateScence = true;
        gc.createScenceName = scene;
        gc.createModel = scene == "CreateModel";
        // These counts match the BangerNum, FireworksNum and C4Num labels below: 3, 3 and 2.
        gc.bangerNum = 3; gc.fireworksNum = 3; gc.c4Num = 2;

        var joystick = Obj("Joystick", parent: canvas);
        var stick = Add<Joystick>(joystick);
        Add<Joystick_Output>(joystick, o => o.joystick = stick);
        Add<WatchPointMove>(Obj("WatchPoint"), w => { w.joystick = stick; w.moveSpeed = 0.1f; w.min = new Vector3(-10, -2); w.max = new Vector3(10, 5); });
        var selection = Obj("SelectionBox", parent: canvas);
        Add<SelectionBoxManager>(selection, s =>
        {
            s.WoodItemList = Obj("WoodItemList", parent: selection); s.StoneItemList = Obj("StoneItemList", parent: selection);
            s.CharacterList = Obj("CharacterList", parent: selection);
        });
        var box = Obj("Editor_TalkingBox", parent: canvas);
        var numbers = Obj("BangerNumTalkingBox", parent: box);
        var load = Obj("LoadScenceTalkingBox", parent: box);
        var copy = Obj("CopyCreateCodeTalkingBox", parent: box);

        var save = Add<SaveAndLoad>(saveObject, s =>
        {
            // AutoCreate is true for CreateScence01 to 03 and false in the CreateModel editor.
            s.AutoCreate = scene != "CreateModel";
            // createPoint and CreatePoint are one object, held as Transform and as GameObject.
            s.createPoint = Obj("CreatePoint").transform; s.CreatePoint = s.createPoint.gameObject;
            s.Joystick = joystick; s.SelectionBox = selection;
            s.Text_CreateModel = Label("Text_CreateModel", canvas, "建模模式").gameObject;
            s.Text_RealTimeModel = Label("Text_RealTimeModel", canvas, "实时模式").gameObject;
            s.Button_MainMenu = Obj("Button_MainMenu", parent: canvas); s.Button_Flip = Obj("Button_Flip", parent: canvas);
            s.Button_Rotate = Obj("Button_Rotate", parent: canvas); s.Button_Reset = Obj("Button_Reset", parent: canvas);
            s.Button_Delete = Obj("Button_Delete", parent: canvas); s.Button_BangerSetting = Obj("Button_BangerSetting", parent: canvas);
            s.Button_SetEnemy = Obj("Button_SetEnemy", parent: canvas); s.Button_SetAlly = Obj("Button_SetAlly", parent: canvas);
            s.TalkingBox = box; s.Background = Obj("Editor_Background", parent: canvas);
            s.BangerNumTalkingBox = numbers; s.BangerNum = Label("BangerNum", numbers, "3");
            s.FireworksNum = Label("FireworksNum", numbers, "3"); s.C4Num = Label("C4Num", numbers, "2");
            s.MainMenuTalkingBox = Obj("MainMenuTalkingBox", parent: box); s.Confirm_ClearScence = Obj("Confirm_ClearScence", parent: box);
            s.Confirm_ModelChange = Obj("Confirm_ModelChange", parent: box); s.LoadScenceTalkingBox = load;
            // inputCode and outputCode are InputFields, so the type and show commands reach their
            // text.
            s.inputCode = Add<InputField>(Obj("InputCode", parent: load)); s.SaveScenceTalkingBox = Obj("SaveScenceTalkingBox", parent: box);
            s.CopyCreateCodeTalkingBox = copy; s.outputCode = Add<InputField>(Obj("OutputCode", parent: copy));
            s.Confirm_ToMainMenu = Obj("Confirm_ToMainMenu", parent: box);
        });
        // Every character and prop is built once at the origin and turned into a prefab; Nian is
        // tagged Player, the rest Enemy.
        foreach (var name in Characters)
            Editable(save, name, Character(name, 0, 0, name == "Nian" ? "Player" : "Enemy", fx));
        foreach (var name in Props)
            Editable(save, name, Prop(name, 0, 0, fx));

        // UI_CreateModel copies its references from SaveAndLoad, so it is added after those fields
        // are set.
        Add<UI_CreateModel>(uiObject, u =>
        {
            u.saveAndLoad = save; u.Joystick = save.Joystick; u.Text_CreateModel = save.Text_CreateModel;
            u.Text_RealTimeModel = save.Text_RealTimeModel; u.SelectionBox = save.SelectionBox; u.CreatePoint = save.CreatePoint;
            u.Button_MainMenu = save.Button_MainMenu; u.Button_Flip = save.Button_Flip; u.Button_Rotate = save.Button_Rotate;
            u.Button_Reset = save.Button_Reset; u.Button_Delete = save.Button_Delete; u.Button_BangerSetting = save.Button_BangerSetting;
            u.Button_SetEnemy = save.Button_SetEnemy; u.Button_SetAlly = save.Button_SetAlly; u.TalkingBox = box; u.Background = save.Background;
        });
    }

    // A placeable prefab: draggable with its Highlight child, linked into SaveAndLoad's field of that name.
    static void Editable(SaveAndLoad save, string name, GameObject prefab)
    {
        // The Highlight child is added before Prefab runs, so it leaves the scene along with its
        // parent.
        var highlight = Obj("Highlight", parent: prefab);
        Add<CreateModel>(prefab, c => c.Highlight = highlight);
        // The field is looked up by the prefab's name: a name with no public SaveAndLoad field
        // makes GetField return null and SetValue throw while the scene is built.
        typeof(SaveAndLoad).GetField(name).SetValue(save, EngineHost.Prefab(prefab));
    }

    // Two birds on a sling with the GameManager, a SpineBasic with three animations and a test object with its A.
    static void Birds()
    {
        Camera(false);
        Sling();
        var boom = Fx().boom;
        var birds = new List<Bird>();
        for (int i = 0; i < 2; i++)
        {
            // Bird1 starts at (-6, -1) on rightPos; Bird2 waits at (-7.5, -3.5).
            var g = Obj("Bird" + (i + 1), i == 0 ? -6 : -7.5f, i == 0 ? -1 : -3.5f);
            Add<Rigidbody2D>(g);
            Add<SpringJoint2D>(g);
            Add<Collider2D>(g);
            birds.Add(Add<Bird>(g, b =>
            {
                b.maxDis = 3; b.boom = boom;
                // GameObject.Find works here because Sling has already put these objects in the
                // scene.
                b.right = GameObject.Find("right").GetComponent<LineRenderer>(); b.left = GameObject.Find("left").GetComponent<LineRenderer>();
                b.rightPos = GameObject.Find("rightPos").transform; b.leftPos = GameObject.Find("leftPos").transform;
            }));
        }
        // List order is launch order; GameManager enables only the first bird at Start.
        Add<GameManager>(Obj("GameManager"), m => m.birds = birds);
        var spine = Obj("SpineBasic");
        var skeleton = Add<SkeletonAnimation>(spine);
        Add<SpineBasic>(spine, s => { s.skeletonAnimation = skeleton; s.anim01 = Anim("anim01"); s.anim02 = Anim("anim02"); s.anim03 = Anim("anim03"); });
        // A is placed at (3, 4) and linked into the test object's A field.
        var a = Obj("A", 3, 4);
        Add<test>(Obj("test"), t => t.A = a);
    }
}
