/*
 * Gives music and sound clips by name from the Music and Sfx resource folders.
 */
using UnityEngine;

public class ResourcesManager : GlobalSingletonBehaviour<ResourcesManager>
{
    public AudioClip GetMusic(string name)
    {
        return Resources.Load<AudioClip>("Music/" + name);
    }

    public AudioClip GetSfx(string name)
    {
        return Resources.Load<AudioClip>("Sfx/" + name);
    }
}
