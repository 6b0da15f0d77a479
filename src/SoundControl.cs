/*
 * Copies the clips and effect source assigned in the inspector into static fields at Start. This
 * lets any class call PlayClick or PlayTab without a reference, once an instance has started.
 */
using UnityEngine;
using System;

[Serializable]
public partial class SoundControl : MonoBehaviour
{
    public AudioSource audio_effect_var;
    [NonSerialized]
    public static AudioSource audio_effect;
    public AudioClip click_var;
    [NonSerialized]
    public static AudioClip click;
    public AudioClip tab_var;
    [NonSerialized]
    public static AudioClip tab;

    public virtual void Start()
    {
        audio_effect = audio_effect_var;
        click = click_var;
        tab = tab_var;
    }
    public static void PlayClick()
    {
        // PlayOneShot layers the clip over anything already playing on this source.
        audio_effect.PlayOneShot(click);
    }
    public static void PlayTab()
    {
        audio_effect.PlayOneShot(tab);
    }
}
