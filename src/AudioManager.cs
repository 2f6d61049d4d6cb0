/*
 * Keeps one shared set of named sounds for the game and plays them through AudioManager.instance.
 * Awake keeps the first AudioManager as the static instance and destroys the game object of any
 * later copy, then gives every Sound its own AudioSource set from that Sound's clip, volume, pitch
 * and loop. Play, Pause, Resume and Stop find a Sound by name and do nothing when no name matches.
 * The two volume methods split the sounds into the one named "AstralProjection", driven by the
 * music slider, and all the others, driven by the sfx slider.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class AudioManager : MonoBehaviour
{
    public Sound[] sounds;

    public Slider music;
    public Slider sfx;
    public static AudioManager instance;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
            // Destroy only takes effect at the end of the frame, so without this return the
            // duplicate would still add AudioSources to itself.
            return;
        }

        foreach (Sound s in sounds)
        {
            // Each Sound gets a separate AudioSource on this object, so sounds can play, pause and
            // stop independently of each other.
            s.source = gameObject.AddComponent<AudioSource>();
            s.source.clip = s.clip;

            s.source.volume = s.volume;
            s.source.pitch = s.pitch;
            s.source.loop = s.loop;
        }
    }

    public void Play(string name)
    {
        // Array.Find returns the first match, so if two Sounds share a name only the first is ever
        // played.
        Sound s = Array.Find(sounds, sound => sound.name == name); 

        if (s == null)
        {
            return;
        }
        s.source.Play();
    }

    public void Pause(string name)
    {
        Sound s = Array.Find(sounds, sound => sound.name == name);

        if (s == null)
        {
            return;
        }

        s.source.Pause();
    }

    public void Resume(string name)
    {
        Sound s = Array.Find(sounds, sound => sound.name == name);

        if (s == null)
        {
            return;
        }

        s.source.UnPause();
    }

    public void SetVolumeMusic()
    {
        foreach (Sound s in sounds)
        {
            if (s.name == "AstralProjection")
            {
                // This overwrites the volume copied from the Sound in Awake. The new value lasts
                // until the slider changes again.
                s.source.volume = music.value;
            }
        }
            
    }

    public void SetVolumeSFX()
    {
        foreach (Sound s in sounds)
        {
            if (s.name != "AstralProjection")
            {
                s.source.volume = sfx.value;
            }
                    
        }

        }


    public void Stop(string name)
    {
        Sound s = Array.Find(sounds, sound => sound.name == name);

        if (s == null)
        {
            return;
        }

        s.source.Stop();
    }

    public bool IsPlaying(string name)
    {
        Sound s = Array.Find(sounds, sound => sound.name == name);
        return s.source.isPlaying;
    }
}
