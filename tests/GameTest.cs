using UnityEngine;
using Xunit;

// The engine stand-in keeps one scene in static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts afresh; the scripts' static fields keep their values across scenes, so they are set back too.</summary>
public abstract class GameTest
{
    protected GameObject Player;

    protected GameTest()
    {
        Host.Reset();
        PlayerControl.inverted = false;
        PlayerControl.verticalMult = 1;
    }

    protected Vector3 At => Player.transform.position;

    /// <summary>The tutorial level, run until the player has landed on the floor.</summary>
    protected void Level()
    {
        Player = Scenes.Tutorial();
        Run(20);
    }

    protected static void Run(int frames, params string[] keys) => Mouse(0, 0, frames, keys);

    protected static void Mouse(float x, float y, int frames, params string[] keys)
    {
        Input.Set(x, y, keys);
        for (int i = 0; i < frames; i++)
            Host.Frame(Scenes.FrameTime);
    }
}
