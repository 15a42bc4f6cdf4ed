// The scripts made for a level's objects, each put into the level it belongs to in its plainest
// working form: only what the scripts find by name or tag, bind through public fields or reach by
// child index. A script with a Reset is reset with the level: its object is tagged Reset and its
// ResetCode's UE1 calls it. A trigger that sets something off is a SetThingsUp OnTrigger, tagged
// SomeTrigger. Placeholders for art and sound.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class LevelMechanics
{
    /// <summary>
    /// Adds the mechanics of the level with this build index (none for most levels).
    /// </summary>
    public static void Add(int level)
    {
        switch (level)
        {
            case 3: Pier(); break;
            case 7: Seesaw(); break;
            case 8: Beach(); break;
            case 9: Harbour(); break;
            case 10: Crowd(); break;
            case 14: Lasers(); break;
            case 15: Facility(); break;
            case 16: Lift(); break;
            case 17: Platforms(); break;
            case 19: Sheep(); break;
            case 23: Forest(); break;
            case 24: Seagulls(); break;
            case 25: Cars(); break;
            case 27: Rooftop(); break;
            case 28: Tower(); break;
            case 29: LongStilts(); break;
            case 30: Octagon(); break;
            case 36: DeepWater(); break;
            case 37: CyberWorld(); break;
        }
    }

    /// <summary>
    /// A plank a box knocks on, boards the stilts step on (layer 13: wood) and the sea under the
    /// pier, which splashes for the first thing that falls in.
    /// </summary>
    private static void Pier()
    {
        Sound(Solid("Plank", new Vector3(2f, 0f, -12f)), "Audio_Plank").gameObject.AddComponent<CollisionSoundPlank>();
        Solid("Cube1", new Vector3(2f, 1f, -12f)).AddComponent<Rigidbody>();
        Solid("Boards", new Vector3(0f, -0.5f, -10f)).layer = 13;
        Sound(Water("Sea", "Splash", out _), "Audio_Splash").gameObject.AddComponent<CollisionSoundWater>();
    }

    /// <summary>
    /// A seesaw that rights itself and creaks as it turns; its board thuds on the ground.
    /// </summary>
    private static void Seesaw()
    {
        GameObject seesaw = Obj("Seesaw", new Vector3(0f, 0f, -15f));
        seesaw.transform.eulerAngles = new Vector3(15f, 0f, 0f);
        Rigidbody rb = seesaw.AddComponent<Rigidbody>();
        seesaw.AddComponent<StayUpright>();
        RBAudio creak = seesaw.AddComponent<RBAudio>();
        Sound(seesaw, "Audio_Creak");
        creak.RotSound = true;
        creak.SoundAmp = 0.02f;
        GameObject board = Obj("Board", null, seesaw.transform);
        board.AddComponent<BoxCollider>();
        Sound(board, "Audio_Thud");
        CollisionSound thud = board.AddComponent<CollisionSound>();
        thud.RB = rb;
        thud.VolByRot = true;
        thud.divVal = 6f;
        thud.PrintColl = true;
        Solid("Ground", new Vector3(0f, -1f, -15f));
    }

    /// <summary>
    /// The ocean (water: a fall in loses) splashes the first time the torso enters it; the splash
    /// goes to the object named Guy.
    /// </summary>
    private static void Beach()
    {
        Sound(Water("Ocean", "Splash", out _), "Audio_Splash").gameObject.AddComponent<CollisionSoundOcean>();
        Obj("Guy", new Vector3(0f, -12f, -25f));
    }

    /// <summary>
    /// The harbour water: SplashCode moves Splash_Main (particles and sound) to where the torso
    /// enters and splashes it by the Fella's speed, the sound once per attempt.
    /// </summary>
    private static void Harbour()
    {
        GameObject splash;
        Water("Harbour", "Splash_Main", out splash).AddComponent<SplashCode>();
        Sound(splash, "Audio_Splash");
    }

    /// <summary>
    /// A spectator CrowdCode dresses by child index (1 to 4 the animated parts, each with its Image
    /// at child 0), and a mascot that dances through the intro (RandomAnim).
    /// </summary>
    private static void Crowd()
    {
        AnimationClip[] clips = { LevelScenes.Clip("Cheer", 30f), LevelScenes.Clip("Clap", 30f), LevelScenes.Clip("Wave", 30f), LevelScenes.Clip("Sit", 30f) };
        GameObject fan = Obj("Spectator", new Vector3(-6f, 0f, -20f));
        Obj("Shadow", null, fan.transform);
        foreach (string part in new[] { "Torso", "Arms", "Head", "Hands" })
        {
            Animation a = LevelScenes.Anim(part, fan.transform, clips);
            Obj("Image", null, a.transform).AddComponent<Image>();
        }
        CrowdCode crowd = fan.AddComponent<CrowdCode>();
        crowd.Torso = Sprites("Torso");
        crowd.Arms = Sprites("Arms");
        crowd.Head = Sprites("Head");
        crowd.Hands = Sprites("Hands");
        crowd.SkinCols = new[] { new Color(1f, 0.8f, 0.6f), new Color(0.5f, 0.3f, 0.2f) };
        crowd.ClothesCols = new[] { new Color(1f, 0f, 0f), new Color(0f, 0f, 1f), new Color(0f, 0.5f, 0f) };
        crowd.animclips = clips;
        crowd.PlayAnims = true;

        RandomAnim mascot = LevelScenes.Anim("Mascot", null, clips).gameObject.AddComponent<RandomAnim>();
        mascot.animclips = clips;
        mascot.StopAfterIntro = true;
    }

    /// <summary>
    /// The laser: the torso or head entering it loses the level and dissolves the Fella.
    /// </summary>
    private static void Lasers()
    {
        GameObject laser = Trigger("Laser", new Vector3(0f, 1f, -20f));
        Sound(laser, "Audio_Zap");
        LaserCode code = laser.AddComponent<LaserCode>();
        code.TeleportMat = new Material("Teleport");
        OnReset(laser, code.Reset);
    }

    /// <summary>
    /// The teleporter: its exit (SetThingsUp OnTrigger) dissolves the Fella away with a particle
    /// blast, saves a better time and loads NextScene (empty: the next level). An Iron run has no
    /// exit (LvlIronFella) and ends at the finish line like any other level.
    /// </summary>
    private static void Facility()
    {
        GameObject pad = Obj("Teleporter", new Vector3(0f, 0f, -30f));
        LvlFacility facility = pad.AddComponent<LvlFacility>();
        facility.TeleportMat = new Material("Teleport");
        pad.AddComponent<ParticleSystem>();
        ParticleCode particles = pad.AddComponent<ParticleCode>();
        particles.emission = 500f;
        OnReset(pad, facility.Reset);
        GameObject exit = OnEnter("Exit", new Vector3(0f, 1f, -30f), facility.EndLevel, () => particles.ParticleBlast(2f));
        pad.AddComponent<LvlIronFella>().UE1.AddPersistentListener(() => exit.SetActive(false));
    }

    /// <summary>
    /// A lift going between its two nodes (Platform).
    /// </summary>
    private static void Lift()
    {
        Platform lift = Solid("Lift", new Vector3(3f, 0f, -10f)).AddComponent<Platform>();
        lift.speed = 0.05f;
        lift.Node1 = Obj("Node1", new Vector3(3f, 0f, -10f)).transform;
        lift.Node2 = Obj("Node2", new Vector3(3f, 5f, -10f)).transform;
    }

    /// <summary>
    /// Moving platforms, each on its own line along z: Mover (PlatformMove) creeps off when a stilt
    /// hits it and shows the SideArrows for a second; Shuttle, Slider and Glider (PlatformMove2,
    /// PlatformMove3, PlatformMoveTransform) go 4 forward and back, pausing 1 s at each end; the
    /// Spinner turns while playing, and the Blimp drifts through the intro and is stopped by the
    /// level's reset (MoveCode).
    /// </summary>
    private static void Platforms()
    {
        GameObject mover = Body("Mover", new Vector3(-4f, 0f, -10f));
        PlatformMove move = mover.AddComponent<PlatformMove>();
        OnReset(mover, move.Reset);
        LevelScenes.Txt("SideArrows", null, "<  A   D  >");

        GameObject shuttle = Body("Shuttle", new Vector3(-2f, 0f, -10f));
        PlatformMove2 move2 = shuttle.AddComponent<PlatformMove2>();
        move2.speed = 2f;
        move2.HowFar = 4f;
        move2.pauseTime = 1f;
        OnReset(shuttle, move2.Reset);

        GameObject slider = Body("Slider", new Vector3(2f, 0f, -10f));
        PlatformMove3 move3 = slider.AddComponent<PlatformMove3>();
        move3.divspeed = 2f;
        move3.therePos = new Vector3(0f, 0f, 4f);
        move3.pauseTime = 1f;
        OnReset(slider, move3.Reset);

        PlatformMoveTransform glide = Solid("Glider", new Vector3(4f, 0f, -10f)).AddComponent<PlatformMoveTransform>();
        glide.speed = 2f;
        glide.HowFar = 4f;
        glide.pauseTime = 1f;

        MoveCode spin = Solid("Spinner", new Vector3(0f, 0f, -16f)).AddComponent<MoveCode>();
        spin.Rot = new Vector3(0f, 90f, 0f);
        spin.OnlyOnPlaying = true;
        MoveCode blimp = Obj("Blimp", new Vector3(-20f, 15f, -20f)).AddComponent<MoveCode>();
        blimp.Move = new Vector3(2f, 0f, 0f);
        OnReset(blimp.gameObject, blimp.Reset);
    }

    /// <summary>
    /// A sheep that bleats and jumps when the level is lost.
    /// </summary>
    private static void Sheep()
    {
        SheepCode sheep = Sound(Obj("Sheep", new Vector3(5f, 0f, -15f)), "Audio_Baa").gameObject.AddComponent<SheepCode>();
        sheep.anim = sheep.gameObject.AddComponent<Animation>();
        sheep.anim.clip = LevelScenes.Clip("Sheep_Jump", 1f);
    }

    /// <summary>
    /// A low branch that knocks the hat off (any trigger HatCode does not list), and an owl that
    /// hoots as the Fella passes (AudioTrigger).
    /// </summary>
    private static void Forest()
    {
        Trigger("Branch", new Vector3(0f, 3f, -15f));
        GameObject owl = Trigger("Owl", new Vector3(0f, 1f, -10f));
        owl.tag = "AudioTrigger";
        Sound(owl, "Audio_Hoot").gameObject.AddComponent<AudioTrigger>();
    }

    /// <summary>
    /// The seagull spawner scatters Options_Seagulls seagulls (40 unset) under its parent.
    /// </summary>
    private static void Seagulls()
    {
        GameObject gull = Obj("Seagull", null);
        Engine.MakeAsset(gull);
        ObjectSpawner spawner = Obj("Spawner", null, Obj("Seagulls", null).transform).AddComponent<ObjectSpawner>();
        spawner.TheObject = gull;
        spawner.Area = new Vector3(30f, 5f, 0f);
        spawner.AreaOffset = new Vector3(0f, 15f, 0f);
        spawner.Zpos = -30f;
    }

    /// <summary>
    /// A car crossing the road (MoveCode) throws the Fella it meets (tag Car); it is gone past x 60
    /// (DestroyThis), or at the road's end (KillEverything).
    /// </summary>
    private static void Cars()
    {
        GameObject car = Trigger("Car", new Vector3(-20f, 0f, -15f));
        car.tag = "Car";
        Sound(car, "Audio_Honk");
        car.AddComponent<MoveCode>().Move = new Vector3(4f, 0f, 0f);
        car.AddComponent<DestroyThis>().PosX = 60f;
        Trigger("RoadEnd", new Vector3(50f, 0f, -15f)).AddComponent<KillEverything>();
    }

    /// <summary>
    /// The roof's edge (SetThingsUp OnTrigger) throws the Fella off and fades in, once a fade.
    /// </summary>
    private static void Rooftop()
    {
        LvlRooftop roof = Obj("Rooftop", null).AddComponent<LvlRooftop>();
        OnEnter("RoofEdge", new Vector3(0f, 0f, -30f), roof.EndLevel);
    }

    /// <summary>
    /// A camera zone (its child 0 the camera's new offset), a camera collider that ignores the
    /// wall and, after a first touch, the Fella's parts (IgnoreCollisions), a telescope to look
    /// through with the mouse, a noticeboard the pad's left stick scrolls, and a ledge that feels
    /// what stands on it (StiltCollider).
    /// </summary>
    private static void Tower()
    {
        GameObject zone = Trigger("CamZone", new Vector3(0f, 0f, -15f));
        zone.tag = "CamZone";
        Obj("CamPos", null, zone.transform).transform.localPosition = new Vector3(0f, 6f, 10f);

        IgnoreCollisions ignore = Solid("CamCollider", new Vector3(0f, 2.5f, 6f)).AddComponent<IgnoreCollisions>();
        ignore.Colliders = new Collider[] { Solid("Wall", new Vector3(0f, 0f, 5f)).GetComponent<BoxCollider>() };
        ignore.IgnoreTag = "PlayerPart";

        Obj("Telescope", new Vector3(2f, 20f, -20f)).AddComponent<MouseLook>();
        RectTransform content = LevelScenes.Rect("Content", LevelScenes.Rect("Noticeboard", null));
        content.sizeDelta = new Vector2(200f, 600f);
        LevelScenes.Txt("Text", content, "Tower rules: no running, no stilts on the stairs, mind the wind.");
        content.parent.gameObject.AddComponent<ScrollContent>().RT = content;

        Solid("Ledge", new Vector3(0f, 10f, -25f)).AddComponent<StiltCollider>();
    }

    /// <summary>
    /// Long stilts for every start (LvlLongStilts).
    /// </summary>
    private static void LongStilts()
    {
        LvlLongStilts stilts = Obj("LongStilts", null).AddComponent<LvlLongStilts>();
        stilts.ExtraStiltLength = new GameObject[2];
        OnReset(stilts.gameObject, stilts.Reset);
    }

    /// <summary>
    /// The octagon spins on its hinge (OctagonCode); the pole shows at the start line and the extra
    /// pole while playing; a trigger speeds the hinge motor up and the level's reset slows it.
    /// </summary>
    private static void Octagon()
    {
        GameObject octagon = Obj("Octagon", new Vector3(0f, 0f, -20f));
        octagon.AddComponent<Rigidbody>();
        HingeJoint hinge = octagon.AddComponent<HingeJoint>();
        hinge.useMotor = true;
        hinge.motor = new JointMotor { targetVelocity = 5f, force = 500000f };
        octagon.AddComponent<OctagonCode>();

        LvlOctagon lvl = Obj("OctagonLevel", null).AddComponent<LvlOctagon>();
        Sound(lvl.gameObject, "Audio_SpeedUp");
        lvl.rotate = octagon;
        lvl.Pole = Solid("Pole", new Vector3(0f, 0f, -10f));
        lvl.PoleExtra = Solid("PoleExtra", new Vector3(0f, 0f, -10f));
        lvl.PoleExtra.SetActive(false);
        OnReset(lvl.gameObject, lvl.SpeedReset);
        OnEnter("SpeedUpZone", new Vector3(0f, 0f, -15f), lvl.SpeedUp);
    }

    /// <summary>
    /// Water stilts for every start (LvlWater).
    /// </summary>
    private static void DeepWater()
    {
        LvlWater water = Obj("DeepWater", null).AddComponent<LvlWater>();
        water.StiltPart = new GameObject[2];
        OnReset(water.gameObject, water.Reset);
    }

    /// <summary>
    /// The Fella in the cyber world's material, from the start of play and after each reset.
    /// </summary>
    private static void CyberWorld()
    {
        LvlCyberworld cyber = Obj("CyberWorld", null).AddComponent<LvlCyberworld>();
        cyber.CustomMat = new Material("Cyber");
        OnReset(cyber.gameObject, cyber.Reset);
    }

    private static GameObject Obj(string name, Vector3? position, Transform parent = null)
    {
        GameObject go = LevelScenes.Obj(name, parent);
        if (position != null)
        {
            go.transform.position = position.Value;
        }
        return go;
    }

    /// <summary>
    /// An object with a box collider.
    /// </summary>
    private static GameObject Solid(string name, Vector3 position)
    {
        GameObject go = Obj(name, position);
        go.AddComponent<BoxCollider>();
        return go;
    }

    /// <summary>
    /// A platform moved through its kinematic Rigidbody.
    /// </summary>
    private static GameObject Body(string name, Vector3 position)
    {
        GameObject go = Solid(name, position);
        go.AddComponent<Rigidbody>().isKinematic = true;
        return go;
    }

    private static GameObject Trigger(string name, Vector3 position)
    {
        return LevelScenes.Trigger<BoxCollider>(name, "Untagged", position).gameObject;
    }

    private static AudioSource Sound(GameObject go, string clip)
    {
        AudioSource a = go.AddComponent<AudioSource>();
        a.clip = new AudioClip(clip);
        return a;
    }

    /// <summary>
    /// A water trigger (tag Water), and the splash particles it finds by name.
    /// </summary>
    private static GameObject Water(string name, string splashName, out GameObject splash)
    {
        GameObject water = LevelScenes.Trigger<BoxCollider>(name, "Water", new Vector3(0f, -12f, -25f)).gameObject;
        water.GetComponent<BoxCollider>().center = new Vector3(0f, 1f, 0f);
        splash = Obj(splashName, null);
        splash.AddComponent<ParticleSystem>();
        return water;
    }

    private static Sprite[] Sprites(string part)
    {
        return new[] { new Sprite(part + "1"), new Sprite(part + "2") };
    }

    /// <summary>
    /// Resets with the level: tagged Reset, its ResetCode puts it back where it started, keeps it
    /// kinematic and calls reset.
    /// </summary>
    private static void OnReset(GameObject go, UnityAction reset)
    {
        go.tag = "Reset";
        ResetCode code = go.AddComponent<ResetCode>();
        code.ResetPos = true;
        code.ResetRot = true;
        code.Kinematic = true;
        code.UE1.AddPersistentListener(reset);
    }

    /// <summary>
    /// A trigger that calls each action when anything enters it (SetThingsUp OnTrigger).
    /// </summary>
    private static GameObject OnEnter(string name, Vector3 position, params UnityAction[] calls)
    {
        GameObject go = LevelScenes.Trigger<BoxCollider>(name, "SomeTrigger", position).gameObject;
        SetThingsUp s = go.AddComponent<SetThingsUp>();
        s.OnTrigger = true;
        foreach (UnityAction a in calls)
        {
            s.UE1.AddPersistentListener(a);
        }
        return go;
    }
}
