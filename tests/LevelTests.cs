/*
 * Tests build a new Level for each case, drive it with the same text lines the console loop reads,
 * and then check positions, body velocities, UI text and animation state by looking objects up by
 * name. Every number below comes from a 0.02 s step, mass 1 and inertia 1. For example, a force or
 * torque of 500 adds 10 in one step.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Each test loads the level of the start and drives it with the start's own events.
public class LevelTests
{
    /// <summary>
    /// The answers from handle are thrown away, so a line that gets skipped passes without failing
    /// the test.
    /// </summary>
    static Level play(params string[] events)
    {
        Level level = new Level();
        foreach (string line in events)
            level.handle(line);
        return level;
    }

    static Rigidbody2D ball(Level level) => level.find("Ball").GetComponent<Rigidbody2D>();

    static Vector3 position(Level level, string name) => level.find(name).transform.position;

    static string text(Level level, string name) => level.find(name).GetComponent<Text>().text;

    static Animation animation(Level level, string name) => level.find(name).GetComponent<Animation>();

    [Fact]
    public void levelStartsWithTheBallOnStartAndTheTimerFromZero()
    {
        Level level = play();
        Assert.Equal(position(level, "Start"), position(level, "Ball"));
        Assert.Equal(new Vector2(0, 0), ball(level).velocity);
        Assert.Equal(new Vector3(25, 4, 0), position(level, "Press"));
        Assert.Equal(0, animation(level, "Press")["press"].time);
        Assert.False(animation(level, "Press").isPlaying);
        // GetComponent<Text> finds the Touchable, so Touchable must be assignable to Text.
        Assert.IsType<Touchable>(level.find("JumpButton").GetComponent<Text>());
        Assert.IsType<Touchable>(level.find("SpinButton").GetComponent<Text>());
        level.handle("step 1");
        // One 0.02 s step shows as two hundredths.
        Assert.Equal("0:00:02", text(level, "TimerText"));
    }

    [Fact]
    public void eventsAreAnsweredWithWhatChangedAndUnreadableOnesSkipped()
    {
        Level level = play();
        Assert.Equal("Checkpoint1 RGBA(0.00, 1.00, 0.00, 1.00)", level.handle("enter Checkpoint1"));
        // An axis change alone moves nothing until a step runs the scripts.
        Assert.Equal("no change", level.handle("axis 1"));
        Assert.StartsWith("skipped", level.handle("bogus"));
        Assert.StartsWith("skipped", level.handle(""));
        Assert.StartsWith("skipped", level.handle("hit Nowhere"));
        // "x" is not an int, so int.Parse throws a FormatException.
        Assert.StartsWith("skipped", level.handle("step x"));
    }

    [Fact]
    public void rollingAddsForceAndTorqueUpToTheirCaps()
    {
        Level level = play("axis 1", "step 3");
        // 500 × 0.02 would give 10: held to maxSpeedX.
        Assert.Equal(8, ball(level).velocity.x, 3);
        // -2 a step until the spin reaches maxManualSpin 3.
        Assert.Equal(-4, ball(level).angularVelocity, 3);
        Assert.Equal("Tilt XAxis: 1", text(level, "TiltText"));
        // The pod expects maxRotation 30 times an axis of 1, about y.
        Assert.Equal(Quaternion.Euler(0, 30, 0), level.find("Pod").transform.rotation);
    }

    [Fact]
    public void tiltCountsThreefoldOnlyWhileTheAxisIsZeroAndForceStopsAtMaxManualSpeed()
    {
        // 0.3 × acceleration 500 × 0.02 gives 3 per step.
        Level level = play("tilt 0.1", "step 3");
        Assert.Equal("Tilt XAxis: 0.3", text(level, "TiltText"));
        // 3, then 6, then no more force at or over maxManualSpeed 4.
        Assert.Equal(6, ball(level).velocity.x, 3);
        // With tilt 1 the reading is 1, not 3; then a nonzero axis takes over from tilt.
        level.handle("tilt 1");
        level.handle("step 1");
        Assert.Equal("Tilt XAxis: 1", text(level, "TiltText"));
        level.handle("axis -0.5");
        level.handle("step 1");
        Assert.Equal("Tilt XAxis: -0.5", text(level, "TiltText"));
    }

    [Fact]
    public void jumpNeedsAContactBelowAQuarterOfTheBallsHeight()
    {
        Level level = play("hit Wall", "key Space", "step 1");
        Assert.Equal(0, ball(level).velocity.y);
        level.handle("hit Ground");
        level.handle("step 1");
        // jumpPower 300 × 0.02 gives 6.
        Assert.Equal(6, ball(level).velocity.y, 3);
        // Leaving any collider clears the grounding, though the ground is still touched.
        level.handle("leave Wall");
        level.handle("step 10");
        // The stub body has no gravity, so velocity.y stays at 6 when no further jump comes, even
        // with Space still held.
        Assert.Equal(6, ball(level).velocity.y, 3);
    }

    [Fact]
    public void heldJumpButtonJumpsAgainOnlyAfterTheCooldown()
    {
        // The jump cooldown of 0.1 s lasts five 0.02 s steps, so one held press gives a single
        // jump in the first three steps.
        Level level = play("hit Ground", "send Ball androidTryJump true", "step 3");
        Assert.Equal(6, ball(level).velocity.y, 3);
        level.handle("step 5");
        // The second jump gives 12, held to maxSpeedY.
        Assert.Equal(10, ball(level).velocity.y, 3);
    }

    [Fact]
    public void airSpinClearsTheSpinFirstWaitsForItsCooldownInTheAirAndIsCapped()
    {
        // A key that goes down in a frame with no physics step still spins.
        Level level = play("key S", "frame 1");
        // spinPower 500 × 0.02 gives 10.
        Assert.Equal(10, ball(level).angularVelocity, 3);
        level.handle("key W");
        level.handle("step 1");
        // W comes within the 0.1 s spin cooldown, so the spin stays at 10.
        Assert.Equal(10, ball(level).angularVelocity, 3);
        level.handle("step 5");
        level.handle("send Ball androidTrySpin -1");
        level.handle("step 1");
        // The opposite spin is -10 rather than 0 because the old spin is cleared before the new
        // one is added.
        Assert.Equal(-10, ball(level).angularVelocity, 3);

        level = play("hit Ground", "key S", "step 1");
        Assert.Equal(0, ball(level).angularVelocity);

        level = play();
        // 5000 × 0.02 would give 100; maxSpinSpeed holds it to 20.
        level.find("Ball").GetComponent<PlayerController>().spinPower = 5000;
        level.handle("key S");
        // The cap holds from the next physics step.
        level.handle("step 2");
        Assert.Equal(20, ball(level).angularVelocity);
    }

    [Fact]
    public void goalStopsTheTimer()
    {
        Level level = play("step 1", "enter Goal", "step 5");
        Assert.Equal("0:00:02", text(level, "TimerText"));
    }

    [Fact]
    public void timerShowsMinutesSecondsAndHundredths()
    {
        Level level = play("step 3100");
        // 3100 steps of 0.02 s make 62 s, or 1:02, but summed floats can fall just short, so 1:01
        // is accepted too.
        Assert.Matches(@"^1:0[12]:\d\d$", text(level, "TimerText"));
    }

    [Fact]
    public void onlyAHigherCheckpointIsTakenAndASoftResetReturnsThereKeepingTheTime()
    {
        // Checkpoint1 comes after the higher Checkpoint2 and is not taken.
        Level level = play("enter Checkpoint2", "enter Checkpoint1", "step 5", "enter DeathZone");
        Assert.Equal(new Color(0, 1, 0), level.find("Checkpoint2").GetComponent<SpriteRenderer>().color);
        Assert.Equal(new Color(1, 1, 1), level.find("Checkpoint1").GetComponent<SpriteRenderer>().color);
        Assert.Equal(position(level, "Checkpoint2"), position(level, "Ball"));
        level.handle("step 1");
        // Six steps make 0.12 s; the soft reset keeps that time.
        Assert.StartsWith("0:00:1", text(level, "TimerText"));
    }

    [Fact]
    public void deathZoneByTriggerOrContactSendsTheBallBackToStartWithTheTimerFromZero()
    {
        foreach (string contact in new[] { "enter DeathZone", "hit DeathZone" })
        {
            Level level = play("axis 1", "step 5", "axis 0", contact);
            Assert.Equal(position(level, "Start"), position(level, "Ball"));
            Assert.Equal(new Vector2(0, 0), ball(level).velocity);
            level.handle("step 1");
            Assert.Equal("0:00:02", text(level, "TimerText"));
        }
    }

    [Fact]
    public void crusherResetsOnlyAfterUnbrokenContact()
    {
        // Contacts before the leave do not carry over; after it, the third rest reaches
        // framesToBeCrushed 3.
        Level level = play("axis 1", "step 2", "axis 0", "hit Crusher", "rest Crusher", "rest Crusher", "leave Crusher", "rest Crusher", "rest Crusher");
        Assert.NotEqual(position(level, "Start"), position(level, "Ball"));
        level.handle("rest Crusher");
        Assert.Equal(position(level, "Start"), position(level, "Ball"));
    }

    [Fact]
    public void hardResetClearsCheckpointsTimerAndPress()
    {
        // R goes down in a frame with no physics step.
        Level level = play("enter Checkpoint1", "enter PressZone", "step 2", "key R", "frame 1");
        Assert.Equal(position(level, "Start"), position(level, "Ball"));
        Assert.Equal(0, animation(level, "Press")["press"].time);
        level.handle("step 1");
        Assert.Equal("0:00:02", text(level, "TimerText"));
        level.handle("enter DeathZone");
        Assert.Equal(position(level, "Start"), position(level, "Ball"));

        level = play("enter Checkpoint1", "enter DeathZone");
        // Twenty calls leave the ball at the checkpoint; the twenty-first makes a hard reset.
        for (int i = 0; i < 20; i++)
            level.handle("send Camera incrementHardResetCounter");
        Assert.Equal(position(level, "Checkpoint1"), position(level, "Ball"));
        level.handle("send Camera incrementHardResetCounter");
        Assert.Equal(position(level, "Start"), position(level, "Ball"));
    }

    [Fact]
    public void cameraLooksAheadZoomsWithSpeedAndFollowsTheBall()
    {
        Level level = play("axis -1", "step 2");
        // An axis of -1 gives the full negative maxCameraXOffset.
        Assert.Equal(-2, level.find("Camera").GetComponent<TransformFollower>().offsetPosition.x);
        // Over maxManualSpeed + 2: 4% of the way from 7 toward 10.
        float size = level.find("Camera").GetComponent<Camera>().orthographicSize;
        Assert.Equal(7.12f, size, 3);

        level.handle("axis 0");
        level.handle("enter Checkpoint2");
        level.handle("enter DeathZone");
        level.handle("step 1");
        // After the ball respawns at Checkpoint2, the camera closes on the ball step by step
        // rather than jumping, and it shrinks again.
        float x = position(level, "Camera").x;
        size = level.find("Camera").GetComponent<Camera>().orthographicSize;
        level.handle("step 1");
        Assert.Equal(position(level, "Ball").y, position(level, "Camera").y);
        Assert.InRange(position(level, "Camera").x, x + 0.01f, position(level, "Ball").x);
        Assert.True(level.find("Camera").GetComponent<Camera>().orthographicSize < size);
    }

    [Fact]
    public void pressPlaysOnceFromItsRewoundStateAndAResetPutsItBack()
    {
        Level level = play("enter PressZone", "step 2");
        Assert.True(animation(level, "Press").isPlaying);
        level.handle("step 5");
        // Seven steps pass the clip's 0.1 s length, so the clip stops at its end.
        Assert.False(animation(level, "Press").isPlaying);
        level.handle("enter PressZone");
        // Entering the zone again does not replay the press.
        Assert.False(animation(level, "Press").isPlaying);

        level.find("Press").transform.position = new Vector3(25, 2, 0);
        // The reset rewinds the clip and puts back the moved press.
        level.handle("enter DeathZone");
        Assert.Equal(0, animation(level, "Press")["press"].normalizedTime);
        Assert.Equal(new Vector3(25, 4, 0), position(level, "Press"));
        level.handle("enter PressZone");
        Assert.True(animation(level, "Press").isPlaying);
    }

    [Fact]
    public void pressZoneTriggersOnStayOnlyWhenSetTo()
    {
        Level level = play("stay PressZone");
        Assert.False(animation(level, "Press").isPlaying);
        level.find("PressZone").GetComponent<TriggerZone>().triggerOnStay = true;
        level.handle("stay PressZone");
        Assert.True(animation(level, "Press").isPlaying);
    }

    [Fact]
    public void doorPlaysItsClipForwardAndBackward()
    {
        Level level = play("send Door playNormal", "step 10");
        Assert.Equal(0.1f, animation(level, "Door")["open"].time, 3);
        Assert.False(animation(level, "Door").isPlaying);
        level.handle("send Door playReversed");
        level.handle("step 2");
        // At speed -1, two steps take 0.04 off the 0.1 end.
        Assert.Equal(0.06f, animation(level, "Door")["open"].time, 3);
        level.handle("step 10");
        Assert.Equal(0, animation(level, "Door")["open"].time);

        // Reversed from the rewound state, the clip runs back from its end.
        level.handle("send Door playReversed");
        level.handle("step 2");
        Assert.Equal(0.06f, animation(level, "Door")["open"].time, 3);
        Assert.True(animation(level, "Door").isPlaying);
        level.handle("send Door setPlaySpeedNormal");
        Assert.Equal(1, animation(level, "Door")["open"].speed);
        level.handle("send Door setPlaySpeedReversed");
        Assert.Equal(-1, animation(level, "Door")["open"].speed);

        // The named clip plays, not the Animation's first one.
        level = play();
        // "close" is added after "open", so a parameterless Play would pick "open".
        animation(level, "Door").AddClip(new AnimationClip { length = 0.1f }, "close");
        level.find("Door").GetComponent<ReverseAnimationPlay>().animationName = "close";
        level.handle("send Door playNormal");
        level.handle("step 1");
        Assert.Equal(0.02f, animation(level, "Door")["close"].time, 3);
        Assert.Equal(0, animation(level, "Door")["open"].time);
    }

    [Fact]
    public void podHoldsItsStartRotationTiltedOrStatic()
    {
        Level level = play("axis 0.5", "step 1");
        // An axis of 0.5 times maxRotation 30 gives 15 degrees.
        Assert.Equal(Quaternion.Euler(0, 15, 0), level.find("Pod").transform.rotation);
        level.find("Pod").GetComponent<FixRotationPod>().isStatic = true;
        level.handle("step 1");
        Assert.Equal(Quaternion.identity, level.find("Pod").transform.rotation);
    }
}
