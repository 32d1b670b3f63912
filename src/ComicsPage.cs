/*
 * A comic page: Init hides it, PageWorker shows it and logs its name, and ReversePage hides it
 * again. Each coroutine lasts the page's duration, one second by default.
 */
using System.Collections;
using UnityEngine;

public class ComicsPage : MonoBehaviour
{
    [SerializeField]
    private float duration = 1f;

    public void Init()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows the page and lasts while it animates.
    /// </summary>
    public IEnumerator PageWorker()
    {
        gameObject.SetActive(true);
        Debug.Log(name);
        yield return new WaitForSeconds(duration);
    }

    public IEnumerator ReversePage()
    {
        yield return new WaitForSeconds(duration);
        gameObject.SetActive(false);
    }
}
