using UnityEngine;

/// <summary>
/// On the TutorialArrow prefab: the sprites TutorialScript shows for an arrow pointing up or down.
/// </summary>
public class TutorialArrow : MonoBehaviour {
    public Sprite up;
    public Sprite down;
}
