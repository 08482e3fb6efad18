using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuAndLevelTests : GameTest
{
    [Fact]
    public void PlayShowsTheLevelListAndTutorialLoadsItsScene()
    {
        Cursor.lockState = CursorLockMode.Locked;
        var menu = Scenes.Menu();
        // One frame runs the menu's Start, which is expected to free the cursor that was locked
        // just above.
        Run(1);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);

        menu.ClickPlay();
        Assert.False(menu.Title.enabled);
        Assert.False(menu.playButton.gameObject.activeSelf);
        Assert.True(menu.tutorialButton.gameObject.activeSelf);
        Assert.True(menu.Levels.enabled);

        menu.LoadTutorial();
        Run(1);
        Assert.Equal("Tutorial", SceneManager.GetActiveScene().name);
        Assert.Empty(Host.Objects);
    }

    [Fact]
    public void MouseTurnsTheBodyAndCameraSmoothedWithPitchClamped()
    {
        Level();
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        var camera = Camera.main.transform;

        Mouse(1, 0, 1);
        // One frame of mouse X at 1 turns the body 3 degrees of yaw. The yaw then reaches 6 over
        // frames with no sideways movement, which shows the turn keeps easing after the input
        // stops.
        Assert.Equal(3, Player.transform.eulerAngles.y, 3);
        Mouse(0, 100, 40);
        Assert.Equal(6, Player.transform.eulerAngles.y, 3);
        // Pitch reads 0 to 360, with positive looking down, so 305 is 55 degrees up: the limit,
        // however much further the mouse pushes.
        Assert.Equal(360 - 55, camera.eulerAngles.x, 3);
        Mouse(0, -100, 40);
        Assert.Equal(55, camera.eulerAngles.x, 3);

        PlayerControl.inverted = true;
        Run(1);
        // Once inverted, the body reads a roll of 180 and reads its yaw of 6 as 354.
        Assert.Equal(180, Player.transform.eulerAngles.z, 3);
        Assert.Equal(360 - 6, Player.transform.eulerAngles.y, 3);
    }

    [Fact]
    public void MovePadShuttlesWhileActiveAndAnInactiveOneStays()
    {
        var pad = Scenes.Box("Pad", "MovePad", 0, new Vector3(1, 2, 3), new Vector3(2, 1, 2)).AddComponent<MovePad>();
        pad.axis = 'X';
        pad.distance = 2;
        var idle = Scenes.Box("Idle", "MovePad", 0, new Vector3(5, 2, 3), new Vector3(2, 1, 2)).AddComponent<MovePad>();
        idle.axis = 'y';
        idle.distance = 4;
        idle.active = false;

        // The axis is given as upper-case X here and the pad still moves along x. The == checks
        // rely on Vector3's 1e-5 tolerance to absorb float error.
        Run(9);
        Assert.True(new Vector3(2.8f, 2, 3) == pad.transform.position);
        Run(8);
        // The pad has turned back toward its start, and going from 1.2 to 1.4 in the next frame
        // shows it is moving out again.
        Assert.True(new Vector3(1.2f, 2, 3) == pad.transform.position);
        Run(1);
        Assert.True(new Vector3(1.4f, 2, 3) == pad.transform.position);
        Assert.True(new Vector3(5, 2, 3) == idle.transform.position);
    }

    [Fact]
    public void HintTriggersShowTheirHintAndOnlyHintTwoRemovesTheBarrier()
    {
        Level();
        var tutorial = Player.GetComponent<Tutorial>();
        tutorial.barrier = Scenes.Box("Barrier", "Untagged", 0, new Vector3(10, 1, 10), new Vector3(1, 1, 1));
        // The null fills the slot before it, so the new trigger sits at index 2, on the walk ahead
        // at z 5.
        tutorial.TutorialTriggers.AddRange(new[] { null, Scenes.Box("2", "Untagged", 12, new Vector3(0, 1, 5), new Vector3(4, 2, 1), true) });

        Run(12, "w");
        Assert.StartsWith("Gray objects", tutorial.Display.text);
        Assert.False(tutorial.TutorialTriggers[0].activeSelf);
        Assert.Contains(tutorial.barrier, Host.Objects);

        Run(10, "w");
        Assert.StartsWith("Purple cubes", tutorial.Display.text);
        Assert.False(tutorial.TutorialTriggers[2].activeSelf);
        Assert.DoesNotContain(tutorial.barrier, Host.Objects);
    }
}
