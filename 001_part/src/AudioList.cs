/// <summary>
/// SoundController's slots, 0 to 9 in the order of its AudioSource components.
/// </summary>
public enum AudioList
{
    PlayFurniture,
    SlideDown,
    TapCharacter,
    ThrowFuriture,
    UnlockBuyAddPhotoSuccess,
    Like,
    Camera,
    Cancel,
    Other,
    LevelUp
}
