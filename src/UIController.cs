/*
 * Hands other scripts the gameplay view set in its field.
 */
using UnityEngine;

public class UIController : MonoBehaviour
{
    [SerializeField]
    private GameplayView gameplayView;

    public GameplayView GameplayView { get => gameplayView; }
}
