using System.Collections.Generic;

/// <summary>
/// The dishes the waiter carries. The kitchen that fills it is not part of this code.
/// </summary>
public class InventoryManager : LocalSingletonBehaviour<InventoryManager>
{
    public List<Ingredient> Dishes = new List<Ingredient>();

    protected override void Awake()
    {
        base.Awake();
        NotificationCenter.DefaultCenter().AddObserver(this, "RemoveFromInventory");
    }

    public bool Contains(Ingredient ingredient)
    {
        return Dishes.Exists(dish => dish.Tag == ingredient.Tag);
    }

    private void RemoveFromInventory(Notification notification)
    {
        Ingredient ingredient = notification.data as Ingredient;
        Dishes.Remove(Dishes.Find(dish => dish.Tag == ingredient.Tag));
    }
}
