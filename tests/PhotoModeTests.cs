// Photo mode, from a level's pause menu.
using Steamworks;
using UnityEngine;
using UnityEngine.PostProcessing;
using Xunit;

public class PhotoModeTests
{
    // Level 2 started and paused, then the pause menu's photo-mode button.
    private static Harness InPhotoMode()
    {
        // Volume 10 puts the master mixer at 0 dB (20 times log10 of 1), which keeps the
        // photo-mode reading apart from the -80 dB mute seen after leaving.
        Harness h = new Harness(2, setup: () => PlayerPrefs.SetInt("Options_Volume", 10));
        // Space starts the level and Escape pauses it. The pointer then selects the photo-mode
        // button and Return presses it.
        h.Run("frames 10", "tap Space", "frames 100", "tap Escape", "frames 2",
            "point PauseMenu/Buttons/btn_PhotoMode", "frames 1", "tap Return", "frames 2");
        return h;
    }

    private static float Vol()
    {
        // Reads the mixer's exposed master volume in decibels. The bool that GetFloat returns is
        // ignored.
        Prefabs.Mixer.GetFloat("MasterVol", out float v);
        return v;
    }

    private static DepthOfFieldModel.Settings Dof()
    {
        // Read afresh on each call, so every assertion sees the depth-of-field settings the photo
        // camera's profile holds at that moment.
        return Harness.Get<PostProcessingBehaviour>("PhotoCam(Clone)/Tilt/PhotoCamera").profile.depthOfField.settings;
    }

    [Fact]
    public void PhotoModeMovesSnapsAndReturnsToThePauseMenuMuted()
    {
        using (Harness h = InPhotoMode())
        {
            Vector3 fella = Harness.Get<CurrentLevel>("LevelStuff").Fella.transform.position;
            Transform cam = Harness.Get<Transform>("PhotoCam(Clone)");
            // The rig starts 15 units along +x and -z from the player's position, with no height
            // offset.
            Assert.Equal(fella + new Vector3(15f, 0f, -15f), cam.position);
            Assert.Equal(0f, Vol());
            Assert.False(Harness.Get<Canvas>("PauseMenu").enabled);
            Assert.Contains("PhotoHUD/Text_PhotoKeys", h.Run("show"));

            // W goes forward along the rig's yaw of -45 degrees, Shift up, 0.2 and 0.1 a frame.
            h.Run("key W", "key LeftShift", "frames 10", "unkey W", "unkey LeftShift", "frames 1");
            Vector3 moved = cam.position - fella - new Vector3(15f, 0f, -15f);
            // Worked: 10 frames at 0.2 give 2 units along the yaw-315 forward (-0.707, 0, 0.707),
            // so (-1.414, 0, 1.414). Shift adds 10 x 0.1 = 1 in y.
            Assert.Equal(-1.414f, moved.x, 2);
            Assert.Equal(1f, moved.y, 2);
            Assert.Equal(1.414f, moved.z, 2);

            // A click hides the HUD, the shot comes on the 10th frame, the HUD on the 20th.
            h.Run("tap Mouse0", "frames 5");
            Assert.DoesNotContain("PhotoHUD", h.Run("show"));
            Assert.Equal(0, SteamScreenshots.Count);
            Assert.Contains("Screenshot 1 taken", h.Run("frames 10"));
            Assert.Contains("PhotoHUD", h.Run("frames 10", "show"));

            // Escape destroys the rig and gives selection back to the photo-mode button. It also
            // mutes the mixer and leaves the game paused at time scale 0.
            string s = h.Run("tap Escape", "frames 2", "show");
            Assert.Null(GameObject.Find("PhotoCam(Clone)"));
            Assert.Contains("selected: PauseMenu/Buttons/btn_PhotoMode", s);
            Assert.Equal(-80f, Vol());
            Assert.Equal(0f, Time.timeScale);
        }
    }

    [Fact]
    public void HiddenHudStaysHiddenAfterASnap()
    {
        using (Harness h = InPhotoMode())
        {
            // 25 frames pass both the shot on frame 10 and the HUD's return on frame 20, so a HUD
            // hidden with H stays hidden.
            h.Run("tap H", "frames 2", "tap Mouse0", "frames 25");
            Assert.Equal(1, SteamScreenshots.Count);
            Assert.DoesNotContain("PhotoHUD", h.Run("show"));
            Assert.Contains("PhotoHUD", h.Run("tap H", "frames 2", "show"));
        }
    }

    [Fact]
    public void SticksLookQETiltTYZoomAndRResets()
    {
        using (Harness h = InPhotoMode())
        {
            Transform rig = Harness.Get<Transform>("PhotoCam(Clone)");
            Transform tilt = Harness.Get<Transform>("PhotoCam(Clone)/Tilt");
            Transform cam = Harness.Get<Transform>("PhotoCam(Clone)/Tilt/PhotoCamera");
            Camera c = cam.GetComponent<Camera>();

            h.Run("pad RightStickX", "pad RightStickY -1", "frames 4", "pad RightStickX 0", "pad RightStickY 0");
            // The yaw moves from 315 to 325 in four frames, and stick Y at -1 tilts the pitch to
            // 10.
            Assert.Equal(325f, rig.eulerAngles.y, 2);
            Assert.Equal(10f, tilt.localEulerAngles.x, 2);

            h.Run("key Q", "frames 10", "unkey Q", "key T", "frames 10", "unkey T", "frames 1");
            // Worked: Q held for 10 frames rolls 0.3 a frame to 3, and T zooms the field of view
            // from 60 down by 0.3 a frame to 57.
            Assert.Equal(3f, cam.localEulerAngles.z, 2);
            Assert.Equal(57f, c.fieldOfView, 2);
            h.Run("key E", "key Y", "frames 20", "unkey E", "unkey Y", "frames 1");
            // E and Y held together for 20 frames: the roll goes 3 - 6, which wraps to 357, and
            // the field of view goes 57 + 6 = 63.
            Assert.Equal(357f, cam.localEulerAngles.z, 2);
            Assert.Equal(63f, c.fieldOfView, 2);

            // F moves the focus first, so R is seen resetting the roll, tilt, field of view, focus
            // and aperture together.
            h.Run("key F", "frames 5", "unkey F", "tap R", "frames 2");
            Assert.Equal(Vector3.zero, cam.localEulerAngles);
            Assert.Equal(Vector3.zero, tilt.localEulerAngles);
            Assert.Equal(60f, c.fieldOfView);
            Assert.Equal(10f, Dof().focusDistance);
            Assert.Equal(0.25f, Dof().aperture);
        }
    }

    [Theory]
    [InlineData("F", 600, 75f, 0.35f)]
    [InlineData("V", 100, 0f, 0.35f)]
    [InlineData("G", 200, 10f, 0.02f)]
    [InlineData("B", 100, 10f, 0.5f)]
    public void FocusAndApertureStayWithinTheirLimits(string key, int frames, float focus, float aperture)
    {
        using (Harness h = InPhotoMode())
        {
            // Each row holds one key long enough to push its value into a limit: focus 75 or 0,
            // aperture 0.02 or 0.5.
            h.Run("key " + key, "frames " + frames, "unkey " + key, "frames 2");
            Assert.Equal(focus, Dof().focusDistance, 3);
            Assert.Equal(aperture, Dof().aperture, 3);
        }
    }
}
