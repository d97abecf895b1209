/*
 * Static front for three one-shot sound effects: Awake stores the single instance and its
 * AudioSource, and each Play method plays that instance's clip at its inspector volume.
 */
using UnityEngine;

public class AudioClipPlayer : MonoBehaviour
{
    //効果音の管理

    [SerializeField]
    AudioClip
        itsMoveClip,
        itsClearClip,
        itsDeadendClip;
    [SerializeField]
    float
        itsMoveVolume,
        itsClearVolume,
        itsDeadendVolume;
    /// <summary>
    /// These static slots are filled by Awake, so no Play method may be called before one Awake has
    /// run.
    /// </summary>
    static AudioClipPlayer itsPlayerInstance;
    static AudioSource itsAudio;
    void Awake()
    {
        itsPlayerInstance=this;
        itsAudio=GetComponent<AudioSource>();
    }
    public static void PlayMove()
    {
        itsAudio.PlayOneShot(itsPlayerInstance.itsMoveClip,itsPlayerInstance.itsMoveVolume);
    }
    public static void PlayClear()
    {
        itsAudio.PlayOneShot(itsPlayerInstance.itsClearClip,itsPlayerInstance.itsClearVolume);
    }
    public static void PlayDeadend()
    {
        itsAudio.PlayOneShot(itsPlayerInstance.itsDeadendClip,itsPlayerInstance.itsDeadendVolume);
    }
}
