// Stand-ins for the game's Resources prefabs, registered before any scene loads: the Fella, the
// screen faders, the stilt add-ons, the level infos (Levels/0..41), the clothing items and the
// multiplayer level packs. Placeholders with names; no art.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Video;

public static partial class Prefabs
{
    /// <summary>
    /// The master mixer the faders and the levels' CurrentLevel share.
    /// </summary>
    public static AudioMixer Mixer;

    // Levels left out of Iron Fella: the menu, the first level (runs start at 2), two levels with
    // their own ends, the final cutscene.
    private static readonly int[] IronExcluded = { 0, 1, 27, 29, 41 };

    public static void Register()
    {
        Mixer = new AudioMixer("Master");

        // In numeric order: GameUI and LevelSelector index LoadAll("Levels") by build index.
        GameObject[] levels = new GameObject[42];
        for (int i = 0; i < levels.Length; i++)
        {
            levels[i] = Level(i);
            Resources.Add("Levels/" + i, levels[i]);
        }

        RegisterClothes();
        Resources.Add("Fella", Fella());
        Resources.Add("FadeToBlack", Fader("FadeToBlack", "GoToScene"));
        Resources.Add("FadeFromBlack", Fader("FadeFromBlack", "DestroyThis"));
        Resources.Add("StiltWater", new GameObject("StiltWater"));
        Resources.Add("ExtraStiltLength", new GameObject("ExtraStiltLength"));

        Resources.Add("MP/0", Pack("Two Steps|Två steg|Kaksi askelta|두 걸음|两步|Deux pas", levels, 2, 3));
        Resources.Add("MP/1", Pack("Five Walks|Fem promenader|Viisi kävelyä|다섯 걸음|五程|Cinq marches", levels, 4, 5, 6, 7, 8));
    }

    /// <summary>
    /// A level's info, its object named by its build index (MPSetup reads the index from the name).
    /// </summary>
    private static GameObject Level(int i)
    {
        GameObject go = new GameObject(i.ToString());
        LevelInfo info = go.AddComponent<LevelInfo>();
        string[] n = LevelScenes.Names[i].Split('|');
        info.NameENG = n[0];
        info.NameSWE = n[1];
        info.NameFIN = n[2];
        info.NameKOR = n[3];
        info.NameCHI = n[4];
        info.NameFRA = n[5];
        info.Vid = new VideoClip("Lvl" + i.ToString("00"));
        info.IFExclude = IronExcluded.Contains(i);
        return go;
    }

    private static GameObject Pack(string names, GameObject[] levels, params int[] pack)
    {
        string[] n = names.Split('|');
        GameObject go = new GameObject(n[0]);
        MPInfo mp = go.AddComponent<MPInfo>();
        mp.NameENG = n[0];
        mp.NameSWE = n[1];
        mp.NameFIN = n[2];
        mp.NameKOR = n[3];
        mp.NameCHI = n[4];
        mp.NameFRA = n[5];
        mp.Vid = new VideoClip("MP " + n[0]);
        mp.Levels = pack.Select(i => levels[i].GetComponent<LevelInfo>()).ToArray();
        return go;
    }

    /// <summary>
    /// ScreenFader with an Animator whose one clip calls endEvent at its end. It runs on unscaled
    /// time, so a fade started from the pause menu still ends.
    /// </summary>
    private static GameObject Fader(string name, string endEvent)
    {
        GameObject go = new GameObject(name);
        ScreenFader fader = go.AddComponent<ScreenFader>();
        fader.FadeIn = endEvent == "DestroyThis";
        fader.FadeOut = !fader.FadeIn;
        fader.mixerMaster = Mixer;
        Animator animator = go.AddComponent<Animator>();
        animator.clip = LevelScenes.Clip(name, 1f, endEvent);
        animator.unscaledTime = true;
        return go;
    }

    /// <summary>
    /// The level's player. Children in the order StiltCode.NewStart reads them: 0 Guy-Torso, 1
    /// Stilt-L, 2 Stilt-R, 3 the camera's LookAt target, 4 the sounds (wind, ouch, scream,
    /// strain). The GetDressed slots sit where GetDressed, HatCode and LvlCyberworld reach them:
    /// Guy-Torso/Guy-Head/Face (child 0) and Hat (child 1), the hat's grandparent with the head's
    /// capsule. Every part is on layer 17, which StiltCode's collisions ignore.
    /// </summary>
    private static GameObject Fella()
    {
        GameObject fella = new GameObject("Fella");
        fella.tag = "Player";
        Rigidbody body = fella.AddComponent<Rigidbody>();
        StiltCode sc = fella.AddComponent<StiltCode>();

        GameObject torso = Part("Guy-Torso", fella.transform, "PlayerPart");
        torso.AddComponent<CapsuleCollider>();
        GameObject shirt = Part("Shirt", torso.transform);
        shirt.AddComponent<MeshRenderer>();
        GameObject head = Part("Guy-Head", torso.transform, "PlayerPart");
        head.AddComponent<MeshRenderer>();
        head.AddComponent<CapsuleCollider>();
        GameObject face = Part("Face", head.transform);
        GameObject hat = Part("Hat", head.transform);
        hat.AddComponent<MeshRenderer>();
        GameObject neck = Part("Neck", torso.transform);
        GameObject pants = Part("Pants", torso.transform);
        pants.AddComponent<MeshRenderer>();
        GameObject shoes = Part("Shoes", torso.transform);
        GameObject stilts = Part("Stilts", torso.transform);

        Rigidbody left = Stilt("L", "1", fella.transform, body);
        Rigidbody right = Stilt("R", "2", fella.transform, body);
        foreach (Rigidbody stilt in new[] { left, right })
        {
            fella.AddComponent<HingeJoint>().connectedBody = stilt;
        }

        Part("LookAt", fella.transform, "LookAt");
        Transform audio = Part("Audio", fella.transform).transform;
        LevelScenes.Sound("Audio_Wind", audio);
        GameObject oww = Part("Audio_Oww", audio);
        sc.Audio_Oww = new[] { "Oww1", "Oww2", "Oww3" }.Select(n => Clip(oww.AddComponent<AudioSource>(), n)).ToArray();
        LevelScenes.Sound("Audio_aaaaa", audio);
        LevelScenes.Sound("Audio_strain", audio);
        Dress(hat, "Hat");
        Dress(face, "Face");
        Dress(neck, "Neck");
        Dress(shirt, "Shirt").Arm = new[] { Part("Arm-L", shirt.transform), Part("Arm-R", shirt.transform) }
            .Select(a => a.AddComponent<MeshRenderer>()).ToArray();
        Dress(pants, "Pants").Leg = new[] { left, right }.Select(s => s.transform.GetChild(2).GetComponent<MeshRenderer>()).ToArray();
        Dress(shoes, "Shoes").ShoesMesh = new[] { left, right }.Select(s => s.transform.GetChild(2).GetChild(1).GetComponent<MeshRenderer>()).ToArray();
        GetDressed gd = Dress(stilts, "Stilts");
        gd.StiltsMesh = new[] { left, right }.Select(s => s.GetComponent<MeshRenderer>()).ToArray();
        gd.StiltsExtra = new[] { left, right }.Select(s => s.transform.GetChild(1)).ToArray();
        foreach (Transform t in fella.GetComponentsInChildren<Transform>())
        {
            t.gameObject.layer = 17;
        }
        return fella;
    }

    /// <summary>
    /// Stilt-L or -R: joined to the body; child 0 the foot that feels the ground, child 1 the
    /// anchor for a stilt item's extra object (LvlLongStilts clears "Stilt_Extra (1)" and "(2)"),
    /// child 2 the leg with the shoe at child 1.
    /// </summary>
    private static Rigidbody Stilt(string side, string number, Transform fella, Rigidbody body)
    {
        GameObject stilt = Part("Stilt-" + side, fella, "PlayerPart");
        Rigidbody rb = stilt.AddComponent<Rigidbody>();
        stilt.AddComponent<MeshRenderer>();
        stilt.AddComponent<ConfigurableJoint>().connectedBody = body;
        stilt.AddComponent<CapsuleCollider>();

        GameObject foot = Part("Foot-" + side, stilt.transform, "PlayerPart");
        CollisionStiltSound steps = foot.AddComponent<CollisionStiltSound>();
        steps.RB = foot.AddComponent<Rigidbody>();
        foot.AddComponent<MeshRenderer>();
        foot.AddComponent<BoxCollider>();
        steps.Audios = new[] { "Step", "Step_Wood", "Step_Metal", "Step_Grass", "Step_Water" }
            .Select(n => Clip(foot.AddComponent<AudioSource>(), n)).ToArray();

        Part("Stilt_Extra (" + number + ")", stilt.transform);
        GameObject leg = Part("Leg-" + side, stilt.transform);
        leg.AddComponent<MeshRenderer>();
        Part("Sock-" + side, leg.transform);
        Part("Shoe-" + side, leg.transform).AddComponent<MeshRenderer>();
        return rb;
    }

    private static GameObject Part(string name, Transform parent, string tag = null)
    {
        GameObject go = LevelScenes.Obj(name, parent);
        if (tag != null)
        {
            go.tag = tag;
        }
        return go;
    }

    private static AudioSource Clip(AudioSource source, string name)
    {
        source.clip = new AudioClip(name);
        return source;
    }

    /// <summary>
    /// A GetDressed slot, named as GetDressed tests, its Items the slot's clothes by number.
    /// </summary>
    private static GetDressed Dress(GameObject slot, string cat)
    {
        GetDressed gd = slot.AddComponent<GetDressed>();
        gd.Items = Items(cat);
        return gd;
    }
}
