/*
 * Gives each configured Sound its own AudioSource on this object, plays sounds by name, and sets
 * the volume of two groups from UI sliders. One group is the first Theme-type sound; the other is
 * every sound that is not Theme. Awake builds the sources, so Play and the volume setters work
 * from Start onward. Volumes pass between scenes through GlobalControl: SaveVolume writes them
 * there and raises controlVolume, and the next AudioManager's Start reads them back.
 */
using UnityEngine;
using UnityEngine.UI;
using System;


public class AudioManager : MonoBehaviour
{
    public Sound[] sounds;
    public Slider themeSlider;
    public Slider interactionSlider;

    private float themeVolume;
    private float interactionVolume;
    private bool controlVolume;

    void Awake()
    {
        foreach (Sound s in sounds)
        {
            s.source = gameObject.AddComponent<AudioSource>();
            s.source.clip = s.clip;
            s.source.volume = s.volume;
            s.source.loop = s.loop;
        }
    }

    void Start()
    {
        controlVolume = GlobalControl.Instance.controlVolume;
        if (controlVolume){        
            themeVolume = GlobalControl.Instance.themeVolume;
            interactionVolume = GlobalControl.Instance.interactionVolume;
            // The sliders are set before the setters are called because both setters take the new
            // volume from the sliders.
            themeSlider.value = themeVolume;
            interactionSlider.value = interactionVolume;
            setThemeVolume(themeVolume);
            setInteractionVolume(interactionVolume);
        }
        else{
            // No saved volumes yet, so the sliders show the starting volumes of the first Theme
            // sound and of the sound named "Coin"; both must exist in sounds.
            Sound s = Array.Find(sounds, sound => sound.type == Sound.Type.Theme);
            themeSlider.value = s.source.volume;
            Sound i = Array.Find(sounds, sound => sound.name == "Coin");
            interactionSlider.value = i.source.volume;
        }
    }

    public void Play(string name)
    {
        Sound s = Array.Find(sounds, sound => sound.name == name);
        if (s == null)
        {
            Debug.LogWarning("sound: " + name + " not found!");
            return;
        }
        s.source.Play();
    }
    public void setThemeVolume(float v)
    {
        Sound s = Array.Find(sounds, sound => sound.type == Sound.Type.Theme);
        s.source.volume = themeSlider.value;
        themeVolume = themeSlider.value;
    }

    public void setInteractionVolume(float v)
    {
        for (int i = 0; i < sounds.Length; i++)
        {
            if(sounds[i].type!= Sound.Type.Theme)
            {
                Debug.Log("Change source interactionVolume");
                sounds[i].source.volume =  interactionSlider.value;
                interactionVolume = interactionSlider.value;
            }
        }
    }
    
    public void SaveVolume() {
        GlobalControl.Instance.themeVolume = themeVolume;
        GlobalControl.Instance.interactionVolume = interactionVolume;
        GlobalControl.Instance.controlVolume = true;
    }

}
