// A level's start: the intro, the start input, the Fella at StartPos on the start line, the
// countdown, then play.
using UnityEngine;
using Xunit;

public class LevelStartTests
{
    [Fact]
    public void StartLevelPutsAFellaAtStartPosThenPlaysAfterTheCountdown()
    {
        using (Harness h = new Harness(2))
        {
            // Level 2 begins in the intro state, with the level name as the message.
            string s = h.Run("frames 10", "show");
            Assert.Equal(State.Intro, Globals.CurrentState);
            Assert.Contains("LevelStuff/Canvas/Text_Message: The Meadow", s);

            // Space leaves the intro; attempts counts starts, so it reads 1 after the first one.
            h.Run("tap Space", "frames 2");
            CurrentLevel cl = Harness.Get<CurrentLevel>("LevelStuff");
            Assert.Equal(State.Startline, Globals.CurrentState);
            Assert.Equal(1, cl.attempts);
            Assert.Equal(Harness.Get<Transform>("StartPos").position, cl.Fella.transform.position);
            // The Fella is kinematic on the start line and holds still until play begins; a single
            // Player-tagged object means only one Fella was spawned.
            Assert.True(cl.Fella.GetComponent<Rigidbody>().isKinematic);
            Assert.Single(GameObject.FindGameObjectsWithTag("Player"));

            // The countdown is 1.5 s (75 frames) with the camera near the Fella.
            h.Run("frames 70");
            // After 72 frames the countdown is still running.
            Assert.Equal(State.Startline, Globals.CurrentState);
            h.Run("frames 10");
            // After 82 frames it is past the 75-frame countdown, and the Fella's body is dynamic
            // again.
            Assert.Equal(State.Playing, Globals.CurrentState);
            Assert.False(cl.Fella.GetComponent<Rigidbody>().isKinematic);

            s = h.Run("frames 50", "show");
            // About a second of play at 50 frames a second, so the timer text starts with "1.".
            Assert.Contains("LevelStuff/Canvas/TimeBox/Text_Time: 1.", s);
        }
    }

    [Fact]
    public void LevelOneStartsItselfWithoutAnIntro()
    {
        using (Harness h = new Harness(1))
        {
            // Level 1 reaches the start line after one frame with no Space press, and its Fella
            // stands at the origin.
            h.Run("frames 1");
            Assert.Equal(State.Startline, Globals.CurrentState);
            Assert.Equal(Vector3.zero, Harness.Get<CurrentLevel>("LevelStuff").Fella.transform.position);
            h.Run("frames 80");
            Assert.Equal(State.Playing, Globals.CurrentState);
        }
    }
}
