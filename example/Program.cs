// The host's part, played here in place of the Unity engine: it builds one scene in code from the
// game's classes, as a Unity scene would, runs its frames and reads the player's actions from
// standard input, one a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Build sets it only for the comics scene and clears it for any other, so Command accepts
    /// click and skip only while it is non-null.
    /// </summary>
    public static ComicsButton Button;
    /// <summary>
    /// Build sets it only for the café scene; while it is non-null, Command accepts the guest
    /// commands and prints the table's line after each one.
    /// </summary>
    public static TableClientController Table;

    public static void Main(string[] args)
    {
        // Build returns false when the first argument names neither scene or is missing, so a bare
        // run prints the usage and exits.
        if (!Build(args))
        {
            Console.WriteLine("usage: comics [pages] [targetScene] [targetLevel] | cafe");
            return;
        }
        string line;
        // ReadLine returns null at the end of input, which ends the program.
        while ((line = Console.ReadLine()) != null)
            Command(line);
    }

    /// <summary>
    /// Builds the scene named by the first argument and runs its first frame.
    /// </summary>
    public static bool Build(string[] args)
    {
        // Both are cleared so that a second Build, as the tests make, can't leave the other
        // scene's commands working.
        Button = null;
        Table = null;
        string scene = args.Length > 0 ? args[0] : "";
        if (scene == "comics")
        {
            // The page count defaults to 3; "comics 5" builds Page 1 to Page 5, and each page logs
            // that name when it is shown.
            ComicsPage[] pages = new ComicsPage[args.Length > 1 ? int.Parse(args[1]) : 3];
            for (int i = 0; i < pages.Length; i++)
                pages[i] = new GameObject("Page " + (i + 1)).AddComponent<ComicsPage>();
            Button = new GameObject("Button").AddComponent<ComicsButton>();
            ComicsManager comics = new GameObject("Comics").AddComponent<ComicsManager>();
            // The fields are filled after AddComponent has run Awake but before any Start, which
            // waits for the next frame, so Start sees them.
            Host.Set(comics, "pages", pages);
            Host.Set(comics, "button", Button);
            // The tests expect -1 with level 4 to end in the shop at level 4, and 5 to load scene
            // "5".
            Host.Set(comics, "TargetScene", args.Length > 2 ? int.Parse(args[2]) : -1);
            Host.Set(comics, "TargetLevel", args.Length > 3 ? int.Parse(args[3]) : 1);
        }
        else if (scene == "cafe")
        {
            // The configs are loaded before any guest, because the Client values and the dish
            // costs are read from ConfigsData.
            ConfigsData.I.LoadConfigs();
            // Each manager's Awake sets its I, which Command reads for the money and the carried
            // dishes.
            new GameObject("Level").AddComponent<LevelLoopManager>();
            new GameObject("Inventory").AddComponent<InventoryManager>();
            new GameObject("Effects").AddComponent<EffectsManager>();
            Table = new GameObject("Guest").AddComponent<TableClientController>();
            Host.Set(Table, "bubble", new GameObject("Bubble").AddComponent<BubbleController>());
            Host.Set(Table, "moodMeter", new GameObject("Mood meter"));
            Host.Set(Table, "clientTable", new GameObject("Table 1"));
            // The table stays hidden until a guest command seats someone, since Init sets it
            // active again.
            Table.gameObject.SetActive(false);
        }
        else
            return false;
        // Run(0) still plays one frame, which runs the Start of every component added above.
        Host.Run(0);
        return true;
    }

    /// <summary>
    /// Carries out one of the player's actions; in the café it then prints the table's line.
    /// </summary>
    public static void Command(string line)
    {
        // Empty entries are dropped, so repeated spaces don't make empty words, and a blank line
        // does nothing.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        try
        {
            // Invariant culture makes "0.5" read as half a second under any locale.
            if (words[0] == "wait" && words.Length == 2)
                Host.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
            else if (words[0] == "click" && Button != null && Button.gameObject.activeSelf)
                Button.OnClick();
            else if (words[0] == "skip" && Button != null)
                ComicsManager.I.SkipComics();
            else if (words[0] == "guest" && Table != null && words.Length > 1)
            {
                List<ClientOrder> orders = new List<ClientOrder>();
                for (int i = 2; i < words.Length; i++)
                    orders.Add(new ClientOrder(new Ingredient(words[i])));
                // "guest 1 coffee cake" seats a guest of type 1 with two orders, coffee then cake;
                // every word after the type is one dish tag.
                Table.Init(new Client(int.Parse(words[1]), 0, 0, orders));
            }
            else if (words[0] == "dish" && Table != null && words.Length == 2)
                InventoryManager.I.Dishes.Add(new Ingredient(words[1]));
            else if (words[0] == "waiter" && Table != null)
                ((IClientController)Table).WaiterArrived();
            else if (words[0] == "cheat" && Table != null)
                Table.WaitForOrderActionCheat();
            else
                Console.WriteLine("unknown command: " + line);
        }
        catch (FormatException)
        {
            Console.WriteLine("not a number: " + line);
        }
        // The line follows every non-blank café command, unknown ones too; the mood shows 0 before
        // the first guest.
        if (Table != null)
            Console.WriteLine("> state {0}, mood {1}, money {2}, waiter carries: {3}",
                Table.CurrentState, Table.CurrentClient == null ? 0 : Table.CurrentClient.Mood,
                LevelLoopManager.I.MoneyLevel, string.Join(" ", InventoryManager.I.Dishes.ConvertAll(dish => dish.Tag)));
    }
}
