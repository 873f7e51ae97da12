/*
 * Builds the Forest scene in code and wires every reference between its scripts, so a host can
 * drive it without a scene file. The constructor opens the scene first, then creates objects, adds
 * components and sets fields: public ones directly, private ones through Set by reflection. The
 * readonly fields give the host the pieces it drives and inspects. Look, Stick and ReleaseStick
 * feed touch events to the two joysticks, while Yaw, Pitch and Display turn transforms and digit
 * materials into readable numbers.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Builds the hunting scene in code, as its scene file would: the objects, their components and the
/// values the inspector sets, private [SerializeField] fields included.
/// </summary>
public class HuntScene
{
    /// <summary>
    /// The scene name is also the suffix of the woodcock PlayerPrefs keys that the host reads back.
    /// </summary>
    public const string Name = "Forest";
    public static readonly Vector3 PlayerStart = new Vector3(155, 3.5f, 545.8f);
    /// <summary>
    /// Any press point works, because MoveController only uses position minus pressPosition over
    /// its radius of 100. An offset of (0, 50) reads as (0, 0.5), and (0, 100) reaches length 1,
    /// where IsRun turns true.
    /// </summary>
    static readonly Vector2 StickCentre = new Vector2(150, 150);

    public readonly GameObject player;
    public readonly CharacterController controller;
    public readonly AudioSource footsteps;
    public readonly MoveScript move;
    public readonly Camera camera;
    public readonly FPCamera look;
    public readonly WeaponScopedController scope;
    public readonly UncertrainJoystick lookArea;
    public readonly MoveController moveStick;
    public readonly CanvasGroup overlay;
    public readonly BoarSpawnScript boarSpawn;
    public readonly GameObject[] gooseControls;
    public readonly Renderer water;
    public readonly WoodcockSpawnScript woodcockSpawn;
    public readonly Renderer tens, units;
    public readonly LookAtPersonage sign;
    public readonly MoveAI patrol;

    public HuntScene()
    {
        // LoadScene empties the engine's object list, so it has to run before any object is made
        // or those objects would drop out of the frame loop.
        Engine.LoadScene(Name);

        lookArea = new GameObject("LookArea").AddComponent<UncertrainJoystick>();
        moveStick = new GameObject("MoveJoystick").AddComponent<MoveController>();

        GameObject fader = new GameObject("ScreenFader");
        overlay = fader.AddComponent<CanvasGroup>();
        overlay.alpha = 0;
        fader.AddComponent<ScreenFader>().overlay = overlay;

        boarSpawn = new GameObject("BoarSpawn").AddComponent<BoarSpawnScript>();
        // The boars are made before the first frame because BoarSpawnScript.Start records its
        // children's positions then, and Restore returns them there.
        Child(boarSpawn.gameObject, "Boar", new Vector3(200, 1, 600));
        Child(boarSpawn.gameObject, "Boar", new Vector3(230, 1, 640));

        GameObject goose = new GameObject("GooseController");
        gooseControls = new[] { Child(goose, "GooseShootButton", Vector3.zero), Child(goose, "GooseCallButton", Vector3.zero) };
        foreach (GameObject control in gooseControls) control.SetActive(false);
        goose.AddComponent<GooseController>().controls = gooseControls;

        // The player looks along -x at the start (FPCamera's angle 270): the water, then the goose area, lie ahead.
        GameObject waterObject = Box("WaterBasicDaytime", new Vector3(130, 0, 545.8f), new Vector3(10, 10, 40));
        // Centred at x 105, beyond the water at x 130 as seen from the start at x 155.
        Box("GooseSpawn", new Vector3(105, 0, 545.8f), new Vector3(10, 10, 40));
        water = waterObject.AddComponent<Renderer>();
        water.materials = new[] { new Material { name = "Water" } };
        waterObject.AddComponent<ScrollingUVs>().uvAnimationRate = new Vector2(0.1f, 0.05f);

        player = new GameObject("Player");
        player.transform.position = PlayerStart;
        player.transform.rotation = Quaternion.Euler(0, 270, 0);
        controller = player.AddComponent<CharacterController>();
        controller.height = 7;
        footsteps = player.AddComponent<AudioSource>();
        GameObject cameraObject = Child(player, "Camera", new Vector3(0, 2.5f, 0));
        camera = cameraObject.AddComponent<Camera>();
        look = cameraObject.AddComponent<FPCamera>();
        scope = Child(cameraObject, "Weapon", new Vector3(0.3f, -0.3f, 0.5f)).AddComponent<WeaponScopedController>();
        move = player.AddComponent<MoveScript>();

        look.virtualJoystick = lookArea;
        look.scopedController = scope;
        scope.weaponCamera = camera;
        scope.moveScript = move;
        move.moveController = moveStick;
        move.cameraController = lookArea;
        move.gooseController = goose.GetComponent<GooseController>();
        move.weaponScopedController = scope;
        move.screenFader = fader.GetComponent<ScreenFader>();
        move.boarSpawnScript = boarSpawn;
        // Private serialized fields of MoveScript cannot be assigned directly, so Set writes them
        // with the values the inspector would hold.
        Set(move, "m_StickToGroundForce", 10f);
        Set(move, "m_GravityMultiplier", 2f);
        Set(move, "m_StepInterval", 5f);
        Set(move, "m_FootstepSounds", new[] { new AudioClip { name = "Step0" }, new AudioClip { name = "Step1" }, new AudioClip { name = "Step2" } });
        Set(move, "isWalk", true);
        Set(move, "walkSpeed", 3f);
        Set(move, "runSpeed", 6f);

        // MakePrefab takes the object and its children out of the engine's list, so the frame loop
        // never starts or updates this template itself.
        GameObject prefab = Engine.MakePrefab(new GameObject("Woodcock"));
        prefab.AddComponent<BirdFlyingScript>();

        // Child 0 and 1 show the live count's digits, child 2 is the sign that turns to the player, child 3
        // holds the ten spawn points.
        GameObject spawner = new GameObject("WoodcockSpawn");
        spawner.transform.position = new Vector3(170, 0, 560);
        tens = Child(spawner, "NumberDecimal", new Vector3(-0.5f, 3, 0)).AddComponent<Renderer>();
        units = Child(spawner, "NumberHunderet", new Vector3(0.5f, 3, 0)).AddComponent<Renderer>();
        sign = Child(spawner, "Sign", Vector3.zero).AddComponent<LookAtPersonage>();
        sign.player = player;
        GameObject points = Child(spawner, "SpawnPoints", Vector3.zero);
        // Ten points on a circle of radius 120 about local x 130, z 130, placed 36 degrees apart
        // and each 1.5 higher than the last. Point 0 sits at (250, 35, 130) and point 5 at about
        // (10, 42.5, 130).
        for (int i = 0; i < 10; i++)
        {
            float angle = i * 36 * Mathf.Deg2Rad;
            Child(points, "SpawnPoint", new Vector3(130 + 120 * (float)System.Math.Cos(angle), 35 + i * 1.5f, 130 + 120 * Mathf.Sin(angle)));
        }
        woodcockSpawn = spawner.AddComponent<WoodcockSpawnScript>();
        Set(woodcockSpawn, "birdPrefab", prefab);
        woodcockSpawn.weaponController = scope;
        woodcockSpawn.numberDecimal = tens.gameObject;
        woodcockSpawn.numberHunderet = units.gameObject;
        woodcockSpawn.mats = new Material[10];
        // Display strips the five letters of "Digit" with Substring(5), so Digit7 reads as 7. The
        // tens digit is added only while its object is active: units Digit4 reads 4 alone, or 14
        // with tens Digit1 shown.
        for (int i = 0; i < 10; i++) woodcockSpawn.mats[i] = new Material { name = "Digit" + i };

        // GameClock's Start hands the spawner the wall-clock start time, and its Update ticks the
        // spawner once for each second of scene time after that.
        new GameObject("GameClock").AddComponent<GameClock>().woodcockSpawn = woodcockSpawn;
        patrol = new GameObject("Patrol").AddComponent<MoveAI>();
    }

    /// <summary>A finger's drag across the look area.</summary>
    public void Look(float dx, float dy)
    {
        // Each call adds (dx, 0, dy) to the look area's running sum, so several calls before one
        // frame add up into a single turn.
        lookArea.OnDrag(new PointerEventData { delta = new Vector2(dx, dy) });
    }

    /// <summary>A finger that presses the move stick and holds it at this offset from its centre.</summary>
    public void Stick(float x, float y)
    {
        moveStick.OnDrag(new PointerEventData { pressPosition = StickCentre, position = StickCentre + new Vector2(x, y) });
    }

    public void ReleaseStick()
    {
        moveStick.OnPointerUp(new PointerEventData { pressPosition = StickCentre, position = StickCentre });
    }

    public static BirdFlyingScript[] Birds() => Object.FindObjectsOfType<BirdFlyingScript>();

    /// <summary>The live count that the woodcock display shows, as its digit materials read.</summary>
    public string Display() => (tens.gameObject.activeSelf ? tens.material.name.Substring(5) : "") + units.material.name.Substring(5);

    /// <summary>
    /// Compass angle of the forward vector: atan2(x, z) counts from +z towards +x, and adding 360
    /// before % 360 maps negative results into 0 to 360. For example, forward (-1, 0, 0) gives -90
    /// + 360 = 270.
    /// </summary>
    public static float Yaw(Transform transform) =>
        (float)((System.Math.Atan2(transform.forward.x, transform.forward.z) * 180 / System.Math.PI + 360) % 360);

    public float Pitch() => (float)(System.Math.Asin(camera.transform.forward.y) * 180 / System.Math.PI);

    static GameObject Child(GameObject parent, string name, Vector3 localPosition)
    {
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        child.transform.localPosition = localPosition;
        return child;
    }

    static GameObject Box(string name, Vector3 position, Vector3 size)
    {
        GameObject box = new GameObject(name);
        box.transform.position = position;
        box.AddComponent<Collider>().size = size;
        return box;
    }

    static void Set(object script, string field, object value)
    {
        // GetField finds public and private instance fields, but not private ones declared on a
        // base class. A wrong name makes it return null, and SetValue then throws
        // NullReferenceException.
        script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(script, value);
    }
}
