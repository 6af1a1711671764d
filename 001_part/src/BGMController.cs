/*
 * Plays one looping background track on the required AudioSource and switches between the normal,
 * bonus and ending clips. Each switch pauses the source, swaps the clip, then starts looping
 * again.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class BGMController : MonoBehaviour
{
    public AudioClip BGMClip;
    public AudioClip ShareNBonusClip;
    public AudioClip EndingBGM;
    private AudioSource audio;

    private void Start()
    {
        audio = GetComponent<AudioSource>();
        audio.clip = BGMClip;
    }

    private void Update()
    {
    }

    public void setBGM(bool flgOff)
    {
        // Muting sets the volume to zero instead of stopping, so the clip and its position are
        // kept. Unmuting restores 0.5.
        audio.volume = flgOff ? 0f : 0.5f;
    }

    public void setNormalBGM()
    {
        // PlayLoop skips Play while the source is playing, so pausing first lets the new clip
        // start.
        PauseLoop();
        audio.clip = BGMClip;
        PlayLoop();
    }

    public void setBonusBGM()
    {
        PauseLoop();
        audio.clip = ShareNBonusClip;
        PlayLoop();
    }

    public void setEndingBGM()
    {
        PauseLoop();
        audio.clip = EndingBGM;
        PlayLoop();
    }

    public void PlayBGMEffect()
    {
        PlayLoop();
    }

    public void PauseBGMEffect()
    {
        PauseLoop();
    }

    private void PlayLoop()
    {
        if (audio.isPlaying == false)
        {
            audio.loop = true;
            audio.Play();
        }
    }

    private void PauseLoop()
    {
        if (audio.isPlaying)
        {
            audio.Pause();
        }
    }
}
