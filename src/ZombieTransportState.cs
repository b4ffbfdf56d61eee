/*
 * Empty state; chase switches here when the player holds no antenna.
 */
using UnityEngine;

public class ZombieTransportState : BaseZombieAIState
{
    
}
