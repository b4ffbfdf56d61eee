/*
 * Builds lifetime totals across sessions by handling the game-start and game-finish events. A
 * start adds one to the games-played count. A finish adds the session's kills and time, and counts
 * a death for any outcome other than FinishedWithSuccess, including None and InProgress. Total
 * time is stored as ticks so Unity can serialize it.
 */
using System;
using UnityEngine;

[Serializable]
public class GlobalStatisticsData
{
    [SerializeField]
    private uint gamesPlayed;

    [SerializeField]
    private uint deadCount;

    [SerializeField]
    private uint zombiesKilled;

    [SerializeField]
    private long timeSpendPlayingTicks;

    //-------------------------------------------------------------

    public uint GamesPlayed { get => gamesPlayed; set => gamesPlayed = value; }
    public uint DeadCount { get => deadCount; set => deadCount = value; }

    public uint ZombiesKilled { get => zombiesKilled; set => zombiesKilled = value; }
    public TimeSpan TimeSpendPlaying { get => TimeSpan.FromTicks(timeSpendPlayingTicks); set => timeSpendPlayingTicks = value.Ticks; }

    //-------------------------------------------------------------

    public void AssignEvents(GameEvents events)
    {
        events.OnGameStarted += OnGameStarted;
        events.OnGameFinished += OnGameFinished;
    }

    private void OnGameStarted(CurrentGameData data)
    {
        // This is a uint counter, so it wraps to zero past uint.MaxValue.
        gamesPlayed++;
    }

    private void OnGameFinished(CurrentGameData data)
    {
        zombiesKilled += data.ZombiesKilled;
        // Example: a total of 10 minutes plus a 90-second session gives 11.5 minutes, which the
        // setter stores back as ticks.
        TimeSpendPlaying += data.SessionTime;

        if (data.SessionState != CurrentGameData.SessionStateEnum.FinishedWithSuccess)
        {
            deadCount++;
        }
    }
}
