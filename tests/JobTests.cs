/*
 * Plays each job of the game end to end through the static Play helpers. Every test loads a scene,
 * holds keys for a number of frames and moves players with Put or Find. It then checks positions,
 * velocities, animator flags, sounds and how often a line was printed. Saw counts only what
 * printed since the test's own Load, so each expected count covers that test alone. Position
 * checks lean on where a reload puts the players back: the can at x 0 and the bottle at x -1.5.
 */
using System;
using UnityEngine;
using Xunit;
using static Play;

/// <summary>
/// One test for each job of the game, played through the example's scenes.
/// </summary>
public class JobTests
{
    [Fact]
    public void MainMenuLoadsEachLevelAndQuits()
    {
        // Each entry pairs a menu action with the scene name it must open; names are matched
        // exactly as written.
        var levels = new (Action<MainMenu> click, string scene)[]
        {
            (m => m.Playlvl1(), "Level-01"), (m => m.Playlvl2(), "Level-02"), (m => m.Playlvl3(), "Level-03"), (m => m.Playlvl4(), "Level4")
        };
        foreach (var (click, scene) in levels)
        {
            // The menu is loaded again on every pass because the previous click left it for a
            // level.
            Load("MainMenu");
            click(Find<MainMenu>("Menu"));
            Run(1);
            Assert.Equal(scene, Scene);
        }
        Load("MainMenu");
        Find<MainMenu>("Menu").QuitGame();
        Assert.Equal(1, Saw("quit"));
    }

    [Fact]
    public void SoundsPlayByKeyAndFollowTheirSliders()
    {
        Load("MainMenu");
        // Music is already playing right after the menu loads, before any input.
        Assert.True(Sound("AstralProjection").isPlaying);
        Assert.NotSame(Sound("step1"), Sound("step2"));
        // A, S and D are each held for a single frame; afterwards the crush sound and both step
        // sounds play at once.
        Run(1, KeyCode.A);
        Run(1, KeyCode.S);
        Run(1, KeyCode.D);
        Assert.True(Sound("CanCrush").isPlaying && Sound("step1").isPlaying && Sound("step2").isPlaying);
        AudioManager audio = AudioManager.instance;
        // A slider value takes effect only through its setter call. The 0.3 goes to the music and
        // the 0.5 to the effects, and step2 following the effects slider shows that it covers more
        // than one sound.
        audio.music.value = 0.3f;
        audio.SetVolumeMusic();
        audio.sfx.value = 0.5f;
        audio.SetVolumeSFX();
        Assert.Equal(0.3f, Sound("AstralProjection").volume);
        Assert.Equal(0.5f, Sound("CanCrush").volume);
        Assert.Equal(0.5f, Sound("step2").volume);
        Load("Level-01");
        Assert.True(Sound("AstralProjection").isPlaying);
    }

    [Fact]
    public void CanRunsBrakesJumpsAndGoesBackToTheMenu()
    {
        Load("Level-01");
        Rigidbody2D can = Find<Rigidbody2D>("Can");
        // Twenty frames with the right arrow must reach a run speed of exactly 3.5, with the run
        // flag set and the can's step sound on.
        Run(20, KeyCode.RightArrow);
        Assert.Equal(3.5f, can.velocity.x);
        Assert.True(Find<Animator>("Can").GetBool("isRunningRight") && Sound("step1").isPlaying);
        // Twenty frames with no key bring the velocity back to exactly 0 and stop the steps.
        Run(20);
        Assert.Equal(0f, can.velocity.x);
        Assert.False(Sound("step1").isPlaying);
        // The jump key is held one frame; ten frames later the can must be above y 1, flagged as
        // jumping, with one particle clone made.
        Run(1, KeyCode.UpArrow);
        Run(10);
        Assert.True(can.transform.position.y > 1);
        Assert.True(Find<Animator>("Can").GetBool("isJumping"));
        Assert.Equal(1, Saw("JumpParticles(Clone) created"));
        Run(1, KeyCode.Escape);
        Run(1);
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void BottleLandingOnTheCanCrushesItAndRightControlRestoresIt()
    {
        Load("Level-01");
        // The bottle is dropped from (0, 3) so that it lands on the can; forty frames give it time
        // to fall.
        Find("Bottle").transform.position = new Vector3(0, 3);
        Run(40);
        Assert.True(Find<CanAbility>("Can").isMiniCan);
        Assert.Equal(1, Saw("Can trigger isContactBottle"));
        Assert.Equal(1, Saw("CrushParticles(Clone) created"));
        Assert.True(Sound("CanCrush").isPlaying);
        Run(1, KeyCode.RightControl);
        Assert.False(Find<CanAbility>("Can").isMiniCan);
        Assert.True(Find<Animator>("Can").GetBool("isNormalCan"));
    }

    [Fact]
    public void BottleRunsJumpsAndShattersAfterADeepFall()
    {
        Load("Level-01");
        Rigidbody2D bottle = Find<Rigidbody2D>("Bottle");
        Run(20, KeyCode.D);
        Assert.Equal(3.5f, bottle.velocity.x);
        Assert.True(Sound("step2").isPlaying);
        Run(1, KeyCode.W);
        Run(10);
        Assert.True(bottle.transform.position.y > 1);
        Assert.True(Find<Animator>("Bottle").GetBool("isJumping"));
        // Eighty frames running left and forty more carry the bottle from its jump into a fall
        // deep enough to shatter it.
        Run(80, KeyCode.A);
        Run(40);
        Assert.Equal(1, Saw("Bottle trigger BottleBreak"));
        // "scene Level-01" is seen twice, once for the test's own load and once for the reload
        // after the shatter.
        Run(100);
        Assert.Equal(2, Saw("scene Level-01"));
        Assert.Equal(-1.5f, Find("Bottle").transform.position.x);
    }

    [Fact]
    public void BottleShootsItsCapAndPicksItUpAgain()
    {
        Load("Level-01");
        // Holding LeftControl charges a shot; adding D while charging aims right (ShootingX 1)
        // without moving the bottle.
        Run(10, KeyCode.LeftControl);
        Run(5, KeyCode.LeftControl, KeyCode.D);
        Assert.Equal(0f, Find<Rigidbody2D>("Bottle").velocity.x);
        Assert.Equal(1f, Find<Animator>("Bottle").GetFloat("ShootingX"));
        Assert.Equal(1, Saw("sound bubble played"));
        Assert.Equal(1, Saw("ChargingParticles shown"));
        Assert.Equal(1, Saw("Bottle trigger Shoot"));
        // Releasing fires: one frame later the cap clone flies up and to the right.
        Run(1);
        Rigidbody2D cap = Find<Rigidbody2D>("Cap(Clone)");
        Assert.True(cap.velocity.x > 0 && cap.velocity.y > 0);
        Assert.Equal(1, Saw("sound open played"));
        Assert.Equal(1, Saw("BottleCap hidden"));
        // A second charge while the first cap is still out must not create another clone.
        Run(60);
        Run(10, KeyCode.LeftControl);
        Run(5);
        Assert.Equal(1, Saw("Cap(Clone) created"));
        // Walking right a hundred frames reaches the cap; picking it up plays one sound, shows the
        // bottle's cap and destroys the clone.
        Run(100, KeyCode.D);
        Assert.Equal(1, Saw("sound pick played"));
        Assert.Equal(1, Saw("BottleCap shown"));
        Assert.Equal(1, Saw("Cap(Clone) destroyed"));
    }

    [Fact]
    public void OpenCapMovesTheDoorRaisesTheBarsAndOpensTheCapButton()
    {
        Load("Level-01");
        Run(5, KeyCode.LeftControl);
        Run(60);
        Assert.Equal(3f, Find("Door").transform.position.y);
        Assert.Equal(1, Saw("CapBars trigger isGoingUp"));
        // With the cap placed at (14, 0.15), the barrier is hidden on the next frame.
        Find("Cap(Clone)").transform.position = new Vector3(14, 0.15f);
        Run(1);
        Assert.False(Find("Barrier").activeSelf);
    }

    [Fact]
    public void ButtonStartsTheMovingPlatformLooping()
    {
        Load("Level-01");
        Put("Can", 8);
        Run(2);
        Assert.True(Find("PlatformPrompt").activeSelf);
        Run(1, KeyCode.RightShift);
        Run(100);
        // Precision 1 rounds both values to one decimal, so 9.96 passes while 10.1 fails.
        Assert.Equal(10f, Find("Platform").transform.position.x, 1);
        Run(100);
        Assert.Equal(6f, Find("Platform").transform.position.x, 1);
    }

    [Fact]
    public void TwoButtonsAndAnOpenCapSetStage3()
    {
        Load("Level-01");
        // Pressing with both players on their buttons is not enough; Stage3 turns on only once the
        // cap has been shot off.
        Put("Bottle", 19);
        Put("Can", 20.5f);
        Run(2);
        Run(1, KeyCode.RightShift);
        Assert.False(Find<Animator>("Stage3Bars").GetBool("Stage3"));
        Run(5, KeyCode.LeftControl);
        Run(2);
        Assert.True(Find<Animator>("Stage3Bars").GetBool("Stage3"));
    }

    [Fact]
    public void PlatesOpenTheirBarsAndTheCapPlateWaitsForTheCap()
    {
        Load("Level-01");
        // Each plate opens only its own bars: the bottle at 25.5 opens Plate3Bars, then the can at
        // 27 opens PlateBars.
        Put("Bottle", 25.5f);
        Run(2);
        Assert.Equal(1, Saw("Plate3Bars trigger isActivated"));
        Assert.Equal(0, Saw("PlateBars trigger isActivated"));
        Put("Can", 27);
        Run(2);
        Assert.Equal(1, Saw("PlateBars trigger isActivated"));
        // Moving both players to 22 lifts Plate3 and closes its bars, while CapPlate waits until
        // the cap itself lies on it at 27.
        Put("Bottle", 22);
        Put("Can", 22);
        Run(2);
        Assert.Equal(1, Saw("Plate3 trigger goUp"));
        Assert.Equal(1, Saw("Plate3Bars trigger isDesactivated"));
        Assert.Equal(0, Saw("CapPlate trigger goUp"));
        Run(5, KeyCode.LeftControl);
        Run(1);
        Find("Cap(Clone)").transform.position = new Vector3(27, 0.15f);
        Run(40);
        Assert.Equal(1, Saw("CapPlate trigger goUp"));
    }

    [Fact]
    public void AllThreeGreenButtonsHeldOpenTheBarsAndTheBox()
    {
        Load("Level-01");
        // With only the can on Green3 the bars stay down; the bottle at 31.5 then opens both the
        // bars and the box.
        Put("Can", 33);
        Run(2);
        Assert.True(Find<HoldingGreenButton>("Green3").ButtonActive);
        Assert.Equal(0, Saw("GreenBars trigger isGoingUp"));
        Put("Bottle", 31.5f);
        Run(2);
        Assert.Equal(1, Saw("GreenBars trigger isGoingUp"));
        Assert.Equal(1, Saw("BarBox trigger OpenbarsBox"));
        Put("Can", 30);
        Run(1);
        Assert.False(Find<HoldingGreenButton>("Green3").ButtonActive);
    }

    [Fact]
    public void FinalBarsOpenWithBothPlayersInside()
    {
        Load("Level-01");
        // One player at 41 is not enough; the final and exit bars open once the bottle is there
        // too.
        Put("Can", 41);
        Run(2);
        Assert.Equal(0, Saw("FinalBars trigger isActivated"));
        Put("Bottle", 41);
        Run(2);
        Assert.Equal(1, Saw("FinalBars trigger isActivated"));
        Assert.Equal(1, Saw("ExitBars trigger isActivated"));
    }

    [Fact]
    public void ExitLoadsTheNextLevel()
    {
        Load("Level-02");
        Put("Can", 47.5f);
        Put("Bottle", 47.5f);
        Run(1);
        Assert.True(Find<CanMovement>("Can").getCanChangeLvl() && Find<BottleController>("Bottle").getBottleChange());
        Run(1);
        Assert.Equal("Level-03", Scene);
    }

    [Fact]
    public void HoldingRFillsTheRingAndReloadsWithPlayersAtTheirStarts()
    {
        Load("Level-01");
        // Forty frames of R fill the ring past half and forty more finish the reset, so the reset
        // needs between 51 and 80 frames held; the cancel rule shows fifty are too few.
        Put("Can", 5);
        Run(40, KeyCode.R);
        Assert.True(Find<UnityEngine.UI.Image>("Ring").fillAmount > 0.5f);
        Assert.True(Find("ResetFx").activeSelf);
        Run(40, KeyCode.R);
        Assert.Equal(2, Saw("scene Level-01"));
        Assert.Equal(0f, Find("Can").transform.position.x);
    }

    [Fact]
    public void CameraFollowsAndZoomsOutAsPlayersSpread()
    {
        Load("Level-01");
        // Three hundred frames let the camera settle on the players' midpoint: the can at 0 and
        // the bottle at -1.5 give -0.75.
        Run(300);
        Camera camera = Find<Camera>("Camera");
        Assert.Equal(-0.75f, camera.transform.position.x, 0.05f);
        float together = camera.orthographicSize;
        Put("Can", 10);
        Run(300);
        // With the can at 10 the midpoint is (10 - 1.5) / 2 = 4.25, and the wider spread must
        // raise the size by more than 2.
        Assert.Equal(4.25f, camera.transform.position.x, 0.05f);
        Assert.True(camera.orthographicSize > together + 2);
    }

    [Fact]
    public void TutorialTextShowsWhileAPlayerIsInside()
    {
        Load("Level-01");
        Assert.False(Find("ShootingText").activeSelf);
        Put("Can", 3);
        Run(1);
        Assert.True(Find("ShootingText").activeSelf);
        Put("Can", 6);
        Run(1);
        Assert.False(Find("ShootingText").activeSelf);
    }

    [Fact]
    public void BoxFreezesWhileAPlayerIsNear()
    {
        Load("Level-01");
        // The box freezes fully while the can is at 35 and goes back to rotation-only freezing at
        // 30.
        Put("Can", 35);
        Run(1);
        Assert.Equal(RigidbodyConstraints2D.FreezeAll, Find<Rigidbody2D>("Box").constraints);
        Put("Can", 30);
        Run(1);
        Assert.Equal(RigidbodyConstraints2D.FreezeRotation, Find<Rigidbody2D>("Box").constraints);
    }

    [Fact]
    public void MenuBottleKeepsBouncing()
    {
        Load("MainMenu");
        Run(20);
        Assert.True(Find("MenuBottle").transform.position.y > -2);
        Assert.True(Find<Animator>("MenuBottle").GetBool("isJumping"));
        Run(100);
        Assert.True(Find("MenuBottle").transform.position.y > -2);
    }
}
