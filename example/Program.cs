// Plays the part of Unity's player: builds the scene, runs the frame loop from standard input and
// prints the screen as text.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.PostProcessing;

// Invariant culture makes float parsing and the printed numbers use a dot, e.g. "mouse 0.5 2",
// whatever the machine's locale.
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
var seed = Array.IndexOf(args, "--seed");
if (seed >= 0)
{
    UnityEngine.Random.InitState(int.Parse(args[seed + 1]));
}

var materials = new MaterialFactory();
// The argument "wheel" runs only the wheel example; game stays null then, and otherwise the null
// wheel reads as false through Object's bool conversion.
var wheel = args.Contains("wheel") ? GameScene.BuildWheel(materials) : null;
var game = wheel ? null : GameScene.Build();
var mapShown = false;
string line;
while ((line = Console.ReadLine()) != null)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    try
    {
        switch (words.FirstOrDefault())
        {
            // A blank line runs no frame and prints nothing.
            case null:
                continue;
            case "mouse":
                Input.mousePosition = new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0);
                break;
            case "pause":
            case "resume":
                PlayerLoop.Pause(words[0] == "pause");
                break;
            default:
                // "N KEY..." runs N frames with the named keys held, e.g. "30 W Space"; a bad
                // number or an unknown key name throws one of the exceptions caught below.
                PlayerLoop.Run(int.Parse(words[0]), words.Skip(1).Select(Enum.Parse<KeyCode>).ToArray());
                break;
        }
    }
    catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
    {
        Console.WriteLine("input: N KEY..., mouse X Y, pause or resume");
        continue;
    }

    if (wheel)
    {
        var body = wheel.GetComponent<Rigidbody>();
        // In wheel mode each command prints one line: the time, the spin and the _MotionAmount
        // float read from the wheel's material.
        Console.WriteLine($"t={Time.time:0.00} angularVelocity={Xyz(body.angularVelocity)} motionAmount={wheel.motionVectorRenderer.material.GetFloat(Shader.PropertyToID("_MotionAmount")):0.000}");
        continue;
    }

    var map = game.MapController.MapInstance;
    var antenna = UnityEngine.Object.FindObjectOfType<AntennaHandler>();
    // The map line is printed once, after the first command that finds the map built.
    if (map != null && !mapShown)
    {
        mapShown = true;
        var placement = MapManager.GetTileSafe(map.Tiles, map.wifiPlacePointX, map.wifiPlacePointY).transform.position;
        Console.WriteLine($"map size={map.Tiles.GetLength(0)} placement={Xz(placement)} portal={Xz(game.MapPortal.transform.position)} antenna={Xz(antenna.transform.position)} player={Xz(game.Player.transform.position)}");
    }

    var view = game.UIController.GameplayView;
    // The compass angle is that of the image's rotated x axis in the x-y plane, in degrees: a 90°
    // turn about z prints 90.
    var needle = view.Compass.transform.rotation * new Vector3(1, 0, 0);
    // Each zombie prints as its state's type name, its health and its x-z position, joined with
    // ":" and "@".
    var zombies = UnityEngine.Object.FindObjectsOfType<ZombieAIController>().Select(z => $"{z.CurrentState?.GetType().Name}:{z.Zombie.Health.HealthAmount}@{Xz(z.transform.position)}");
    Console.WriteLine($"t={Time.time:0.00} camera={game.CameraController.CurrentState?.GetType().Name} fov={game.CameraController.MainCamera.fieldOfView:0.#} goal=\"{view.CurrentGoalText.text}\" "
        + $"signal={view.Singal.fillAmount} light={antenna.color} intensity={antenna.light.intensity:0.0} compass={MathF.Atan2(needle.y, needle.x) * Mathf.Rad2Deg:0} "
        + $"player={Xyz(game.Player.transform.position)} hp={game.Player.Health.HealthAmount} antenna={game.Player.HasAntena} portal={game.MapPortal.gameObject.activeSelf} "
        + $"session={game.CurrentGame.SessionState} zombies={string.Join(";", zombies)}");
}

PlayerLoop.Quit();
materials.Dispose();
// In wheel mode game is null and no statistics are printed.
var statistics = game ? UnityEngine.Object.FindObjectOfType<DataStorage>().GlobalStatistics : null;
if (statistics != null)
{
    // The colons in the time format are escaped, as custom TimeSpan formats require.
    Console.WriteLine($"statistics games={statistics.GamesPlayed} deaths={statistics.DeadCount} zombiesKilled={statistics.ZombiesKilled} time={statistics.TimeSpendPlaying:hh\\:mm\\:ss}");
}

static string Xz(Vector3 v) => $"({v.x:0.0},{v.z:0.0})";

static string Xyz(Vector3 v) => $"({v.x:0.0},{v.y:0.0},{v.z:0.0})";
