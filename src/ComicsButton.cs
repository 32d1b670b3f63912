using System.Collections;
using UnityEngine;

public class ComicsButton : MonoBehaviour
{
    public bool IsEnd;

    private bool clicked;

    public void Init()
    {
        clicked = false;
        IsEnd = false;
    }

    public IEnumerator WaitClick()
    {
        while (!clicked)
            yield return null;
        clicked = false;
    }

    /// <summary>
    /// The scene's UI button calls it: on the last page it leaves the comics.
    /// </summary>
    public void OnClick()
    {
        if (IsEnd)
            ComicsManager.I.ContinueComix();
        else
            clicked = true;
    }
}
