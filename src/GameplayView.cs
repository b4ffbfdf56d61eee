/*
 * Exposes the HUD's compass image, signal image and goal text, set in its fields, for other
 * scripts to read and change.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameplayView : MonoBehaviour
{
    [SerializeField]
    private Image compass;

    [SerializeField]
    private Image singal;

    [SerializeField]
    private Text currentGoalText;

    public Image Compass { get => compass; }
    public Image Singal { get => singal; }
    public Text CurrentGoalText { get => currentGoalText; }
}
