// The host's part: builds the objects that the scenes would hold, feeds one line of standard input a frame
// ("Play" or "Tutorial" clicks that button; any other line lists the keys held, with "mouse X Y" for mouse
// movement) and runs the frames through the engine stand-in, printing what happens.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The menu's objects are built before the first frame. menu is null only while the tutorial scene
// is active, which the ?. checks below rely on.
var menu = Scenes.Menu();
var scene = SceneManager.GetActiveScene();
Text display = null;
string hint = null;
for (int frame = 1; !Host.QuitAsked && Console.ReadLine() is string line; frame++)
{
    // A click counts only while that button's object is active. Otherwise the word falls to the
    // last branch and is held as a key name.
    if (line == "Play" && menu?.playButton.gameObject.activeSelf == true)
        menu.ClickPlay();
    else if (line == "Tutorial" && menu?.tutorialButton.gameObject.activeSelf == true)
        menu.LoadTutorial();
    else
    {
        // Mouse movement may sit anywhere in the line: "w mouse 1.5 -2" gives X 1.5, Y -2 and the
        // key "w".
        var mouse = Regex.Match(line, @"mouse (-?[\d.]+) (-?[\d.]+)");
        float Moved(int axis) => mouse.Success ? float.Parse(mouse.Groups[axis].Value, CultureInfo.InvariantCulture) : 0;
        // The movement text is cut out first so its numbers are not read as keys; a failed match
        // has Index 0 and Length 0, so Remove leaves the line whole. "mouse \d" keeps a button
        // such as "mouse 0" as one key.
        Input.Set(Moved(1), Moved(2),
            Regex.Matches(line.Remove(mouse.Index, mouse.Length), @"mouse \d|\S+").Select(m => m.Value).ToArray());
    }
    // A snapshot taken before the frame, so the objects whose destroys fall due can be listed.
    var before = Host.Objects.ToList();
    Host.Frame(Scenes.FrameTime);
    var player = GameObject.FindGameObjectWithTag("Player")?.transform.position;
    Console.WriteLine($"frame {frame}" + (player is Vector3 p ? $": player at ({p.x:0.00}, {p.y:0.00}, {p.z:0.00})" : ""));
    // The hint is printed only when the display text changes.
    if (display != null && display.text != hint)
        Console.WriteLine("hint: " + (hint = display.text));
    // Host.Frame swaps the scene at the end of the frame and clears every object, so the host
    // builds the new scene's objects itself.
    if (!SceneManager.GetActiveScene().Equals(scene))
    {
        scene = SceneManager.GetActiveScene();
        Console.WriteLine("scene loaded: " + (scene.name ?? scene.buildIndex.ToString()));
        hint = null;
        // Any scene not named "Tutorial", such as build index 0, is rebuilt as the menu.
        menu = scene.name == "Tutorial" ? null : Scenes.Menu();
        display = menu == null ? Scenes.Tutorial().GetComponent<Tutorial>().Display : null;
    }
    else
        foreach (var gone in before.Except(Host.Objects))
            Console.WriteLine("gone: " + gone.name);
}

/// <summary>The scenes, built in code as the scene files would hold them.</summary>
public static class Scenes
{
    /// <summary>
    /// 0.02 seconds a frame gives 50 frames to one second of game time.
    /// </summary>
    public const float FrameTime = 0.02f;

    /// <summary>Scene 0: the title and Play button shown, the level list and Tutorial button hidden.</summary>
    public static MenuManager Menu()
    {
        // Each new GameObject adds itself to Host.Objects, so building it puts it in the active
        // scene.
        var menu = new GameObject("Menu").AddComponent<MenuManager>();
        menu.Title = new GameObject("Title").AddComponent<Text>();
        menu.Levels = new GameObject("Levels").AddComponent<Text>();
        menu.Levels.enabled = false;
        menu.playButton = new GameObject("Play").AddComponent<Button>();
        menu.tutorialButton = new GameObject("Tutorial").AddComponent<Button>();
        menu.tutorialButton.gameObject.SetActive(false);
        return menu;
    }

    /// <summary>The scene "Tutorial": a floor, the player facing +z, a hint trigger, a destructible box and the goal.</summary>
    public static GameObject Tutorial()
    {
        Box("Floor", "Untagged", 8, new Vector3(0, -0.5f, 0), new Vector3(40, 1, 40));
        var player = Child(null, "Player", new Vector3(0, 2, 0));
        player.tag = "Player";
        var control = player.AddComponent<PlayerControl>();
        control.PlayerSpawn = Child(null, "PlayerSpawn", new Vector3(0, 2, 0));
        // The camera sits at world y 2.6, 0.6 above the player's pivot, and is tagged so that
        // Camera.main finds it.
        Child(player, "Main Camera", new Vector3(0, 2.6f, 0)).AddComponent<Camera>().gameObject.tag = "MainCamera";
        var shooter = player.AddComponent<PlayerShooter>();
        shooter.plr = player;
        // The barrel sits 0.3 up and 1 ahead of the player along +z. As a child, it moves and
        // turns with the player.
        shooter.barrel = Child(player, "Barrel", new Vector3(0, 2.3f, 1));
        shooter.projectile = new GameObject("Projectile");
        // Taken out of Host.Objects, the projectile gets no Start or Update, collides with nothing
        // and acts only as the original that Instantiate copies.
        Host.Objects.Remove(shooter.projectile);
        shooter.projectile.AddComponent<Projectile>();
        var shot = shooter.projectile.GetComponent<CharacterController>();
        // Extents come out at 0.1 on each axis.
        shot.radius = 0.1f;
        shot.height = 0.2f;
        player.AddComponent<CameraControl>();
        player.AddComponent<Collision>();
        player.AddComponent<MessageControl>();
        var tutorial = player.AddComponent<Tutorial>();
        tutorial.Display = new GameObject("Display").AddComponent<Text>();
        // The trigger spans z 2.5 to 3.5. Physics.Step sends OnTriggerEnter to the scripts of a
        // character controller that overlaps it.
        tutorial.TutorialTriggers = new List<GameObject> { Box("0", "Untagged", 12, new Vector3(0, 1, 3), new Vector3(4, 2, 1), true) };
        Box("Destructible", "Destruct", 0, new Vector3(0, 1, 8), new Vector3(2, 2, 2)).AddComponent<DestructScript>();
        Box("Goal", "Goal", 0, new Vector3(6, 0.5f, 0), new Vector3(2, 1, 8));
        return player;
    }

    /// <summary>
    /// The collider is centred on position, and size gives full edge lengths. Trigger boxes neither
    /// block Move nor stop rays.
    /// </summary>
    public static GameObject Box(string name, string tag, int layer, Vector3 position, Vector3 size, bool isTrigger = false)
    {
        var box = Child(null, name, position);
        box.tag = tag;
        box.layer = layer;
        var collider = box.AddComponent<Collider>();
        collider.size = size;
        collider.isTrigger = isTrigger;
        return box;
    }

    static GameObject Child(GameObject parent, string name, Vector3 position)
    {
        var child = new GameObject(name);
        // The position is set before the parent because the parent setter keeps the world position
        // and turns it into an offset from the parent.
        child.transform.position = position;
        child.transform.parent = parent?.transform;
        return child;
    }
}
