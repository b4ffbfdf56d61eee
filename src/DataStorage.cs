/*
 * Loads the lifetime statistics from PlayerPrefs as JSON under the "GlobalStatistics" key, and
 * writes them back whenever the app pauses or exits. Call PrepareData before AssignEvents.
 * AssignEvents subscribes the current globalStatistics object, and loading replaces that object,
 * so subscribing first would leave the handlers on a discarded instance. The current game data is
 * only held here and is never saved.
 */
using UnityEngine;

public class DataStorage : MonoBehaviour
{
    [SerializeField]
    private GlobalStatisticsData globalStatistics;

    [SerializeField]
    private CurrentGameData currentGame;

    //-------------------------------------------------------------

    public GlobalStatisticsData GlobalStatistics { get => globalStatistics; }
    public CurrentGameData CurrentGame { get => currentGame; set => currentGame = value; }

    //-------------------------------------------------------------

    public void PrepareData()
    {
        LoadData();
    }

    public void AssignEvents(GameEvents events)
    {
        events.OnAppPaused += OnAppPause;
        events.OnAppExit += OnAppQuit;

        globalStatistics.AssignEvents(events);
    }

    private void LoadData()
    {
        bool requireSave = false;

        if (PlayerPrefs.HasKey("GlobalStatistics"))
        {
            // Replaces the inspector-serialized instance with a new object built from the stored
            // JSON.
            globalStatistics = JsonUtility.FromJson<GlobalStatisticsData>(PlayerPrefs.GetString("GlobalStatistics"));
        }
        else
        {
            // On a first run there is no stored key, so defaults are created and saved at once,
            // which means the key exists from then on.
            globalStatistics = new();
            requireSave = true;
        }

        if (requireSave)
        {
            SaveData();
        }
    }

    private void SaveData()
    {
        PlayerPrefs.SetString("GlobalStatistics", JsonUtility.ToJson(globalStatistics));
    }

    /// <summary>
    /// isPaused is ignored, so data is saved both when the app pauses and when it resumes.
    /// </summary>
    private void OnAppPause(bool isPaused)
    {
        SaveData();
    }

    private void OnAppQuit()
    {
        SaveData();
    }
}
