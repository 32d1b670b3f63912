using UnityEngine;

/// <summary>
/// The instance in the current scene, set in Awake.
/// </summary>
public class LocalSingletonBehaviour<T> : MonoBehaviour where T : LocalSingletonBehaviour<T>
{
    public static T I { get; private set; }

    protected virtual void Awake()
    {
        I = this as T;
    }
}
