/*
 * Exercise the player's charged shot: charging while mouse 0 is held, firing a copy of the
 * projectile on release, its flight under gravity and its timed removal, and what hits do to
 * destructibles and targets. Fire holds and releases the button and returns the newest shot. Most
 * tests then run frames and check which objects remain in the scene.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ShootingTests : GameTest
{
    /// <summary>Holds mouse 0 until the charge is full and lets go; returns the shot fired.</summary>
    GameObject Fire()
    {
        Run(60, "mouse 0");
        Run(1);
        // Last is used because shots fired earlier may still be in the scene.
        return Host.Objects.Last(o => o.GetComponent<Projectile>() != null);
    }

    [Fact]
    public void ChargesWhileHeldUpToFiftyAndFiresACopyFromTheBarrel()
    {
        Level();
        var shooter = Player.GetComponent<PlayerShooter>();
        Run(1, "mouse 0");
        // After one held frame the charge reads 0.2 plus 50 per second over a 0.02-second frame,
        // which is 1.2.
        Assert.Equal(0.2f + 50 * 0.02f, shooter.power, 3);
        Run(60, "mouse 0");
        // Held long enough, the charge stops at 50, and nothing has been fired yet.
        Assert.Equal(50, shooter.power);
        Assert.DoesNotContain(Host.Objects, o => o.GetComponent<Projectile>() != null);

        Run(1);
        // The prefab stays out of the scene, so the only Projectile in it is the copy.
        var shot = Host.Objects.Single(o => o.GetComponent<Projectile>() != null);
        Assert.NotSame(shooter.projectile, shot);
        Assert.True(shooter.barrel.transform.position == shot.transform.position);
    }

    [Fact]
    public void ShotFliesAlongTheHeadingUnderGravityAndIsGoneAfterFiveSeconds()
    {
        Level();
        Mouse(5, 0, 1);
        // Forty frames let the turn from the single frame of mouse movement settle before the
        // heading is read.
        Run(40);
        float heading = Player.transform.eulerAngles.y * Mathf.PI / 180;
        var shot = Fire();
        Vector3 from = shot.transform.position;
        Run(5);
        Vector3 moved = shot.transform.position - from;
        // Atan2(x, z) is the yaw under Unity's convention of z forward and x right.
        Assert.Equal(heading, System.MathF.Atan2(moved.x, moved.z), 3);
        Assert.True(moved.y < 0);

        // With the floor inactive, the shot falls with nothing to hit.
        Host.Objects.Find(o => o.name == "Floor").SetActive(false);
        // 5 + 240 frames after the release frame is 4.9 seconds, so the shot is still there; 10
        // more frames make 5.1 seconds, and it is gone.
        Run(240);
        Assert.Contains(shot, Host.Objects);
        Run(10);
        Assert.DoesNotContain(shot, Host.Objects);
    }

    [Fact]
    public void ShotIsLiftedByPitchAndMirroredWhileInverted()
    {
        Level();
        PlayerControl.inverted = true;
        var shot = Fire();
        float y = shot.transform.position.y;
        Run(3);
        // With gravity flipped, the shot is expected to rise.
        Assert.True(shot.transform.position.y > y);

        PlayerControl.inverted = false;
        // Mouse Y held up for 20 frames pitches the view up, as in the mouse-look test, so the
        // shot climbs more than 0.1 in 3 frames.
        Mouse(0, 100, 20);
        shot = Fire();
        y = shot.transform.position.y;
        Run(3);
        Assert.True(shot.transform.position.y > y + 0.1f);
    }

    [Fact]
    public void DestructibleGoesAtTheFourthHit()
    {
        Level();
        var box = Host.Objects.Find(o => o.tag == "Destruct");
        // The box is checked as still present before each of the four shots, and each shot is gone
        // within 30 frames of hitting it.
        for (int hit = 1; hit <= 4; hit++)
        {
            Assert.Contains(box, Host.Objects);
            var shot = Fire();
            Run(30);
            Assert.DoesNotContain(shot, Host.Objects);
        }
        Assert.DoesNotContain(box, Host.Objects);
    }

    [Fact]
    public void TargetsDeleteActivateOrSwitchTheirObjects()
    {
        Level();
        Target Aimed(string action, bool negateHealth, GameObject affected)
        {
            // Each target stands 5 ahead of the player, in line with the shot.
            var target = Scenes.Box("Target", "Target", 0, new Vector3(0, 1.3f, 5), new Vector3(2, 2, 0.5f)).AddComponent<Target>();
            target.Action = action;
            target.NegateHealth = negateHealth;
            target.AffectedObjects = new() { affected };
            return target;
        }
        void Hit() { Fire(); Run(30); }

        var wall = Scenes.Box("Wall", "Untagged", 0, new Vector3(10, 1, 10), new Vector3(1, 1, 1));
        // With action Delete and NegateHealth set, one hit removes both the wall and the target
        // itself.
        var target = Aimed("Delete", true, wall);
        Hit();
        Assert.DoesNotContain(wall, Host.Objects);
        Assert.DoesNotContain(target.gameObject, Host.Objects);

        var pad = Scenes.Box("Pad", "MovePad", 0, new Vector3(10, 1, -10), new Vector3(1, 1, 1)).AddComponent<MovePad>();
        pad.active = false;
        pad.axis = 'x';
        pad.distance = 5;
        Run(5);
        Aimed("Activate", true, pad.gameObject);
        Hit();
        Assert.True(pad.active);
        Assert.True(pad.transform.position.x > 10);

        var door = Scenes.Box("Door", "Untagged", 0, new Vector3(-10, 1, 10), new Vector3(1, 1, 1));
        // With action Switch and NegateHealth off, each hit flips the door's active state, and the
        // target stays in the scene.
        target = Aimed("Switch", false, door);
        Hit();
        Assert.False(door.activeSelf);
        Hit();
        Assert.True(door.activeSelf);
        Assert.Contains(target.gameObject, Host.Objects);
    }
}
