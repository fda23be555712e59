/*
 * Drives the game's scripts through Program as the console would: each test loads a scene, feeds
 * Step lines and checks the printed status or objects found by name. Play loads the game scene and
 * clears Input. The expected values rely on Frame's order, in which message words run first, then
 * that frame's keys, then FixedUpdate and Update.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// One class, so that the tests, which share the stand-in's static Input, PlayerPrefs and
// SceneManager, never run in parallel.
public class GameTests
{
    private static PlayerInteract Play()
    {
        Program.Load(1);
        // Empties held keys left by an earlier test, so the first E or Space pressed here counts
        // as a key down.
        Input.SetFrame(new HashSet<KeyCode>(), 0.0f, 0.0f);
        return Program.Find("Player").GetComponent<PlayerInteract>();
    }

    [Fact]
    public void ClickInMenuLoadsGame()
    {
        Program.Load(0);
        // The click reaches the MainMenu's Button, and the scene switches within the same Step.
        Assert.StartsWith("scene 1 ", Program.Step("click"));
    }

    [Fact]
    public void WalkingSetsVelocityFacingAndAnimation()
    {
        Play();
        Assert.Contains("velocity=5.00,0.00 facing=0 walking=yes", Program.Step("right"));
        Assert.Contains("velocity=-5.00,0.00 facing=180 walking=yes", Program.Step("left"));
        Assert.Contains("velocity=0.00,0.00 facing=180 walking=no", Program.Step(""));
    }

    [Fact]
    public void JumpingOnlyFromTheGround()
    {
        Play();
        Program.Step("Space");
        Assert.Contains("velocity=0.00,4.00 facing=0 walking=no jumping=yes", Program.Step(""));
        Program.Step("Space");
        Assert.Contains("velocity=0.00,4.00", Program.Step(""));
        // The Platform contact is sent before Space is set in the same frame, so FixedUpdate
        // already sees the player grounded and a second jump adds 4 to make 8.
        Assert.Contains("velocity=0.00,8.00", Program.Step("hit:Platform Space"));
    }

    [Fact]
    public void LadderClimbsAndHidesItsChildUntilLeft()
    {
        Play();
        Assert.Contains("velocity=0.00,5.00 facing=0 walking=yes jumping=no ladder=hidden", Program.Step("enter:Ladder up W"));
        // Replaces the climbing velocity of 5 with 0 once the keys are released.
        Assert.Contains("velocity=0.00,0.00", Program.Step(""));
        Assert.EndsWith("ladder=shown", Program.Step("exit:Ladder"));
        string status = Program.Step("up W");
        Assert.Contains("velocity=0.00,0.00", status);
        Assert.EndsWith("ladder=shown", status);
    }

    [Fact]
    public void PickingUpEquipmentShowsNegativeThoughts()
    {
        Play();
        Assert.Contains("thoughts=negative", Program.Step("enter:Equipment E"));
    }

    [Fact]
    public void MachineProcessesNegativeThoughtsWhileEIsHeld()
    {
        Play();
        GameObject timerHandler = Program.Find("TimerHandler");
        // Without negative thoughts, five frames of E at the machine leave the bar at 0 and the
        // timer hidden.
        Assert.Contains("bar=0.00 thoughts=none", Program.Step("enter:Machine E *5"));
        Assert.False(timerHandler.activeSelf);

        // An empty frame releases E so that the next E is a fresh key down.
        Program.Step("");
        Program.Step("enter:Equipment E");
        Program.Step("enter:Machine");
        Assert.Contains("bar=0.50 thoughts=negative", Program.Step("E *50"));
        Assert.True(timerHandler.activeSelf);
        Program.Step("");
        Assert.False(timerHandler.activeSelf);
        // After a release, one frame of E shows the bar restarted near zero.
        Assert.Contains("bar=0.01 thoughts=negative", Program.Step("E"));
        Assert.True(timerHandler.activeSelf);
        Program.Step("exit:Machine E");
        Assert.False(timerHandler.activeSelf);

        Program.Step("enter:Machine");
        Assert.Contains("thoughts=negative", Program.Step("E *100"));
        Assert.Contains("thoughts=positive", Program.Step("E"));
    }

    [Fact]
    public void ServingPositiveThoughtsHurtsEnemyUntilWin()
    {
        PlayerInteract pInteract = Play();
        Assert.Contains("enemy=1.00", Program.Step("hit:Serve E"));
        Program.Find("Enemy").GetComponent<Enemy>().SetColor(Color.red);
        Assert.Equal(Color.red, Program.Find("HealthBar").GetComponent<SpriteRenderer>().color);

        // PlayerPrefs outlives each test, so the seeded 0 proves that the win writes 1.
        PlayerPrefs.SetInt("GameOverStatus", 0);
        foreach (string enemy in new[] { "0.80", "0.60", "0.40", "0.20" })
        {
            Program.Step("");
            // Set directly to skip the machine; the empty Step before it releases E.
            pInteract.hasPositiveThoughts = true;
            Assert.Contains("enemy=" + enemy, Program.Step("E"));
        }
        Program.Step("");
        pInteract.hasPositiveThoughts = true;
        // The game-over scene is built at the end of this frame and has run only Awake and Start,
        // so neither win nor lose shows yet.
        Assert.Equal("scene 2", Program.Step("E"));
        Assert.Equal(1, PlayerPrefs.GetInt("GameOverStatus"));
    }

    [Fact]
    public void SanityDrainsTurnsRedAndEndsTheGame()
    {
        Play();
        // One frame takes 0.0001 off the countdown of 1.0 set by Load, and the SanityBar's x scale
        // follows it.
        Assert.Contains("sanity=0.9999 red=no", Program.Step(""));
        Assert.Equal(0.9999f, Program.Find("SanityBar").transform.localScale.x, 4);

        MainTimer mainTimer = Program.Find("HUD").GetComponent<MainTimer>();
        mainTimer.countdown = 0.3f;
        Assert.Contains("red=yes", Program.Step(""));

        PlayerPrefs.SetInt("GameOverStatus", 1);
        // Less than one frame's drain of 0.0001, so this frame ends the game as a loss.
        mainTimer.countdown = 0.00005f;
        Assert.Equal("scene 2", Program.Step(""));
        Assert.Equal(0, PlayerPrefs.GetInt("GameOverStatus"));
    }

    [Fact]
    public void GameOverShowsStatusAndRestarts()
    {
        PlayerPrefs.SetInt("GameOverStatus", 1);
        Program.Load(2);
        Assert.Equal("scene 2 win", Program.Step(""));
        PlayerPrefs.SetInt("GameOverStatus", 0);
        Program.Load(2);
        Assert.Equal("scene 2 lose", Program.Step(""));
        // The restartButton is the only Button in scene 2, and clicking it returns to the menu.
        Assert.Equal("scene 0 menu", Program.Step("click"));
    }
}
