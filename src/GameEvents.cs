/*
 * Gathers the game's events in one place; each Call method raises its event only when it has
 * subscribers, so raising one with none does nothing.
 */
using System;

public class GameEvents
{
    public event Action<CurrentGameData> OnGameStarted;
    public event Action<CurrentGameData> OnGameFinished;
    public event Action<bool> OnAppPaused;
    public event Action OnAppExit;
    public event Action OnZombieDied;
    public event Action OnPlayerDied;

    public void CallOnGameStarted(CurrentGameData data) => OnGameStarted?.Invoke(data);
    public void CallOnGameFinished(CurrentGameData data) => OnGameFinished?.Invoke(data);
    public void CallOnAppPaused(bool isPaused) => OnAppPaused?.Invoke(isPaused);
    public void CallOnAppExit() => OnAppExit?.Invoke();
    public void CallOnZombieDied() => OnZombieDied?.Invoke();
    public void CallOnPlayerDied() => OnPlayerDied?.Invoke();
}
