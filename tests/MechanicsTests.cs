// The level mechanics, each in its level: moving platforms, the laser and teleport ends,
// splashes and stilt additions that come once, cars and the road's end.
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MechanicsTests
{
    /// <summary>
    /// Path to the torso of the spawned Fella clone, used as the touching object in most tests.
    /// </summary>
    private const string Torso = "Fella(Clone)/Guy-Torso";

    // Intro, start, countdown: the level is being played.
    private static void Start(Harness h)
    {
        // Five frames of intro, Space, then 80 frames to get past the 75-frame countdown.
        h.Run("frames 5", "tap Space", "frames 80");
        Assert.Equal(State.Playing, Globals.CurrentState);
    }

    private static Harness Play(int level)
    {
        Harness h = new Harness(level);
        Start(h);
        return h;
    }

    private static int Count(string log, string line)
    {
        // Regex.Escape makes the line match literally, so "." or "!" are plain characters;
        // matching is case-sensitive and counts non-overlapping occurrences.
        return Regex.Matches(log, Regex.Escape(line)).Count;
    }

    [Theory]
    [InlineData("Shuttle", false)]
    [InlineData("Slider", false)]
    [InlineData("Glider", false)]
    [InlineData("Shuttle", true)]
    [InlineData("Slider", true)]
    [InlineData("Glider", true)]
    public void PlatformGoesFourForwardPausesASecondAndComesBack(string name, bool underOffsetParent)
    {
        // Level 17 holds all three platforms, tested without starting play.
        using (Harness h = new Harness(17))
        {
            Transform t = Harness.Get<Transform>(name);
            // With a parent moved to (1, 2, 3), the same distances must hold, so the movement
            // cannot depend on the world position.
            if (underOffsetParent)
            {
                Transform group = new GameObject("Group").transform;
                group.position = new Vector3(1f, 2f, 3f);
                t.SetParent(group);
            }
            float start = t.position.z;
            List<float> z = new List<float>();
            // 400 frames, about 8 s at 50 frames a second, record one z value per frame.
            for (int i = 0; i < 400; i++)
            {
                h.Run("frames 1");
                z.Add(t.position.z);
            }
            // Past 3.8 forward it stops at the far end ...
            int end = z.FindIndex(v => v - start > 3.8f);
            Assert.True(end >= 0, name + " never got 4 forward");
            // Move on to the first frame where z stops changing, the far end.
            while (z[end + 1] != z[end])
            {
                end++;
            }
            Assert.InRange(z[end] - start, 3.8f, 4.2f);
            // ... stands still for the 1 s pause (50 frames) ...
            int still = 0;
            while (z[end + still + 1] == z[end])
            {
                still++;
            }
            // The range allows some frames of slack around the 50-frame pause.
            Assert.InRange(still, 42, 50);
            // ... and comes back at 2 a second.
            Assert.InRange(z[end + still + 51] - z[end], -2.2f, -1.8f);
        }
    }

    // Starting angles are read as degrees: a telescope pitched up keeps its pitch, and a random
    // turn about one axis keeps the angles about the others.
    [Fact]
    public void StartingAnglesAreKept()
    {
        using (Harness h = new Harness(28))
        {
            Transform scope = Harness.Get<Transform>("Telescope");
            // A pitch of -10 is read back as 350 because eulerAngles reports angles from 0 to 360.
            scope.eulerAngles = new Vector3(-10f, 30f, 0f);
            GameObject wheel = new GameObject("Pinwheel");
            wheel.transform.localEulerAngles = new Vector3(20f, 0f, 40f);
            // RandomRotY turns the wheel about Y only, so its X and Z angles must stay as they
            // were set.
            wheel.AddComponent<MoveCode>().RandomRotY = true;
            h.Run("frames 2");
            Assert.Equal(350f, scope.eulerAngles.x, 2);
            Assert.Equal(20f, wheel.transform.localEulerAngles.x, 2);
            Assert.Equal(40f, wheel.transform.localEulerAngles.z, 2);
        }
    }

    [Fact]
    public void MoverGoesOffWhenAStiltHitsItShowsTheArrowsASecondAndStopsOnRetry()
    {
        using (Harness h = Play(17))
        {
            Transform mover = Harness.Get<Transform>("Mover");
            // The crate hit loses the level, and the mover stays at its start z of -10.
            h.Run("hit " + Torso + " Crate", "frames 10");
            Assert.Equal(-10f, mover.position.z);
            Assert.DoesNotContain("SideArrows", h.Run("show"));

            // The stilt hit starts the mover; 25 frames later it has moved about 0.25 back and the
            // arrows are visible.
            h.Run("hit Fella(Clone)/Stilt-L Mover", "frames 25");
            Assert.Contains("SideArrows: <  A   D  >", h.Run("show"));
            Assert.InRange(mover.position.z, -10.26f, -10.24f);
            // 55 frames after the hit, more than a second, the arrows are gone.
            h.Run("frames 30");
            Assert.DoesNotContain("SideArrows", h.Run("show"));

            // The crate hit lost the level; the retry's reset stops it where it started.
            h.Run("tap Return", "frames 10");
            Assert.Equal(State.Startline, Globals.CurrentState);
            Assert.Equal(-10f, mover.position.z);
        }
    }

    [Fact]
    public void LaserLosesOnTheTorsoOrHeadDissolvesTheFellaOnceAndIsResetByARetry()
    {
        using (Harness h = Play(14))
        {
            // A stilt in the laser does not lose the level; only the torso or the head does.
            h.Run("touch Fella(Clone)/Stilt-L Laser", "frames 1");
            Assert.Equal(State.Playing, Globals.CurrentState);

            h.Run("touch " + Torso + " Laser", "frames 50");
            CurrentLevel cl = Harness.Get<CurrentLevel>("LevelStuff");
            Material mat = Harness.Get<LaserCode>("Laser").TeleportMat;
            Assert.Equal(State.Lost, Globals.CurrentState);
            Assert.True(cl.StopCam);
            // Every renderer of the Fella now uses the laser's teleport material; 50 frames in,
            // its cutoff is about halfway.
            Assert.All(cl.Fella.GetComponentsInChildren<MeshRenderer>(), r => Assert.Same(mat, r.sharedMaterial));
            Assert.InRange(mat.GetFloat("_Cutoff"), 0.49f, 0.51f);

            // A head touch after the loss ends nothing more: the dissolve reaches 1 and "end
            // level" is still logged once.
            h.Run("touch " + Torso + "/Guy-Head Laser", "frames 60");
            Assert.InRange(mat.GetFloat("_Cutoff"), 0.99f, 1.01f);
            Assert.Equal(1, Count(h.Log, "end level"));

            // After the retry the head alone loses, logging a second end, and the cutoff starts
            // again near 0.
            h.Run("tap Return", "frames 3", "touch " + Torso + "/Guy-Head Laser", "frames 1");
            Assert.Equal(State.Lost, Globals.CurrentState);
            Assert.Equal(2, Count(h.Log, "end level"));
            Assert.InRange(mat.GetFloat("_Cutoff"), 0f, 0.02f);
        }
    }

    [Theory]
    [InlineData("", 16)]
    [InlineData("Assets/Scenes/Lvl20 The Hill.unity", 20)]
    public void ExitTeleportsTheFellaAwaySavesABetterTimeAndLoadsTheNextScene(string next, int scene)
    {
        using (Harness h = Play(15))
        {
            Harness.Get<LvlFacility>("Teleporter").NextScene = next;
            // The exit freezes the body, saves the time once and logs "blastin'".
            h.Run("frames 50", "touch " + Torso + " Exit", "frames 1");
            Assert.True(Harness.Get<CurrentLevel>("LevelStuff").SC.RB.isKinematic);
            Assert.Equal(1, Count(h.Log, "saving level 15, time:"));
            Assert.Contains("blastin'", h.Log);

            // 98 frames after the exit the scene is still level 15; 60 frames more and the next
            // scene is loaded.
            h.Run("frames 98");
            Assert.Equal(15, SceneManager.GetActiveScene().buildIndex);
            h.Run("frames 60");
            Assert.Equal(scene, SceneManager.GetActiveScene().buildIndex);
            // Only the next build index is saved as progress.
            Assert.Equal(next == "", h.Log.Contains("saving current level: 16" + System.Environment.NewLine + "changing scene to 16"));

            // A slower run saves no time.
            h.Restart(15);
            Start(h);
            // This run waits 100 frames instead of 50, so its time is slower than the one saved
            // and nothing is written.
            string s = h.Run("frames 100", "touch " + Torso + " Exit", "frames 1");
            Assert.Contains("end level", s);
            Assert.DoesNotContain("saving level 15", s);
        }
    }

    [Fact]
    public void AnIronRunHasNoTeleportExit()
    {
        // Iron mode is set before the scene starts, so the exit is gone after one frame.
        using (Harness h = new Harness(15, setup: () => Globals.CurrentMode = Mode.Iron))
        {
            h.Run("frames 1");
            Assert.Null(GameObject.Find("Exit"));
        }
    }

    [Theory]
    [InlineData(3, "Sea", "splash!", 1)]
    [InlineData(8, "Ocean", "splash!", 1)]
    [InlineData(9, "Harbour", "Splash!", 2)]
    public void WaterSplashesOnceHoweverOftenTheTorsoEnters(int level, string water, string splash, int afterRetry)
    {
        using (Harness h = Play(level))
        {
            string enter = "touch " + Torso + " " + water;
            // Two entries into the same water, with frames between them.
            h.Run(enter, "frames 2", enter, "frames 2");
            Assert.Equal(State.Lost, Globals.CurrentState);
            Assert.Equal(1, Count(h.Log, splash));
            // SplashCode splashes once an attempt; the others once a level.
            h.Run("tap Return", "frames 80", enter, "frames 2", enter, "frames 2");
            Assert.Equal(afterRetry, Count(h.Log, splash));
        }
    }

    [Theory]
    [InlineData(36, "StiltWater(Clone)")]
    [InlineData(29, "ExtraStiltLength(Clone)")]
    public void StiltPartsAreAddedOncePerStart(int level, string part)
    {
        using (Harness h = Play(level))
        {
            // Two attempts: the parts must be there after the first start and after the retry.
            for (int attempt = 1; attempt <= 2; attempt++)
            {
                GameObject fella = Harness.Get<CurrentLevel>("LevelStuff").Fella;
                IEnumerable<string> on = fella.GetComponentsInChildren<Transform>().Where(t => t.name == part).Select(t => t.parent.name);
                // Exactly one part under each stilt, left then right; a second addition on retry
                // would show up as extra entries.
                Assert.Equal(new[] { "Stilt-L", "Stilt-R" }, on);
                // Touching Death loses, Return retries and 80 frames cover the countdown.
                h.Run("touch " + Torso + " Death", "frames 1", "tap Return", "frames 80");
            }
        }
    }

    [Fact]
    public void ACarThrowsTheFellaAndTheRoadEndDestroysTheCar()
    {
        using (Harness h = Play(25))
        {
            h.Run("touch " + Torso + " Car", "frames 1");
            Assert.Equal(State.Lost, Globals.CurrentState);
            // The hit throws the Fella upward with a large vertical speed, and the car's sound
            // plays.
            Assert.InRange(Harness.Get<Rigidbody>("Fella(Clone)").velocity.y, 400f, 700f);
            Assert.True(Harness.Get<AudioSource>("Car").isPlaying);

            // The car touching the road end destroys the car.
            h.Run("touch Car RoadEnd", "frames 1");
            Assert.Null(GameObject.Find("Car"));
        }
    }

    // A touch lasts: inside the car's trigger the body spins faster on each physics step, until
    // leave ends it.
    [Fact]
    public void InsideACarTheBodySpinsOnEachStepUntilLeave()
    {
        using (Harness h = Play(25))
        {
            Rigidbody body = Harness.Get<Rigidbody>("Fella(Clone)");
            h.Run("touch " + Torso + " Car", "frames 5");
            float five = body.angularVelocity.magnitude;
            h.Run("frames 5");
            float ten = body.angularVelocity.magnitude;
            Assert.True(five > 0 && ten > five, five + " then " + ten);
            h.Run("leave " + Torso + " Car", "frames 5");
            // After leave the spin stays exactly as it was, so no further steps added to it.
            Assert.Equal(ten, body.angularVelocity.magnitude);
        }
    }

    // Both sides hear a contact that began before either ignores it: the camera collider ignores
    // the player's parts from their first contact, which the Fella still feels, in either order.
    [Theory]
    [InlineData(Torso, "CamCollider")]
    [InlineData("CamCollider", Torso)]
    public void AHitIsHeardByBothSidesInEitherOrder(string a, string b)
    {
        using (Harness h = Play(28))
        {
            // The InlineData rows swap which side of the hit comes first.
            h.Run("hit " + a + " " + b, "frames 2");
            Assert.Contains("CamCollider ignores coll with Guy-Torso", h.Log);
            Assert.Equal(State.Lost, Globals.CurrentState);
        }
    }
}
