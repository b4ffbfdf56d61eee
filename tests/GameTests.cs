using System;
using System.IO;
using UnityEngine;
using UnityEngine.PostProcessing;
using Xunit;
using Object = UnityEngine.Object;
using SessionState = CurrentGameData.SessionStateEnum;

// The engine stand-in is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the example's scene through the frame loop, as Unity's player would.
/// </summary>
public class GameTests
{
    private readonly GameController game;
    private readonly Player player;

    public GameTests()
    {
        PlayerLoop.Reset();
        File.Delete("PlayerPrefs.json");
        Input.mousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0);
        UnityEngine.Random.InitState(1);
        game = GameScene.Build();
        player = game.Player;
    }

    private static T Find<T>() => Object.FindObjectOfType<T>();

    private string Goal => game.UIController.GameplayView.CurrentGoalText.text;

    private Vector3 Placement
    {
        get
        {
            var map = game.MapController.MapInstance;
            return MapManager.GetTileSafe(map.Tiles, map.wifiPlacePointX, map.wifiPlacePointY).transform.position;
        }
    }

    private static GlobalStatisticsData Saved => JsonUtility.FromJson<GlobalStatisticsData>(PlayerPrefs.GetString("GlobalStatistics"));

    private void Begin(uint zombies = 0)
    {
        Find<DataStorage>().CurrentGame.Zombies = zombies;
        PlayerLoop.Run(1, KeyCode.Return);
        PlayerLoop.Run(1, KeyCode.Return);
        PlayerLoop.Run(20);
    }

    private void Grab()
    {
        Find<GrabableObject>().transform.position = player.transform.position;
        PlayerLoop.Run(1);
        PlayerLoop.Run(1, KeyCode.E);
    }

    private ZombieAIController ZombieAt(float z)
    {
        var ai = Find<ZombieAIController>();
        ai.transform.position = player.transform.position + new Vector3(0, 0, z);
        ai.Zombie.Movement.NavAgent.SetDestination(ai.transform.position);
        PlayerLoop.Run(1);
        return ai;
    }

    [Fact]
    public void ReturnPreparesTheMapThenBeginsTheSession()
    {
        PlayerLoop.Run(1, KeyCode.W);
        Assert.IsType<MenuCameraState>(game.CameraController.CurrentState);
        Assert.Equal(new Vector3(19, 0, 19), player.transform.position);

        PlayerLoop.Run(1, KeyCode.Return);
        Assert.Equal(20, game.MapController.MapInstance.Tiles.GetLength(1));
        Assert.Equal(6, Object.FindObjectsOfType<Zombie>().Length);
        Assert.IsType<PreprareGameCameraState>(game.CameraController.CurrentState);
        Assert.Equal(SessionState.None, game.CurrentGame.SessionState);

        PlayerLoop.Run(1, KeyCode.Return);
        Assert.Equal(SessionState.InProgress, game.CurrentGame.SessionState);
        Assert.Equal(1u, Find<DataStorage>().GlobalStatistics.GamesPlayed);
        Assert.Equal("Find antenna and avoid Zombies!", Goal);
        Assert.Same(player.transform, Assert.IsType<GameCameraState>(game.CameraController.CurrentState).objectToFollow);
    }

    [Fact]
    public void KeysMoveThePlayerSlowerWithTheAntenna()
    {
        Begin();
        var start = player.transform.position;
        PlayerLoop.Run(50, KeyCode.W);
        var moved = player.transform.position - start;
        Assert.Equal(10, moved.magnitude, 0.01);
        Assert.Equal(0, Vector3.Distance(moved.normalized, new Vector3(-1, 0, -1).normalized), 0.001);

        Grab();
        start = player.transform.position;
        PlayerLoop.Run(50, KeyCode.D);
        Assert.Equal(7, Vector3.Distance(player.transform.position, start), 0.01);
    }

    [Fact]
    public void ABulletFliesAndDamagesAZombieButNotWhileCarryingTheAntenna()
    {
        Begin(1);
        var zombie = ZombieAt(3).Zombie;
        PlayerLoop.Run(1, KeyCode.Space);
        Assert.Single(Object.FindObjectsOfType<Bullet>());

        PlayerLoop.Run(25);
        Assert.Equal(90u, zombie.Health.HealthAmount);
        Assert.Empty(Object.FindObjectsOfType<Bullet>());

        Grab();
        PlayerLoop.Run(1, KeyCode.Space);
        Assert.Empty(Object.FindObjectsOfType<Bullet>());
    }

    [Fact]
    public void TheAntennaIsGrabbedAndDroppedWithTheGoalTexts()
    {
        Begin();
        var antenna = Find<GrabableObject>();
        Grab();
        Assert.True(player.HasAntena);
        Assert.Same(player.transform, antenna.transform.parent);
        Assert.Equal("Place antenna in a place with the best signal!", Goal);

        PlayerLoop.Run(1, KeyCode.E);
        Assert.False(player.HasAntena);
        Assert.Null(antenna.transform.parent);
        Assert.Equal(0.5f, antenna.transform.position.y);
        Assert.Equal("Find antenna and avoid Zombies!", Goal);
    }

    [Fact]
    public void TheSignalOpensThePortalNearThePlacementTileAndTheCompassPointsAlong()
    {
        Begin();
        var antenna = Find<AntennaHandler>();
        antenna.transform.position = Placement + new Vector3(1, 0.5f, 0);
        player.transform.position = game.MapPortal.transform.position + new Vector3(0, 0, 5);
        PlayerLoop.Run(1);
        Assert.True(game.MapPortal.gameObject.activeSelf);
        Assert.Equal(AntennaHandler.EnLight.Green, antenna.color);
        Assert.Equal(30, antenna.light.intensity);
        Assert.Equal(1, antenna.signal.fillAmount);
        var needle = antenna.compass.transform.rotation * new Vector3(1, 0, 0);
        Assert.Equal(0, Vector3.Distance(needle, Vector3.up), 0.001);

        antenna.transform.position = Placement + new Vector3(30, 0.5f, 0);
        PlayerLoop.Run(1);
        Assert.False(game.MapPortal.gameObject.activeSelf);
        Assert.Equal(AntennaHandler.EnLight.Red, antenna.color);
        Assert.Equal(Color.red, antenna.light.color);
    }

    [Theory]
    [InlineData(2, AntennaHandler.EnLight.Green, 0.8f)]
    [InlineData(10, AntennaHandler.EnLight.Orange, 0.6f)]
    [InlineData(25, AntennaHandler.EnLight.Red, 0.4f)]
    public void EachSignalBandBeginsAtItsEdge(float distance, AntennaHandler.EnLight color, float fill)
    {
        Begin();
        var antenna = Find<AntennaHandler>();
        antenna.transform.position = Placement;
        PlayerLoop.Run(1);
        antenna.transform.position = Placement + new Vector3(0, 0.5f, distance);
        PlayerLoop.Run(1);
        Assert.Equal(color, antenna.color);
        Assert.Equal(fill, antenna.signal.fillAmount);
        Assert.False(game.MapPortal.gameObject.activeSelf);
    }

    [Fact]
    public void WalkingIntoTheOpenPortalEscapes()
    {
        Begin();
        Grab();
        player.transform.position = Placement;
        PlayerLoop.Run(1);
        PlayerLoop.Run(1, KeyCode.E);
        Assert.Equal("Find portal to escape from Zombie horde!", Goal);

        player.transform.position = game.MapPortal.transform.position;
        PlayerLoop.Run(1);
        player.Health.DealDamage(100);
        Assert.Equal(SessionState.FinishedWithSuccess, game.CurrentGame.SessionState);
        Assert.IsType<GameEndedCameraState>(game.CameraController.CurrentState);
        var statistics = Find<DataStorage>().GlobalStatistics;
        Assert.Equal(0u, statistics.DeadCount);
        Assert.Equal(game.CurrentGame.SessionTime, statistics.TimeSpendPlaying);
        Assert.True(statistics.TimeSpendPlaying > TimeSpan.Zero);
    }

    [Fact]
    public void AZombieChasesTheCarrierAttacksAndTransportsOnceTheAntennaIsDropped()
    {
        Begin(1);
        Assert.IsType<ZombiePatrolState>(Find<ZombieAIController>().CurrentState);
        Grab();
        var ai = ZombieAt(3);
        Assert.IsType<ZombieChaseState>(ai.CurrentState);
        Assert.Same(player, ai.Target);

        PlayerLoop.Run(100);
        Assert.IsType<ZombieAttackState>(ai.CurrentState);
        Assert.Equal(70u, player.Health.HealthAmount);

        player.transform.position -= new Vector3(0, 0, 5);
        PlayerLoop.Run(1);
        Assert.IsType<ZombieChaseState>(ai.CurrentState);
        PlayerLoop.Run(1, KeyCode.E);
        PlayerLoop.Run(1);
        Assert.IsType<ZombieTransportState>(ai.CurrentState);
    }

    [Fact]
    public void TheDetectorIgnoresAPlayerWithoutTheAntennaAndTheChaseEndsPast20()
    {
        Begin(1);
        var ai = ZombieAt(3);
        Assert.IsType<ZombiePatrolState>(ai.CurrentState);
        Assert.Null(ai.Target);

        ZombieAt(10);
        Grab();
        ZombieAt(3);
        Assert.IsType<ZombieChaseState>(ai.CurrentState);
        player.transform.position -= new Vector3(0, 0, 21);
        PlayerLoop.Run(1);
        Assert.IsType<ZombiePatrolState>(ai.CurrentState);
        Assert.Null(ai.Target);
        Assert.True(ai.Zombie.Movement.IsSlowerDown);
    }

    [Fact]
    public void AKilledZombieIsCountedAndRecoversAfterTenSeconds()
    {
        Begin(1);
        var ai = Find<ZombieAIController>();
        ai.Zombie.Health.DealDamage(100);
        Assert.IsType<ZombieRecoveryState>(ai.CurrentState);
        Assert.True(ai.Zombie.CharacterAnimator.GetBool("Die"));
        Assert.Equal(1u, game.CurrentGame.ZombiesKilled);

        PlayerLoop.Run(490);
        Assert.False(ai.Zombie.Health.IsAlive);
        PlayerLoop.Run(20);
        Assert.Equal(100u, ai.Zombie.Health.HealthAmount);
        Assert.False(ai.Zombie.CharacterAnimator.GetBool("Die"));
        Assert.IsType<ZombiePatrolState>(ai.CurrentState);
    }

    [Fact]
    public void ThePlayersDeathFailsTheSession()
    {
        Begin();
        player.Health.DealDamage(100);
        Assert.Equal(SessionState.FinishedWithFailure, game.CurrentGame.SessionState);
        Assert.IsType<GameEndedCameraState>(game.CameraController.CurrentState);
        Assert.Equal(1u, Find<DataStorage>().GlobalStatistics.DeadCount);
    }

    [Fact]
    public void HealthClampsAtZeroDiesOnceAndHealsToTheDefault()
    {
        Begin();
        var deaths = 0;
        game.GameEvents.OnPlayerDied += () => deaths++;
        player.Health.DealDamage(90);
        player.Health.DealDamage(30);
        player.Health.DealDamage(30);
        Assert.Equal(0u, player.Health.HealthAmount);
        Assert.Equal(1, deaths);

        player.Health.Heal();
        Assert.Equal(100u, player.Health.HealthAmount);
        Assert.False(player.CharacterAnimator.GetBool("Die"));
    }

    [Fact]
    public void AttacksAndShotsKeepTheirIntervals()
    {
        Begin(1);
        var ai = ZombieAt(-3);
        ai.Target = player;
        ai.Zombie.Attacker.Attack();
        Assert.Equal(100u, player.Health.HealthAmount);
        PlayerLoop.Run(100);
        ai.Zombie.Attacker.Attack();
        ai.Zombie.Attacker.Attack();
        Assert.Equal(70u, player.Health.HealthAmount);
        PlayerLoop.Run(101);
        ai.Zombie.Attacker.Attack();
        Assert.Equal(40u, player.Health.HealthAmount);

        player.Shooter.Shoot();
        player.Shooter.Shoot();
        PlayerLoop.Run(6);
        player.Shooter.Shoot();
        Assert.Single(Object.FindObjectsOfType<Bullet>());
        PlayerLoop.Run(5);
        player.Shooter.Shoot();
        Assert.Equal(2, Object.FindObjectsOfType<Bullet>().Length);
    }

    [Fact]
    public void StatisticsAreLoadedAtStartAndSavedOnPauseAndQuit()
    {
        PlayerPrefs.SetString("GlobalStatistics", JsonUtility.ToJson(new GlobalStatisticsData { GamesPlayed = 5 }));
        Begin();
        Assert.Equal(6u, Find<DataStorage>().GlobalStatistics.GamesPlayed);
        Assert.Equal(5u, Saved.GamesPlayed);

        PlayerLoop.Pause(true);
        Assert.Equal(6u, Saved.GamesPlayed);

        player.Health.DealDamage(100);
        PlayerLoop.Quit();
        Assert.Equal(1u, Saved.DeadCount);
    }

    [Fact]
    public void AmbientSoundsPlay()
    {
        var console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        PlayerLoop.Run(350);
        Console.SetOut(console);
        Assert.Matches("sound: (Wind|Crows|Groan)", output.ToString());
    }

    [Fact]
    public void TheCameraOrbitsFollowsAndZooms()
    {
        var camera = game.CameraController.MainCamera;
        PlayerLoop.Run(50);
        var focus = player.transform.position;
        Assert.Equal(MathF.Sqrt(125), Vector3.Distance(camera.transform.position, focus), 0.001);
        Assert.Equal(5, camera.transform.position.y, 0.001);
        Assert.Equal(0, Vector3.Distance(camera.transform.forward, (focus - camera.transform.position).normalized), 0.001);

        PlayerLoop.Run(1, KeyCode.Return);
        PlayerLoop.Run(50);
        var map = game.MapController.MapInstance;
        Assert.Equal(MathF.Sqrt(1300), Vector3.Distance(camera.transform.position, MapManager.GetTileSafe(map.Tiles, 10, 10).transform.position), 0.001);

        PlayerLoop.Run(1, KeyCode.Return);
        PlayerLoop.Run(25);
        Assert.Equal(53.75, camera.fieldOfView, 0.1);
        PlayerLoop.Run(75);
        Assert.Equal(20, camera.fieldOfView, 0.001);
        Input.mousePosition = new Vector3(Screen.width, Screen.height / 2, 0);
        PlayerLoop.Run(1);
        var offset = camera.transform.position - player.transform.position;
        Assert.Equal(0, Vector3.Distance(offset, new Vector3(12 - MathF.Sqrt(2), 12, 12 + MathF.Sqrt(2))), 0.001);

        player.Health.DealDamage(100);
        PlayerLoop.Run(100);
        Assert.Equal(1, camera.fieldOfView, 0.01);
    }

    [Fact]
    public void TheMaterialFactoryKeepsOneMaterialPerShader()
    {
        var factory = new MaterialFactory();
        var bloom = factory.Get("Hidden/Post FX/Bloom");
        Assert.Same(bloom, factory.Get("Hidden/Post FX/Bloom"));
        Assert.Equal("PostFX - Bloom", bloom.name);
        Assert.Throws<ArgumentException>(() => factory.Get(""));

        factory.Dispose();
        PlayerLoop.Run(1);
        Assert.False(bloom);
        Assert.NotSame(bloom, factory.Get("Hidden/Post FX/Bloom"));
    }

    [Fact]
    public void TheWheelSpinsWithTheArrowKeysAndFeedsAClampedMotionAmount()
    {
        PlayerLoop.Reset();
        var wheel = GameScene.BuildWheel(new MaterialFactory());
        var body = wheel.GetComponent<Rigidbody>();
        var motion = Shader.PropertyToID("_MotionAmount");
        PlayerLoop.Run(10, KeyCode.UpArrow);
        Assert.True(body.angularVelocity.x < 0);
        Assert.Equal(-body.angularVelocity.x / 100, wheel.motionVectorRenderer.material.GetFloat(motion), 0.0001);

        PlayerLoop.Run(100, KeyCode.UpArrow);
        Assert.Equal(0.25f, wheel.motionVectorRenderer.material.GetFloat(motion));
        PlayerLoop.Run(300, KeyCode.DownArrow);
        Assert.Equal(-0.25f, wheel.motionVectorRenderer.material.GetFloat(motion));
    }
}
