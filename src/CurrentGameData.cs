/*
 * Holds the state of one game session in fields Unity can serialize, each exposed through a plain
 * get/set property with no checks. Session time is kept as a long tick count because Unity's
 * serializer does not handle TimeSpan, and SessionTime converts on every get and set.
 */
using System;
using UnityEngine;

[Serializable]
public class CurrentGameData
{
    [SerializeField]
    private SessionStateEnum sessionState;

    /// <summary>
    /// A new instance starts at difficulty 1 unless the serialized data or a caller sets another
    /// value.
    /// </summary>
    [SerializeField]
    private float difficulty = 1f;

    //------------------------------------------------------

    [SerializeField]
    private uint zombies;

    [SerializeField]
    private uint mapSize;

    //------------------------------------------------------

    [SerializeField]
    private uint zombiesKilled;

    [SerializeField]
    private long sessionTimeTicks;

    //-------------------------------------------------------------

    public SessionStateEnum SessionState { get => sessionState; set => sessionState = value; }
    public float Difficulty { get => difficulty; set => difficulty = value; }

    public uint Zombies { get => zombies; set => zombies = value; }
    public uint MapSize { get => mapSize; set => mapSize = value; }

    public uint ZombiesKilled { get => zombiesKilled; set => zombiesKilled = value; }
    /// <summary>
    /// Example: setting 90 seconds stores 900,000,000 ticks, and reading it back gives 90 seconds
    /// again.
    /// </summary>
    public TimeSpan SessionTime { get => TimeSpan.FromTicks(sessionTimeTicks); set => sessionTimeTicks = value.Ticks; }

    //-------------------------------------------------------------

    public enum SessionStateEnum
    {
        /// <summary>
        /// None is the enum's zero value, so a fresh instance starts in this state.
        /// </summary>
        None,
        InProgress,
        FinishedWithSuccess,
        FinishedWithFailure
    }

}
