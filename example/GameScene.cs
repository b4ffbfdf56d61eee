/*
 * Builds the scene in code: each object is created, given its components, and has its private
 * serialized fields filled by Set through reflection. Set returns its target, so the calls nest,
 * and an object must exist before a field can point at it; PlayerInput, for one, is added only
 * after the GameController it refers to. Character, Child and Collider hold the steps that several
 * objects share, and Build returns the GameController that ties them together.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.PostProcessing;
using UnityEngine.UI;

/// <summary>
/// The scenes that Unity would load, built in code from blank placeholder objects, with the
/// serialized fields set as the Inspector would set them.
/// </summary>
public static class GameScene
{
    public static GameController Build()
    {
        var camera = new GameObject("Main Camera").AddComponent<Camera>();
        var cameraController = Set(camera.gameObject.AddComponent<CameraController>(), ("mainCamera", camera));

        var ui = new GameObject("UI");
        var view = Set(ui.AddComponent<GameplayView>(), ("compass", Child(ui, "Compass").AddComponent<Image>()),
            ("singal", Child(ui, "Signal").AddComponent<Image>()), ("currentGoalText", Child(ui, "Goal").AddComponent<Text>()));

        var portal = new GameObject("Portal");
        Collider(portal, 1, true);
        // The portal starts inactive, so searches for active objects pass over it until it is
        // turned on.
        portal.SetActive(false);

        var storage = new GameObject("DataStorage").AddComponent<DataStorage>();
        // With MapSize 20 the map is 20 by 20 tiles two units apart, so tile centres run from 0 to
        // 38 on x and z, and the player at (19, 0, 19) starts near its middle.
        storage.CurrentGame = new CurrentGameData { MapSize = 20, Zombies = 6 };

        var bullet = PlayerLoop.Prefab("Bullet");
        bullet.AddComponent<Rigidbody>();
        Collider(bullet, 0.1f, false);
        bullet.AddComponent<Bullet>();

        var player = Character<Player>(new GameObject("Player"));
        var spawn = Child(player.gameObject, "Bullet Spawn");
        // One unit ahead of the player, outside its 0.5 body collider.
        spawn.transform.localPosition = Vector3.forward;
        Set(player, ("shooter", Set(player.gameObject.AddComponent<CharacterShooter>(), ("spawnBulletPoint", spawn.transform), ("bulletPrefab", bullet))));
        player.transform.position = new Vector3(19, 0, 19);

        // The zombie is a template: GameController clones it once for each zombie of the session.
        var zombie = Character<Zombie>(PlayerLoop.Prefab("Zombie"));
        Set(zombie, ("attacker", zombie.gameObject.AddComponent<CharacterAttacker>()));
        var detector = Child(zombie.gameObject, "Detector");
        // The detector's trigger, radius 3, reaches well past the zombie's 0.5 body.
        Collider(detector, 3, true);
        Set(detector.AddComponent<ZombieDetector>(), ("aiController", Set(zombie.gameObject.AddComponent<ZombieAIController>(), ("zombie", zombie))));

        var antenna = new GameObject("Antenna");
        antenna.AddComponent<GrabableObject>();
        var handler = antenna.AddComponent<AntennaHandler>();
        // The light field is public, so it is set directly; Set looks only at non-public fields.
        handler.light = antenna.AddComponent<Light>();
        Collider(antenna, 1, true);
        antenna.transform.position = new Vector3(8, 0.5f, 30);

        var game = Set(new GameObject("Game").AddComponent<GameController>(), ("uiController", Set(ui.AddComponent<UIController>(), ("gameplayView", view))),
            ("player", player), ("mapPortal", portal.AddComponent<MapPortal>()), ("mapController", new GameObject("Map").AddComponent<MapController>()),
            ("cameraController", cameraController), ("dataStorage", storage), ("antenna", handler), ("zombiePrefab", zombie.gameObject));
        Set(player.gameObject.AddComponent<PlayerInput>(), ("player", player), ("gameController", game));

        var ambience = new GameObject("Ambience");
        foreach (var sound in new[] { "Wind", "Crows", "Groan" })
        {
            Child(ambience, sound).AddComponent<AudioSource>();
        }
        ambience.AddComponent<RandomSoundPlayer>();
        return game;
    }

    /// <summary>
    /// The post-processing example: a wheel spun with the arrow keys that feeds a motion-vector
    /// material from the factory.
    /// </summary>
    public static ExampleWheelController BuildWheel(MaterialFactory materials)
    {
        var wheel = new GameObject("Wheel");
        wheel.AddComponent<Rigidbody>();
        var controller = wheel.AddComponent<ExampleWheelController>();
        controller.acceleration = 20;
        controller.motionVectorRenderer = wheel.AddComponent<Renderer>();
        controller.motionVectorRenderer.material = materials.Get("Hidden/Post FX/Motion Vectors");
        return controller;
    }

    /// <summary>
    /// Gives a body the parts every character shares (agent, body collider, health, movement,
    /// grabbing, animator) and links them into the new T's fields.
    /// </summary>
    private static T Character<T>(GameObject body) where T : Character, new()
    {
        body.AddComponent<NavMeshAgent>();
        Collider(body, 0.5f, false);
        return Set(body.AddComponent<T>(), ("health", body.AddComponent<CharacterHealth>()), ("movement", body.AddComponent<CharacterMovement>()),
            ("graber", body.AddComponent<CharacterGraber>()), ("characterAnimator", body.AddComponent<Animator>()));
    }

    private static GameObject Child(GameObject parent, string name)
    {
        var child = new GameObject(name);
        // SetParent keeps the world position, so the next line is what puts the child on the
        // parent's origin.
        child.transform.SetParent(parent.transform);
        child.transform.localPosition = Vector3.zero;
        return child;
    }

    private static void Collider(GameObject body, float radius, bool isTrigger)
    {
        var collider = body.AddComponent<SphereCollider>();
        collider.radius = radius;
        collider.isTrigger = isTrigger;
    }

    private static T Set<T>(T target, params (string name, object value)[] fields)
    {
        foreach (var (name, value) in fields)
        {
            var type = target.GetType();
            // Climbs from the runtime type through its base types until one declares the field, so
            // a field inherited from a base class is found too; a name that no class in the chain
            // declares runs type to null, and the next GetField throws.
            while (type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic) == null)
            {
                type = type.BaseType;
            }
            type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
        }
        return target;
    }
}
