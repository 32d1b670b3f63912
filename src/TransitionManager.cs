using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Goes on to another scene. No fade or loading screen is drawn here.
/// </summary>
public class TransitionManager : GlobalSingletonBehaviour<TransitionManager>
{
    public int ShopLevel { get; private set; }

    public void LoadScene(int scene, bool fade)
    {
        SceneManager.LoadScene(scene);
    }

    /// <summary>
    /// Keeps the level for the shop and loads the shop scene.
    /// </summary>
    public void LoadShop(int level, bool fade, int tab)
    {
        ShopLevel = level;
        SceneManager.LoadScene("Shop");
    }
}
