/*
 * Runs one session from the menu: Start wires the storage and this class to a GameEvents instance
 * and shows the menu camera, then Update waits for Return while the state is None. The first
 * Return builds the map, puts the portal on the end tile, clones the zombie template onto random
 * tiles, initializes the antenna and centres the camera; the second sets the session InProgress
 * and raises OnGameStarted. Session time grows only while a session is in progress, and FinishGame
 * ends it once, through the portal or on the player's death.
 */
using UnityEngine;

/// <summary>
/// The game's start. Return in the menu builds the map and prepares the session; Return again
/// begins it.
/// </summary>
public class GameController : MonoBehaviour
{
    [SerializeField]
    private UIController uiController;

    [SerializeField]
    private Player player;

    [SerializeField]
    private MapPortal mapPortal;

    [SerializeField]
    private MapController mapController;

    [SerializeField]
    private CameraController cameraController;

    [SerializeField]
    private DataStorage dataStorage;

    [SerializeField]
    private AntennaHandler antenna;

    [SerializeField]
    private GameObject zombiePrefab;

    /// <summary>
    /// One GameEvents per controller, handed to the storage in Start and shared through the
    /// GameEvents property.
    /// </summary>
    private GameEvents gameEvents = new();

    public UIController UIController { get => uiController; }
    public Player Player { get => player; }
    public MapPortal MapPortal { get => mapPortal; }
    public MapController MapController { get => mapController; }
    public CameraController CameraController { get => cameraController; }
    public GameEvents GameEvents { get => gameEvents; }
    /// <summary>
    /// Read through the storage on every use, so it names whatever game data the storage holds at
    /// that moment.
    /// </summary>
    public CurrentGameData CurrentGame { get => dataStorage.CurrentGame; }

    private void Start()
    {
        dataStorage.PrepareData();
        dataStorage.AssignEvents(gameEvents);
        gameEvents.OnZombieDied += OnZombieDied;
        gameEvents.OnPlayerDied += OnPlayerDied;

        cameraController.PrepareCamera(this);
        player.PrepareCharacter();
        cameraController.ChangeState(new MenuCameraState { focusPosition = player.transform.position });
    }

    private void Update()
    {
        if (CurrentGame.SessionState == CurrentGameData.SessionStateEnum.InProgress)
        {
            CurrentGame.SessionTime += System.TimeSpan.FromSeconds(Time.deltaTime);
        }
        else if (CurrentGame.SessionState == CurrentGameData.SessionStateEnum.None && Input.GetKeyDown(KeyCode.Return))
        {
            if (mapController.MapInstance == null)
            {
                PrepareGame();
            }
            else
            {
                StartGame();
            }
        }
    }

    private void PrepareGame()
    {
        // Random.Range excludes its max, so with size 20 the zombie tiles fall in 0 to 19 on each
        // axis, and two zombies can share a tile.
        var size = (int)CurrentGame.MapSize;
        mapController.BuildMap(CurrentGame.MapSize);
        var map = mapController.MapInstance;
        mapPortal.transform.position = MapManager.GetTileSafe(map.Tiles, map.endPointX, map.endPointY).transform.position;

        for (var i = 0; i < CurrentGame.Zombies; i++)
        {
            var tile = MapManager.GetTileSafe(map.Tiles, Random.Range(0, size), Random.Range(0, size));
            Instantiate(zombiePrefab, tile.transform.position, Quaternion.identity);
        }

        antenna.Init(this);
        // size / 2 gives tile (10, 10) for size 20, which lies at (20, 0, 20) when the map's
        // two-unit tiles start at the origin.
        cameraController.ChangeState(new PreprareGameCameraState { focusPosition = MapManager.GetTileSafe(map.Tiles, size / 2, size / 2).transform.position });
    }

    private void StartGame()
    {
        // The state is set before the event is raised, so listeners see the session InProgress
        // with its counters reset.
        CurrentGame.SessionState = CurrentGameData.SessionStateEnum.InProgress;
        CurrentGame.ZombiesKilled = 0;
        CurrentGame.SessionTime = System.TimeSpan.Zero;
        uiController.GameplayView.CurrentGoalText.text = "Find antenna and avoid Zombies!";
        cameraController.ChangeState(new GameCameraState { objectToFollow = player.transform });
        gameEvents.CallOnGameStarted(CurrentGame);
    }

    /// <summary>
    /// Ends the session in progress with the given result. Later calls do nothing.
    /// </summary>
    public void FinishGame(CurrentGameData.SessionStateEnum result)
    {
        // Only the first call after the start counts: a second end, such as dying after reaching
        // the portal, neither changes the result nor raises the event again.
        if (CurrentGame.SessionState != CurrentGameData.SessionStateEnum.InProgress)
        {
            return;
        }

        CurrentGame.SessionState = result;
        cameraController.ChangeState(new GameEndedCameraState());
        gameEvents.CallOnGameFinished(CurrentGame);
    }

    private void OnZombieDied()
    {
        CurrentGame.ZombiesKilled++;
    }

    private void OnPlayerDied()
    {
        FinishGame(CurrentGameData.SessionStateEnum.FinishedWithFailure);
    }

    private void OnApplicationPause(bool isPaused)
    {
        gameEvents.CallOnAppPaused(isPaused);
    }

    private void OnApplicationQuit()
    {
        gameEvents.CallOnAppExit();
    }
}
