using UnityEngine;

public class UserData : GlobalSingletonBehaviour<UserData>
{
    /// <summary>
    /// The level of that artifact the player owns, 0 where none.
    /// </summary>
    public int GetArtifact(string name)
    {
        return PlayerPrefs.GetInt("artifact_" + name, 0);
    }
}
