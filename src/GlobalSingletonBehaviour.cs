using Jin.Core;

/// <summary>
/// One instance for the whole program, made on first use: Jin's SingletonGlobal under the game's name.
/// </summary>
public class GlobalSingletonBehaviour<T> : SingletonGlobal<T> where T : GlobalSingletonBehaviour<T>, new()
{
    public static T I
    {
        get { return Instance; }
    }
}
