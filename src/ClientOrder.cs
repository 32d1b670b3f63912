/// <summary>
/// A dish a guest wants, and whether it has been revealed.
/// </summary>
public class ClientOrder
{
    public Ingredient ingredient;

    public bool Revealed { get; set; }

    public ClientOrder(Ingredient ingredient)
    {
        this.ingredient = ingredient;
    }
}
