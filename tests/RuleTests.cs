/*
 * Checks the limits the jobs depend on: unknown sound names are ignored, a released reset cancels,
 * a fresh cap is not taken back, a crushed can stays put, a plain landing keeps the bottle whole,
 * a button needs the can nearby and the zoom has a ceiling.
 */
using UnityEngine;
using Xunit;
using static Play;

/// <summary>
/// The rules and error paths that the jobs rest on.
/// </summary>
public class RuleTests
{
    [Fact]
    public void AudioManagerIgnoresUnknownNamesAndPausesAndResumesByName()
    {
        Load("MainMenu");
        AudioManager audio = AudioManager.instance;
        // Each call with an unknown name must return quietly; any exception fails the test.
        audio.Play("missing");
        audio.Pause("missing");
        audio.Resume("missing");
        audio.Stop("missing");
        audio.Pause("AstralProjection");
        Assert.False(audio.IsPlaying("AstralProjection"));
        audio.Resume("AstralProjection");
        Assert.True(audio.IsPlaying("AstralProjection"));
        audio.Stop("AstralProjection");
        Assert.False(audio.IsPlaying("AstralProjection"));
    }

    [Fact]
    public void LettingGoOfRBeforeTheResetCancelsItAndEmptiesTheRing()
    {
        Load("Level-01");
        // Fifty frames of R then sixty without: the only "scene Level-01" is the test's own load,
        // and the ring and effect are cleared.
        Run(50, KeyCode.R);
        Run(60);
        Assert.Equal(1, Saw("scene Level-01"));
        Assert.Equal(0f, Find<UnityEngine.UI.Image>("Ring").fillAmount);
        Assert.False(Find("ResetFx").activeSelf);
    }

    [Fact]
    public void FreshCapIsNotPickedUpAtOnce()
    {
        Load("Level-01");
        Run(5, KeyCode.LeftControl);
        Run(1);
        // The cap is put on the bottle one frame after firing; two frames later it must still not
        // be taken back.
        Find("Cap(Clone)").transform.position = Find("Bottle").transform.position;
        Run(2);
        Assert.Equal(0, Saw("sound pick played"));
        Assert.Equal(0, Saw("BottleCap shown"));
    }

    [Fact]
    public void MiniCanNeitherJumpsNorPlaysItsSteps()
    {
        Load("Level-01");
        Find("Bottle").transform.position = new Vector3(0, 3);
        Run(40);
        Run(1, KeyCode.UpArrow);
        Run(20, KeyCode.RightArrow);
        // The crushed can stays at y 0.5 despite the jump and run keys.
        Assert.Equal(0.5f, Find("Can").transform.position.y);
        Assert.Equal(0, Saw("JumpParticles(Clone) created"));
        Assert.False(Sound("step1").isPlaying);
    }

    [Fact]
    public void LandingFromAJumpDoesNotShatterTheBottle()
    {
        Load("Level-01");
        Run(1, KeyCode.W);
        Run(150);
        Assert.Equal(0, Saw("Bottle trigger BottleBreak"));
        Assert.Equal(1, Saw("scene Level-01"));
    }

    [Fact]
    public void RightShiftOutOfRangeDoesNotActivateAButton()
    {
        Load("Level-01");
        Run(1, KeyCode.RightShift);
        Assert.False(Find<Button>("PlatformButton").isButtonActivated);
        Put("Can", 8);
        Run(2);
        // Moving to x 4 after the prompt showed hides it again, and RightShift from there does
        // nothing.
        Put("Can", 4);
        Run(1);
        Run(1, KeyCode.RightShift);
        Assert.False(Find("PlatformPrompt").activeSelf);
        Assert.False(Find<Button>("PlatformButton").isButtonActivated);
    }

    [Fact]
    public void CameraZoomStopsAtMinZoom()
    {
        Load("Level-01");
        Put("Can", 40);
        Run(600);
        Assert.Equal(10f, Find<Camera>("Camera").orthographicSize, 0.01f);
    }
}
