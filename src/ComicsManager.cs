/*
 * Plays a comic strip page by page and then moves on to the next scene or to the shop. Start
 * prepares every page and launches one coroutine. That coroutine plays each page's animation,
 * shows the button and waits for a click, then turns the page. After the last page it only marks
 * the button as the end. SkipComics and ContinueComix both stop the music and load the target.
 */
using System.Collections;
using UnityEngine;
using Jin.Audio;


public class ComicsManager : LocalSingletonBehaviour<ComicsManager>
{
	[SerializeField]
	private ComicsPage[] pages;

	[SerializeField]
	private bool autoTrasitionPage;

	[SerializeField]
	private ComicsButton button;

    [SerializeField]
    private int TargetScene = -1;

    [SerializeField]
    private int TargetLevel = -1;


    private int currentIndex;

	private void Start()
	{
		for( int i = 0, l = pages.Length; i < l; i++)
		{			
			pages[i].Init();
		}
		StartCoroutine( Worker() );
	}

	IEnumerator Worker()
	{
		if (pages == null)
		{
			yield break;
		}
		if (pages.Length.Equals(0))
		{
			yield break;
		}
        // The music is only started when it is not already playing, so looping music carried over
        // from a previous scene continues without restarting.
        if (!AudioManager.Instance.IsPlaying(ResourcesManager.I.GetMusic("comics")))
            AudioManager.Instance.PlaySound(ResourcesManager.I.GetMusic("comics"), AudioManager.TypesAudioSource.Music, true);
		while( currentIndex < pages.Length )
		{
            button.Init();
            button.gameObject.SetActive(false);
			yield return pages[currentIndex].PageWorker();

			// On the last page no click is awaited and the page is not reversed. The loop then
			// ends with the button left active and marked IsEnd.
			if( currentIndex+1 == pages.Length)
			{
                button.gameObject.SetActive(true);
				button.IsEnd = true;
			}
			else
			{
                button.gameObject.SetActive(true);
                if (autoTrasitionPage)
                {
                    yield return button.WaitClick();
                }
                else
                {
                    yield return button.WaitClick();
                }

                button.gameObject.SetActive(false);
				yield return pages[currentIndex].ReversePage();
			}

			currentIndex++;
		}
	}

    public void SkipComics()
    {
        // Stops Worker first, so pages no longer advance while the next scene loads.
        StopAllCoroutines();
        ContinueComix();
    }

    public void ContinueComix()
    {
        AudioManager.Instance.StopSound(ResourcesManager.I.GetMusic("comics"), 0);
        if (TargetScene.Equals(-1))
            TransitionManager.I.LoadShop(TargetLevel, false, 0);
        else
        {
            TransitionManager.I.LoadScene(TargetScene, true);
        }
    }
}
