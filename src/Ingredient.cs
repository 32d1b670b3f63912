using System;

/// <summary>
/// A dish, by its tag in the ingredients config.
/// </summary>
public class Ingredient
{
    public string Tag { get; private set; }

    public Ingredient(string tag)
    {
        Tag = tag;
    }

    public int GetFinalCost()
    {
        return Convert.ToInt32(ConfigsData.I.GetIngredientPropertieValue(Tag, "cost"));
    }
}
