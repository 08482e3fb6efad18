/*
 * Drive the player controller through the tutorial level and check walking, jumping and the effect
 * of each tagged trigger or solid box, often by tracing one frame of motion. The expectations
 * assume frames of 0.02 seconds, gravity of 9.8 times 4.5 and a walk of 0.2 per frame. The static
 * gravity flags are read and set between frames because the scripts keep them across frames and
 * scenes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PlayerTests : GameTest
{
    [Fact]
    public void WalksAndStrafesOnTheFloorAndSlowerInTheAir()
    {
        Level();
        // 1.08 is 1 plus the controller's 0.08 skin, because Move stands the skin clear of the
        // floor.
        Assert.Equal(1.08f, At.y, 3);
        Run(1, "w");
        Assert.Equal(0.2f, At.z, 3);
        Run(1, "d");
        Assert.Equal(0.2f, At.x, 3);

        Run(1, "space");
        // The first frame leaves the floor. In the second frame the player is already airborne, so
        // holding s moves back only 0.132 instead of 0.2.
        Run(1, "space", "s");
        Assert.Equal(0.2f - 0.132f, At.z, 3);
    }

    [Fact]
    public void JumpsAtTwentyOnlyFromTheFloor()
    {
        Level();
        Run(1, "space");
        // The first jump frame moves by a speed of 20, less one frame of gravity (9.8 × 4.5 ×
        // 0.02), times 0.02 seconds.
        Assert.Equal((20 - 9.8f * 0.02f * 4.5f) * 0.02f, At.y - 1.08f, 3);
        Run(5);
        // This is a fresh press while the player is still in the air. The peak bound of 1.08 + 20²
        // / (2 × 44.1), about 5.62, holds only if this press adds no jump.
        Run(1, "space");
        float peak = 0;
        // The peak is sampled before each frame runs.
        for (int i = 0; i < 60; i++, Run(1))
            peak = System.MathF.Max(peak, At.y);
        Assert.InRange(peak, 5f, 1.08f + 20 * 20 / (2 * 9.8f * 4.5f));
        Assert.Equal(1.08f, At.y, 3);

        Run(1, "space");
        // Back on the floor, a jump works again: one frame lifts the player from 1.08 to about
        // 1.44.
        Assert.True(At.y > 1.4f);
    }

    [Fact]
    public void WaterLightensGravityAndSlowsUntilLeft()
    {
        Level();
        var water = Scenes.Box("Water", "Water", 0, new Vector3(0, 1, 0), new Vector3(4, 4, 4), true);
        Run(1);
        // The player meets the water trigger in the first frame's physics step, which sets the
        // multiplier to 0.3.
        Assert.Equal(0.3f, PlayerControl.verticalMult);
        Run(1, "w");
        // The walk in water is a quarter of 0.2 per frame.
        Assert.Equal(0.05f, At.z, 3);
        Run(1, "space");
        // The jump speed is halved to 10, and gravity is scaled by the same 0.3.
        Assert.Equal((10 - 9.8f * 0.02f * 4.5f * 0.3f) * 0.02f, At.y - 1.08f, 3);

        Run(100);
        water.transform.position = new Vector3(0, 1, 20);
        // Moving the water away ends the overlap, so the next physics step sends the exit.
        Run(1);
        Assert.Equal(1, PlayerControl.verticalMult);
        Run(1, "w");
        // The 0.25 is the 0.05 from the water step plus one full 0.2 step.
        Assert.Equal(0.25f, At.z, 3);
    }

    [Fact]
    public void JumpPadLaunchesUpAtThirty()
    {
        Level();
        Scenes.Box("Pad", "JumpPad", 0, new Vector3(0, 0.5f, 0), new Vector3(2, 1, 2), true);
        // The pad is met in the first frame's physics step, which runs after Update, so the launch
        // speed of 30 shows up only in the second frame's move.
        Run(2);
        Assert.Equal((30 - 9.8f * 0.02f * 4.5f) * 0.02f, At.y - 1.08f, 3);
    }

    [Fact]
    public void HazardsAndLeavingTheLevelRespawnWithGravityNormal()
    {
        Level();
        Scenes.Box("Lava", "Bad", 0, new Vector3(0, 1, 0), new Vector3(2, 2, 2), true);
        PlayerControl.inverted = true;
        Run(1);
        Assert.False(PlayerControl.inverted);
        // The exact match is possible because the trigger is sent in the physics step, after every
        // Update of that frame.
        Assert.True(new Vector3(0, 2, 0) == At);

        foreach (var y in new[] { -20f, 200f })
        {
            // Below the level or far above it, one frame returns the player to x and z of 0.
            Player.transform.position = new Vector3(10, y, 10);
            Run(1);
            Assert.Equal(0, At.x);
            Assert.Equal(0, At.z);
        }
    }

    [Fact]
    public void KnockbackThrowsAwayFromTheBlockAndNeverDown()
    {
        Level();
        // The block sits ahead of and above the player's centre, so the expected push goes back in
        // z and still upward.
        var block = Scenes.Box("Block", "Knockback", 0, new Vector3(0, 2.4f, 0.8f), new Vector3(1, 1, 1), true);
        block.transform.localRotation = Quaternion.AngleAxis(180, Vector3.up);
        Run(2);
        Assert.True(At.z < -0.1f);
        Assert.True(At.y > 1.2f);
    }

    [Fact]
    public void InverterFlipsGravityAndTheNextFlipsItBack()
    {
        Level();
        // The ceiling's underside is at 6, which puts an inverted player at 6 − 1.08.
        Scenes.Box("Ceiling", "Untagged", 8, new Vector3(0, 6.5f, 0), new Vector3(40, 1, 40));
        Scenes.Box("Inverter", "Invert", 0, new Vector3(0, 1, 0), new Vector3(2, 2, 2), true);
        Run(60);
        Assert.True(PlayerControl.inverted);
        Assert.Equal(6 - 1.08f, At.y, 3);
        Assert.Equal(180, Player.transform.eulerAngles.z, 3);

        Scenes.Box("Inverter", "Invert", 0, new Vector3(0, 4.5f, 3), new Vector3(2, 2, 2), true);
        // Fifteen frames at 0.2 carry the player about 3 along z, under the second inverter at the
        // ceiling.
        Run(15, "w");
        Run(60);
        Assert.False(PlayerControl.inverted);
        Assert.Equal(1.08f, At.y, 3);
        Assert.Equal(0, Player.transform.eulerAngles.z, 3);
    }

    [Fact]
    public void RidesAMovePadItStandsOn()
    {
        Level();
        var pad = Scenes.Box("Pad", "MovePad", 0, new Vector3(10, 3, 0), new Vector3(3, 1, 3)).AddComponent<MovePad>();
        pad.axis = 'z';
        pad.distance = 6;
        // The player is dropped onto the pad's top at 3.5 and should then ride it.
        Player.transform.position = new Vector3(10, 5, 0);
        Run(10);
        float offset = At.z - pad.transform.position.z;
        Run(10);
        Assert.True(pad.transform.position.z > 3);
        // The offset to the pad along z stays the same while the pad moves, which shows the player
        // is carried with it.
        Assert.Equal(offset, At.z - pad.transform.position.z, 3);
        Assert.Equal(3.5f + 1.08f, At.y, 3);
    }

    [Fact]
    public void GoalLoadsTheMenuAndEscapeQuits()
    {
        // Loading Tutorial by name leaves a build index of -1, so the 0 checked at the end can
        // only come from a load by index.
        SceneManager.LoadScene("Tutorial");
        Run(1);
        Level();
        // The escape key is matched through KeyCode's lower-cased name.
        Run(1, "escape");
        Assert.True(Host.QuitAsked);

        // Both statics are set off their defaults here so that the checks below can show the goal
        // sets them back.
        PlayerControl.verticalMult = 0.3f;
        Run(22, "d");
        PlayerControl.inverted = true;
        Run(8, "d");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.False(PlayerControl.inverted);
        Assert.Equal(1, PlayerControl.verticalMult);
        Assert.Empty(Host.Objects);
    }
}
