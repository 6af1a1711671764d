/*
 * Plays sound effects through several AudioSources on one object, one source per effect, indexed
 * by AudioList values. Start assigns each inspector clip to its source. The public effect methods
 * map each sound to its index, and setSE mutes or unmutes the sources. Most effects play once; the
 * furniture effect repeats three times back to back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class SoundController : MonoBehaviour
{
    public AudioClip PlayFunitureClip;
    public AudioClip SlideDownClip;
    public AudioClip TapCharacterClip;
    public AudioClip ThrowFunitureClip;
    public AudioClip UnlockBuyAddPhotoSuccess;
    public AudioClip LikeButton;
    public AudioClip CameraButton;
    public AudioClip CancelClip;
    public AudioClip OtherButton;
    public AudioClip LevelUpButton;

    /// <summary>
    /// Filled in Start, so the effect methods need Start to have run first.
    /// </summary>
    private AudioSource[] audio;

    private void Start()
    {
        // The object must carry an AudioSource for every index used below; if one is missing, the
        // assignment throws IndexOutOfRangeException.
        audio = GetComponents<AudioSource>();
        audio[(int)AudioList.PlayFurniture].clip = PlayFunitureClip;
        audio[(int)AudioList.SlideDown].clip = SlideDownClip;
        audio[(int)AudioList.TapCharacter].clip = TapCharacterClip;
        audio[(int)AudioList.ThrowFuriture].clip = ThrowFunitureClip;
        audio[(int)AudioList.UnlockBuyAddPhotoSuccess].clip = UnlockBuyAddPhotoSuccess;
        audio[(int)AudioList.Like].clip = LikeButton;
        audio[(int)AudioList.Camera].clip = CameraButton;
        audio[(int)AudioList.Cancel].clip = CancelClip;
        audio[(int)AudioList.Other].clip = OtherButton;
        audio[(int)AudioList.LevelUp].clip = LevelUpButton;
    }

    public void setSE(bool flgOff)
    {
        if (flgOff)
        {
            // Walks the first ten sources; a volume of zero mutes them without clearing their
            // clips.
            for (int i = 0; i < 10; i++)
            {
                audio[i].volume = 0f;
            }
        }
        else
        {
            for (int i = 0; i < 10; i++)
            {
                audio[i].volume = 1f;
            }
        }
    }

    public void PlayFunitureEffect()
    {
        // Example: with a 0.5 s clip, the sound plays at 0, 0.5 and 1.0 seconds.
        PlayXTimes((int)AudioList.PlayFurniture, 3);
    }

    public void SlideDownEffect()
    {
        PlayOneTime((int)AudioList.SlideDown);
    }

    public void CharacterEffect()
    {
        PlayOneTime((int)AudioList.TapCharacter);
    }

    public void ThrowEffect()
    {
        PlayOneTime((int)AudioList.ThrowFuriture);
    }

    public void UnlockEffect()
    {
        PlayOneTime((int)AudioList.UnlockBuyAddPhotoSuccess);
    }

    public void LikeEffect()
    {
        PlayOneTime((int)AudioList.Like);
    }

    public void CameraEffect()
    {
        PlayOneTime((int)AudioList.Camera);
    }

    public void CancelEffect()
    {
        PlayOneTime((int)AudioList.Cancel);
    }

    public void OtherEffect()
    {
        PlayOneTime((int)AudioList.Other);
    }

    public void LevelUpEffect()
    {
        PlayOneTime((int)AudioList.LevelUp);
    }


    private void PlayXTimes(int index, int times)
    {
        StartCoroutine(PlayAudio(index, times));
    }

    private IEnumerator PlayAudio(int index, int times)
    {
        for (int i = 0; i < times; i++)
        {
            PlayOneTime(index);
            // Waits for the clip's full length so the repeats follow each other instead of
            // overlapping.
            yield return new WaitForSeconds(audio[index].clip.length);
        }
    }

    private void PlayOneTime(int index)
    {
        audio[index].loop = false;
        // PlayOneShot at a 0.7 volume scale lets a new press overlap an earlier shot still playing
        // on the same source.
        audio[index].PlayOneShot(audio[index].clip, 0.7f);
    }

    private void PlayLoop(int index)
    {
        audio[index].loop = true;
        audio[index].Play();
    }

    private void PauseLoop(int index)
    {
        if (audio[index].isPlaying)
        {
            audio[index].Pause();
        }
    }
}
