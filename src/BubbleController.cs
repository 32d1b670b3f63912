using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The guest's speech bubble. No renderer here: it logs what it shows.
/// </summary>
public class BubbleController : MonoBehaviour
{
    /// <summary>
    /// The bubble's size by the number of orders; None clears it.
    /// </summary>
    public enum Type { None, One, Two, Three }

    public void Show(List<ClientOrder> orders, Type type)
    {
        if (type == Type.None)
            return;
        Debug.Log(name + ": " + string.Join(", ", orders.ConvertAll(order => order.ingredient.Tag)));
    }

    public void ShowCash()
    {
        Debug.Log(name + ": cash");
    }

    public void HideCash()
    {
        Debug.Log(name + ": cash taken");
    }
}
