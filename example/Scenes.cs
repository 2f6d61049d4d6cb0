/*
 * Builds every scene of the game in code and registers the input axes for the stub engine. Setup
 * must run before any scene is requested. It hands Engine the build list and a builder callback,
 * which Engine.Load invokes with the scene name: "MainMenu" goes to MainMenu and every other name
 * goes to Level. Both builders place GameObjects through small helpers that add colliders and
 * rigidbodies, then fill script fields by name through Add, as a scene file's saved values would.
 * Objects passed to Engine.Prefab leave the scene and serve only as templates for Instantiate.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's scenes and input settings, built in code where Unity would load them from the
/// project's files. All four level names build the same demo level.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The order gives the build indices: 0 for MainMenu and 1 to 4 for the levels. LoadScene by
    /// name looks the name up exactly with Array.IndexOf, so "Level4" must be asked for without a
    /// dash.
    /// </summary>
    public static readonly string[] BuildList = { "MainMenu", "Level-01", "Level-02", "Level-03", "Level4" };
    /// <summary>
    /// Layers become mask bits by shifting: ground is 1 &lt;&lt; 8 = 256 and the bottle layer is 1
    /// &lt;&lt; 10 = 1024. The can uses layer 9, which neither mask includes.
    /// </summary>
    private const int GroundLayer = 8;
    private const int BottleLayer = 10;

    public static void Setup()
    {
        Engine.buildList = BuildList;
        // Engine.Load calls this while its printing is muted and runs Awake on the new behaviours
        // only after it returns, so building a scene prints nothing.
        Engine.builder = name =>
        {
            if (name == "MainMenu")
            {
                MainMenu();
            }
            else
            {
                Level();
            }
        };
        // Each array lists the negative key first and the positive key last, the order GetAxisRaw
        // reads. Fire1 has a single key, which GetAxisRaw counts as positive only.
        Input.axes["Horizontal"] = new[] { KeyCode.LeftArrow, KeyCode.RightArrow };
        Input.axes["Vertical"] = new[] { KeyCode.DownArrow, KeyCode.UpArrow };
        Input.axes["Horizontal1"] = new[] { KeyCode.A, KeyCode.D };
        Input.axes["Vertical1"] = new[] { KeyCode.S, KeyCode.W };
        Input.axes["Fire1"] = new[] { KeyCode.LeftControl };
    }

    private static void MainMenu()
    {
        Make("Menu", 0, 0).AddComponent<MainMenu>();
        AudioManager audio = Audio("AstralProjection", "CanCrush", "step1", "step2");
        audio.music = Make("MusicSlider", 0, -1).AddComponent<Slider>();
        audio.sfx = Make("SfxSlider", 0, -2).AddComponent<Slider>();
        Make("SoundTest", 0, 0).AddComponent<TrySounds>();
        // The floor spans x from -3 to 3 with its top at y = -4. The bottle's body is 1.2 high and
        // centred at -3.4, so it rests with its bottom at -4, where its feet child sits.
        Floor(0, -4, 6);
        GameObject bottle = Body("MenuBottle", 0, -3.4f, 0.5f, 1.2f);
        bottle.AddComponent<Animator>();
        // FieldInfo.SetValue applies no implicit conversion, so the mask is cast to LayerMask
        // here; a boxed int would make the assignment throw.
        Add<bottleJumpAnim>(bottle, ("whatIsGround", (LayerMask)(1 << GroundLayer)), ("feetPos", Make("MenuBottleFeet", 0, -4, bottle).transform), ("feetRadius", 0.1f));
    }

    /// <summary>
    /// One floor walked to the right from the start, with a deep drop at its left end.
    /// </summary>
    private static void Level()
    {
        LayerMask ground = 1 << GroundLayer;
        // The main floor runs from x = -4 to 50 with its top at y = 0. The lower one runs from x =
        // -20 to -4 with its top at y = -8.
        Floor(23, 0, 54);
        Floor(-12, -8, 16);
        Audio("AstralProjection", "bubble", "open", "pick", "step1", "step2", "CanCrush");
        Add<musicLevel>(Make("Music", 0, 0), ("song", "AstralProjection"));

        // Engine.Prefab pulls these templates out of the scene, so they get no frame messages and
        // are only copied by Instantiate. Both players share one jump particle template, and the
        // cap's tag set afterwards still counts because Prefab returns the same object.
        GameObject jumpParticles = Engine.Prefab(Particles("JumpParticles").gameObject);
        ParticleSystem crushParticles = Particles("CrushParticles");
        Engine.Prefab(crushParticles.gameObject);
        GameObject capPrefab = Engine.Prefab(Body("Cap", 0, 0, 0.3f, 0.3f));
        capPrefab.tag = "Cap";
        Add<CapController>(capPrefab, ("speed", 4f));

        // A body of height h is centred at h / 2 so it stands on the floor top at y = 0. The can
        // (h = 1) is centred at 0.5 and the bottle (h = 1.2) at 0.6, the same heights as CanStart
        // and BottleStart below.
        GameObject can = Player("Can", 0, 1, "CanPlayer", 9);
        GameObject bottle = Player("Bottle", -1.5f, 1.2f, "BottlePlayer", BottleLayer);
        Add<CanAbility>(can, ("headPos", Make("CanHead", 0, 1, can).transform), ("headRadius", 0.2f), ("whatIsHead", (LayerMask)(1 << BottleLayer)), ("bottleRb", bottle.GetComponent<Rigidbody2D>()), ("CrushPS", crushParticles));
        Add<CanMovement>(can, ("acc", 20f), ("ready2stop", 20f), ("jumpForce", 7f), ("jumpParticles", jumpParticles), ("feetPos", Make("CanFeet", 0, 0, can).transform), ("feetRadius", 0.1f), ("whatIsGround", ground));
        Add<BottleController>(bottle, ("acc", 20f), ("ready2stop", 20f), ("jumpForce", 7f), ("jumpParticles", jumpParticles), ("feetPos", Make("BottleFeet", -1.5f, 0, bottle).transform), ("feetRadius", 0.1f), ("whatIsGround", ground), ("breakingVelocity", -12f));
        GameObject cap = Make("BottleCap", -1.2f, 1.4f, bottle);
        GameObject charging = Particles("ChargingParticles").gameObject;
        // Starts inactive, so Engine.Active returns none of its components until it is switched
        // on.
        charging.SetActive(false);
        BottleAbility ability = Add<BottleAbility>(bottle, ("cap", cap), ("capPrefab", capPrefab), ("ParticleCharging", charging));
        ability.capTransform = cap.transform;
        ability.bodyTransform = bottle.transform;

        GameObject ring = Make("Ring", 0, 0);
        // The ring's Image is the one whose fill Program's status line reports.
        Add<GameManager>(Make("GameManager", 0, 0), ("bottle", bottle), ("can", can), ("bottle_start", Make("BottleStart", -1.5f, 0.6f).transform), ("can_start", Make("CanStart", 0, 0.5f).transform),
            ("FxHolder", ring.AddComponent<RectTransform>()), ("CircleImg", ring.AddComponent<Image>()), ("fxPS", Particles("ResetFx")));
        GameObject camera = Make("Camera", 0, 1);
        camera.AddComponent<Camera>();
        Add<MultipleTargetCamera>(camera, ("targets", new List<Transform> { can.transform, bottle.transform }), ("offset", new Vector3(0, 1, -10)), ("maxZoom", 5f), ("minZoom", 10f), ("zoomLimiter", 20f));

        Add<ShootingTutorial>(Zone("Tutorial", 3, 2, 2), ("ShootingText", Text("ShootingText")));
        Button platformButton = Add<Button>(Zone("PlatformButton", 8, 1, 2), ("TextActivate", Text("PlatformPrompt")));
        GameObject platform = Make("Platform", 6, 5);
        Box(platform, 2, 0.3f, false);
        Add<MovingPlatform>(platform, ("speed", 2f), ("points", new[] { Make("PointA", 6, 5).transform, Make("PointB", 10, 5).transform }), ("ButtonScript", platformButton.gameObject));
        Add<DoorOpening>(Make("Door", 11, 1), ("aux", Make("DoorTarget", 11, 3).transform), ("speed", 2f));
        GameObject barrier = Make("Barrier", 15, 1);
        Box(barrier, 0.3f, 2, false);
        Add<ButtonCap>(Zone("CapButton", 14, 1, 0.5f), ("collider", barrier));
        Add<ButtonCap_Bars>(Make("CapBarsSwitch", 16, 0), ("anim_bars", Bars("CapBars", 16)));
        Button buttonA = Add<Button>(Zone("ButtonA", 19, 0.6f, 2), ("TextActivate", Text("PromptA")));
        Button buttonB = Add<Button>(Zone("ButtonB", 20.5f, 0.6f, 2), ("TextActivate", Text("PromptB")));
        Add<multipleButt>(Make("Stage3", 22, 0), ("button1Activated", buttonA.gameObject), ("button2Activated", buttonB.gameObject), ("animBars", Bars("Stage3Bars", 22)));

        GameObject plates = Make("Plates", 26, 0);
        Add<WhiteButtonController>(plates, ("maxButtons", 2), ("anim", Bars("PlateBars", 28)));
        Add<WhiteButton3>(Plate("Plate3", 25.5f, plates), ("anim_bars", Bars("Plate3Bars", 24)));
        Add<WhiteButton>(Plate("CapPlate", 27, plates), ("cap", true));
        // Array order sets button1 to button3 for both switches below. Button1, at x = 35.5, is
        // where the box starts: its trigger (y 0 to 0.4) overlaps the box's body (y 0 to 1).
        HoldingGreenButton[] green = { Green("Green1", 35.5f), Green("Green2", 31.5f), Green("Green3", 33) };
        Add<OpenbarsLvl3>(Make("GreenSwitch", 37, 0), ("button1", green[0]), ("button2", green[1]), ("button3", green[2]), ("anim_bars", Bars("GreenBars", 37)));
        Add<OpenBarBox>(Make("BoxSwitch", 38, 0), ("button1", green[0]), ("button2", green[1]), ("button3", green[2]), ("anim_bar", Bars("BarBox", 38)));
        GameObject box = Body("Box", 35.5f, 0.5f, 1, 1);
        box.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeRotation;
        // The box now has two colliders: the solid 1 by 1 body from Body and this wider 2 by 1.2
        // trigger.
        Box(box, 2, 1.2f, true);
        box.AddComponent<PushingBox>();

        Add<FinalTrigger>(Zone("FinalTrigger", 41, 4, 2), ("anim_bars", Bars("ExitBars", 43)));
        GameObject finalBars = Zone("FinalBars", 41, 4, 2);
        finalBars.AddComponent<Animator>();
        finalBars.AddComponent<FinalBars>();
        Zone("Exit", 48, 1, 2).AddComponent<Changelvl>().gameObject.tag = "Changelvl";
    }

    private static GameObject Make(string name, float x, float y, GameObject parent = null)
    {
        var made = new GameObject(name);
        // Coordinates are given as absolute values even for children. For example, CanFeet is
        // placed at (0, 0) under a can centred at (0, 0.5).
        made.transform.parent = parent?.transform;
        made.transform.position = new Vector3(x, y);
        return made;
    }

    /// <summary>
    /// Adds a component and sets its fields by name, as a scene file does.
    /// </summary>
    private static T Add<T>(GameObject target, params (string field, object value)[] fields) where T : Component, new()
    {
        T component = target.AddComponent<T>();
        foreach (var (field, value) in fields)
        {
            // GetField finds fields declared on T and public inherited ones, but not private
            // fields of a base class. An unknown name gives null and SetValue then throws. The
            // value must already be of a type assignable to the field.
            typeof(T).GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, value);
        }
        return component;
    }

    private static void Box(GameObject target, float width, float height, bool trigger)
    {
        BoxCollider2D box = target.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
    }

    private static GameObject Body(string name, float x, float y, float width, float height)
    {
        GameObject body = Make(name, x, y);
        body.AddComponent<Rigidbody2D>();
        Box(body, width, height, false);
        return body;
    }

    private static GameObject Player(string name, float x, float height, string childTag, int layer)
    {
        GameObject player = Body(name, x, height / 2, 0.6f, height);
        player.tag = "Player";
        player.layer = layer;
        player.AddComponent<Animator>();
        GameObject reach = Make(name + "Reach", x, height / 2, player);
        reach.tag = childTag;
        Box(reach, 0.6f, height, true);
        return player;
    }

    private static void Floor(float x, float top, float width)
    {
        GameObject floor = Make("Ground", x, top - 0.5f);
        floor.tag = "Ground";
        floor.layer = GroundLayer;
        Box(floor, width, 1, false);
    }

    private static GameObject Zone(string name, float x, float width, float height)
    {
        // Centred at height / 2, so the trigger rises from the floor top at y = 0. For example,
        // Zone("Tutorial", 3, 2, 2) covers x from 2 to 4 and y from 0 to 2.
        GameObject zone = Make(name, x, height / 2);
        Box(zone, width, height, true);
        return zone;
    }

    private static GameObject Plate(string name, float x, GameObject parent)
    {
        GameObject plate = Make(name, x, 0.2f, parent);
        Box(plate, 0.6f, 0.4f, true);
        plate.AddComponent<Animator>();
        return plate;
    }

    private static HoldingGreenButton Green(string name, float x) => Zone(name, x, 0.6f, 0.4f).AddComponent<HoldingGreenButton>();

    private static Animator Bars(string name, float x) => Make(name, x, 1).AddComponent<Animator>();

    private static TextMeshProUGUI Text(string name) => Make(name, 0, 0).AddComponent<TextMeshProUGUI>();

    private static ParticleSystem Particles(string name) => Make(name, 0, 0).AddComponent<ParticleSystem>();

    private static AudioManager Audio(params string[] names)
    {
        GameObject holder = Make("AudioManager", 0, 0);
        AudioManager audio = holder.AddComponent<AudioManager>();
        audio.sounds = names.Select(name =>
        {
            Sound sound = holder.AddComponent<Sound>();
            sound.name = name;
            sound.clip = new AudioClip { name = name };
            sound.volume = 1;
            sound.pitch = 1;
            // Only AstralProjection loops. Each name gets its own Sound component on the holder
            // and a blank clip carrying that name.
            sound.loop = name == "AstralProjection";
            return sound;
        }).ToArray();
        return audio;
    }
}
