/*
 * Controls a seated customer through three waiter visits: giving the menu, delivering orders and
 * collecting the check. WaiterArrived drops the visit if there is no client, if the client is not
 * yet shown, is leaving or cannot be clicked. Otherwise it routes to the action for the current
 * state. Each served visit raises mood by MoodFromWaiter and posts notifications for other
 * systems. Payment sums the final cost of every completed order.
 */
using System.Collections;
using UnityEngine;

public class TableClientController : ClientController, IClientController
{
    public override void Init(Client client)
    {
        base.Init(client);
    }

    public override void WaiterArrived()
    {
        if (CurrentClient == null)
        {
            return;
        }

        if (!isAppeared)
        {
            return;
        }

        if (IsLeaving)
        {
            return;
        }

        if (!Clickable)
        {
            return;
        }

        switch (CurrentState)
        {
            case State.WaitForMenu:
                WaitForMenuAction();
                break;
            case State.WaitForOrder:
                WaitForOrderAction();
                break;
            case State.WaitForCheck:
                WaitForCheckAction();
                break;
        }
    }

    public override void TakePayment()
    {
        // For example, completed orders costing 30 and 45 add 75 to the level's money.
        int sum = 0;
        int count = completeOrders.Count;
        for (int i = 0; i < count; i++)
        {
            sum += completeOrders[i].ingredient.GetFinalCost();
        }
        LevelLoopManager.I.MoneyLevel += sum;
        EffectsManager.I.SuccessOrder(this, sum);
    }

    public override void OnAppear()
    {
        base.OnAppear();
        StartCoroutine(OnAppearDelay());
        ShowMoodMeter(true);
    }

    /// <summary>
    /// The state becomes WaitForMenu only after 0.05 s, so a waiter visit can start ordering only
    /// after that delay.
    /// </summary>
    private IEnumerator OnAppearDelay()
    {
        this.bubble.Show(null,  BubbleController.Type.None);
        yield return new WaitForSeconds(0.05f);
        CurrentState = State.WaitForMenu;
    }

    protected override void OnOrder()
    {
        // Marks every remaining order as revealed once ordering has happened.
        foreach (ClientOrder order in CurrentClient.Orders)
        {
            order.Revealed = true;
        }
    }



    #region State Actions

    public void WaitForMenuAction()
    {
        if (!isAppeared)
        {
            return;
        }

        // IsOrdering is set before Ordering starts, so repeated waiter arrivals cannot start a
        // second ordering coroutine.
        if (IsOrdering)
        {
            return;
        }
        IsOrdering = true;
        PlayRandomSfxMenuGived();
        NotificationCenter.DefaultCenter().PostNotification(this, "OnMenuGived" , clientTable);
        StartCoroutine(Ordering());
        UpdateMood(CurrentClient.MoodFromWaiter, false);
    }

    /// <summary>
    /// Completes at most one order per visit: the first order whose ingredient is in the inventory.
    /// </summary>
    public void WaitForOrderAction()
    {
        foreach (ClientOrder order in CurrentClient.Orders)
        {
            bool orderDone = InventoryManager.I.Contains(order.ingredient);
            if (orderDone)
            {
                // The return below must follow this Remove. Continuing the foreach over the
                // modified list would throw on the next step.
                CurrentClient.Orders.Remove(order);
                this.completeOrders.Add(order);
                PlayRandomSfxOrderComplete();
                NotificationCenter.DefaultCenter().PostNotification(this, "OnOrderCompleted", order);
                NotificationCenter.DefaultCenter().PostNotification(this, "OnOrderCompletedClientReturn", clientTable);
                NotificationCenter.DefaultCenter().PostNotification(this, "RemoveFromInventory", order.ingredient);
                UpdateMood(CurrentClient.MoodFromWaiter, false);
                if (CurrentClient.Orders.Count > 0)
                {
                    // The bubble type comes from the number of orders left, so two remaining
                    // orders select (BubbleController.Type)2.
                    bubble.Show(CurrentClient.Orders, (BubbleController.Type)CurrentClient.Orders.Count);
                }
                else
                {
                    StartCoroutine(Paying());
                }
                return;
            }
        }
    }

    public void WaitForCheckAction()
    {
        // The state is set to None further down, so a second visit after payment returns here
        // instead of paying twice.
        if (CurrentState == State.None)
        {
            return;
        }
        StartCoroutine(Leaving());
        PlayRandomSfxMoneyTaked();
        NotificationCenter.DefaultCenter().PostNotification(this, "OnTakePayment");
        TakePayment();
        this.bubble.HideCash();
        CurrentState = State.None;
        TryDropTips();
        UpdateMood(CurrentClient.MoodFromWaiter, false);
    }

    public void WaitForOrderActionCheat()
    {
        if (CurrentClient == null)
        {
            return;
        }
        // Iterating over a copy lets every order be removed inside the loop. Paying starts only
        // when the last one is removed, so an empty order list never starts it.
        foreach (ClientOrder order in CurrentClient.Orders.ToArray())
        {
            CurrentClient.Orders.Remove(order);
            this.completeOrders.Add(order);
            NotificationCenter.DefaultCenter().PostNotification(this, "OnOrderCompleted", order);
            UpdateMood(CurrentClient.MoodFromWaiter, false);
            if (CurrentClient.Orders.Count.Equals(0))
                StartCoroutine(Paying());
        }
    }

    #endregion
}
