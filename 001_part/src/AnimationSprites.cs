using UnityEngine;

/// <summary>
/// On each furniture object: the frames CharacterMoving plays while the pet plays with it, one
/// array per character (1 to 3).
/// </summary>
public class AnimationSprites : MonoBehaviour {

	public Sprite[] animArray1;
	public Sprite[] animArray2;
	public Sprite[] animArray3;
}
