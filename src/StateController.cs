/*
 * Holds one state at a time: ChangeState deinitializes the old state, lets a subclass prepare the
 * new one through PrepareStateForInit, then initializes it, and Update runs the current state's
 * update each frame.
 */
using UnityEngine;

public class StateController<T> : MonoBehaviour where T : BaseState
{
    private T currentState;

    public T CurrentState { get => currentState; }

    public void ChangeState(T newState)
    {
        if (currentState != null)
        {
            currentState.DeinitState();
        }

        currentState = newState;
        PrepareStateForInit(currentState);
        currentState.InitState();
    }

    protected virtual void PrepareStateForInit(T state)
    {
    }

    protected virtual void Update()
    {
        if (currentState != null)
        {
            currentState.UpdateState();
        }
    }
}
