/*
 * One configurable audio entry; AudioManager creates and assigns its hidden AudioSource in Awake.
 */
using UnityEngine;
using UnityEngine.Audio;

[System.Serializable]
public class Sound
{
    public enum Type { SoundEffect, Theme };

    public string name;

    public AudioClip clip;

    public Type type;

    [Range(0f, 1f)]
    public float volume;

    public bool loop;

    [HideInInspector]
    public AudioSource source;

}
