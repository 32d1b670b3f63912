public interface IClientController
{
    /// <summary>
    /// What a waiter calls on a guest.
    /// </summary>
    void WaiterArrived();
}
