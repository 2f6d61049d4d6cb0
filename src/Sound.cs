/*
 * Holds settings for one clip: a name, volume from 0 to 1, pitch from 0.1 to 3, a loop flag and an
 * AudioSource hidden from the inspector.
 */
using UnityEngine;

public class Sound : MonoBehaviour
{
    public string name;

    public AudioClip clip;

    [Range(0f, 1f)]
    public float volume;
    [Range(.1f, 3f)]
    public float pitch;

    public bool loop;
    [HideInInspector]
    public AudioSource source;

}
