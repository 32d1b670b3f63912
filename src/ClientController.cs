using System.Collections;
using System.Collections.Generic;
using Jin.Audio;
using UnityEngine;

/// <summary>
/// A guest's visit: menu, ordering, eating, paying and leaving. A subclass decides what a waiter's
/// arrival does in each state.
/// </summary>
public abstract class ClientController : MonoBehaviour
{
    public enum State { None, WaitForMenu, WaitForOrder, WaitForCheck }

    [SerializeField]
    protected BubbleController bubble;

    [SerializeField]
    protected GameObject moodMeter;

    [SerializeField]
    protected GameObject clientTable;

    public Client CurrentClient { get; private set; }
    public State CurrentState { get; protected set; }
    public bool IsLeaving { get; private set; }
    public bool Clickable { get; private set; }
    public bool IsOrdering { get; protected set; }

    protected bool isAppeared;
    protected List<ClientOrder> completeOrders = new List<ClientOrder>();

    /// <summary>
    /// Seats a new guest, clearing what the last one left. There is no walk-in: it appears at once.
    /// </summary>
    public virtual void Init(Client client)
    {
        StopAllCoroutines();
        CurrentClient = client;
        completeOrders.Clear();
        isAppeared = IsLeaving = Clickable = IsOrdering = false;
        CurrentState = State.None;
        gameObject.SetActive(true);
        OnAppear();
    }

    public abstract void WaiterArrived();

    public abstract void TakePayment();

    public virtual void OnAppear()
    {
        isAppeared = true;
        Clickable = true;
    }

    protected abstract void OnOrder();

    protected IEnumerator Ordering()
    {
        yield return new WaitForSeconds(CurrentClient.TimeOrder);
        OnOrder();
        bubble.Show(CurrentClient.Orders, (BubbleController.Type)CurrentClient.Orders.Count);
        CurrentState = State.WaitForOrder;
    }

    /// <summary>
    /// The guest eats for its TimePay, then shows the cash.
    /// </summary>
    protected IEnumerator Paying()
    {
        bubble.Show(null, BubbleController.Type.None);
        yield return new WaitForSeconds(CurrentClient.TimePay);
        bubble.ShowCash();
        CurrentState = State.WaitForCheck;
    }

    protected IEnumerator Leaving()
    {
        IsLeaving = true;
        Clickable = false;
        ShowMoodMeter(false);
        yield return null;
        gameObject.SetActive(false);
    }

    protected void UpdateMood(int points, bool takeAway)
    {
        CurrentClient.Mood += takeAway ? -points : points;
    }

    /// <summary>
    /// A guest with extraTips whose mood has reached moodExitHappy leaves its mood in coins.
    /// </summary>
    protected void TryDropTips()
    {
        if (CurrentClient.ExtraTips && CurrentClient.Mood >= CurrentClient.MoodExitHappy)
            LevelLoopManager.I.MoneyLevel += CurrentClient.Mood;
    }

    protected void ShowMoodMeter(bool show)
    {
        moodMeter.SetActive(show);
    }

    protected void PlayRandomSfxMenuGived()
    {
        PlayRandomSfx("menu_gived");
    }

    protected void PlayRandomSfxOrderComplete()
    {
        PlayRandomSfx("order_complete");
    }

    protected void PlayRandomSfxMoneyTaked()
    {
        PlayRandomSfx("money_taked");
    }

    private void PlayRandomSfx(string sound)
    {
        AudioClip clip = ResourcesManager.I.GetSfx(string.Format("{0}_{1}", sound, Random.Range(0, 3)));
        AudioManager.Instance.PlaySound(clip, AudioManager.TypesAudioSource.Sfx, false);
    }
}
