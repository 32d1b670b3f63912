/*
 * xUnit tests that build each scene with Program.Build, drive it with Program.Command lines, and
 * check the log, the scene state and the singletons. Each test gets a new instance, so its
 * constructor sends Console output to a fresh StringWriter, and Count sees only that test's
 * output. Static state such as PlayerPrefs lasts across tests, so a test that sets a value resets
 * it itself.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Jin.Audio;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's frame loop and the singletons are static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each scene is built and played as the example does it, through its commands.
/// </summary>
public class GameTests
{
    private readonly StringWriter log = new StringWriter();

    public GameTests()
    {
        Console.SetOut(log);
    }

    private static void Play(params string[] commands)
    {
        foreach (string command in commands)
            Program.Command(command);
    }

    private int Count(string text)
    {
        // Regex.Escape makes texts such as "Guest: +20" match literally.
        return Regex.Matches(log.ToString(), Regex.Escape(text)).Count;
    }

    [Fact]
    public void ConfigsAnswerFromTheShippedFiles()
    {
        ConfigsData.I.LoadConfigs();
        Assert.Equal(3, Convert.ToInt32(ConfigsData.I.GetCustomerPropertieValue("Client01", "timeOrder")));
        Assert.Equal(100, Convert.ToInt32(ConfigsData.I.GetObjectPropertieValue("Table", "cost")));
        Assert.Equal(12, Convert.ToInt32(ConfigsData.I.GetIngredientPropertieValue("Coffee", "cost")));
        Assert.Equal(1.5f, Convert.ToSingle(ConfigsData.I.GetArtifactPropertieValue("TimeWait_1", "time")));
        // Lookups are case-sensitive: "client01" finds nothing and gives null rather than
        // throwing.
        Assert.Null(ConfigsData.I.GetCustomerPropertieValue("client01", "timeOrder"));
        Assert.Null(ConfigsData.I.GetObjectPropertieValue("Table", "none"));
    }

    [Fact]
    public void ClientTakesItsValuesFromTheConfigsAndOwnedArtifacts()
    {
        ConfigsData.I.LoadConfigs();
        Client client = new Client(2, 0, 0, new List<ClientOrder>());
        Assert.Equal(40f, client.TimeWait);
        Assert.Equal(6f, client.TimePay);
        Assert.Equal(5, client.Mood);
        Assert.True(client.ExtraTips);
        // The artifacts are read when the Client is built, so they are set just before it and
        // reset just after, before the asserts.
        PlayerPrefs.SetInt("artifact_timewait", 1);
        PlayerPrefs.SetInt("artifact_startmood", 1);
        client = new Client(1, 0, 0, new List<ClientOrder>());
        PlayerPrefs.SetInt("artifact_timewait", 0);
        PlayerPrefs.SetInt("artifact_startmood", 0);
        Assert.Equal(45f, client.TimeWait);
        Assert.Equal(6, client.Mood);
        // The test expects the mood of this guest to stay between 0 and 9: 6 + 100 gives 9, and 9
        // - 100 gives 0.
        client.Mood += 100;
        Assert.Equal(9, client.Mood);
        client.Mood -= 100;
        Assert.Equal(0, client.Mood);

        // A type with no entry gets zeros instead of throwing.
        client = new Client(7, 0, 0, new List<ClientOrder>());
        Assert.Equal(0f, client.TimeWait);
        Assert.Equal(0, client.MoodExitHappy);
        Assert.False(client.ExtraTips);
    }

    [Fact]
    public void ComicsPlaysItsPagesInOrderThenGoesToTheShop()
    {
        // Three pages, target scene -1, target level 4.
        Program.Build(new[] { "comics", "3", "-1", "4" });
        // After 3 seconds only the first page has shown, and the button waits for a click.
        Play("wait 3");
        Assert.Equal(1, Count("Page 1"));
        Assert.Equal(0, Count("Page 2"));
        Assert.True(Program.Button.gameObject.activeSelf);
        Play("click", "wait 3");
        Assert.Equal(1, Count("Page 2"));
        Play("click", "wait 3");
        Assert.Equal(1, Count("Page 3"));
        Assert.True(Program.Button.IsEnd);
        // The click on the last page leaves the comics; the music played once and no longer loops.
        Play("click");
        Assert.Equal("Shop", SceneManager.LoadedScene);
        Assert.Equal(4, TransitionManager.I.ShopLevel);
        Assert.Equal(1, Count("Music/comics plays"));
        Assert.False(AudioManager.Instance.IsPlaying(ResourcesManager.I.GetMusic("comics")));
    }

    [Fact]
    public void SkipStopsThePagesAndGoesToTheTargetScene()
    {
        Program.Build(new[] { "comics", "3", "5" });
        // Skip comes half a second after the first click, before page 2 logs, and the final click
        // goes to scene 5.
        Play("wait 1.5", "click", "wait 0.5", "skip", "wait 5", "click");
        Assert.Equal(0, Count("Page 2"));
        Assert.Equal("5", SceneManager.LoadedScene);
        Assert.False(AudioManager.Instance.IsPlaying(ResourcesManager.I.GetMusic("comics")));
    }

    [Fact]
    public void SeatedGuestIsServedFromMenuToPayment()
    {
        Program.Build(new[] { "cafe" });
        TableClientController table = Program.Table;
        // An arrival right after seating leaves the mood at 5. After 0.1 s, two arrivals give the
        // menu and raise the mood to 6.
        Play("waiter", "guest 1 coffee cake", "waiter");
        Assert.Equal(5, table.CurrentClient.Mood);
        Play("wait 0.1", "waiter", "waiter");
        Assert.Equal(ClientController.State.WaitForMenu, table.CurrentState);
        Assert.Equal(6, table.CurrentClient.Mood);
        // Client01's timeOrder is 3, so the order is still pending after 2.9 s and shown 0.1 s
        // later.
        Play("wait 2.9");
        Assert.Equal(ClientController.State.WaitForMenu, table.CurrentState);
        Play("wait 0.1");
        Assert.Equal(ClientController.State.WaitForOrder, table.CurrentState);
        Assert.All(table.CurrentClient.Orders, order => Assert.True(order.Revealed));

        // A dish the waiter lacks is not served; one dish an arrival, taken from the waiter.
        Play("dish tea", "waiter");
        Assert.Equal(2, table.CurrentClient.Orders.Count);
        Play("dish cake", "dish coffee", "waiter");
        Assert.Equal("cake", table.CurrentClient.Orders[0].ingredient.Tag);
        Assert.Equal(new[] { "tea", "cake" }, InventoryManager.I.Dishes.ConvertAll(dish => dish.Tag));
        // The last dish is served here; the test expects the cash between 4.9 and 5.1 seconds
        // later.
        Play("waiter", "wait 4.9");
        Assert.Empty(table.CurrentClient.Orders);
        Assert.Equal(ClientController.State.WaitForOrder, table.CurrentState);
        Play("wait 0.2");
        Assert.Equal(ClientController.State.WaitForCheck, table.CurrentState);
        Play("waiter", "waiter");
        Assert.Equal(20, LevelLoopManager.I.MoneyLevel);
        Assert.True(table.IsLeaving);
        // Leaving waits one frame before hiding the guest, so it is still active until the next
        // wait.
        Assert.True(table.gameObject.activeSelf);
        Play("wait 0.1");
        Assert.False(table.gameObject.activeSelf);
    }

    [Fact]
    public void CheatCompletesEveryOrderAndTheGuestPaysEachOnce()
    {
        Program.Build(new[] { "cafe" });
        // The cheat completes both orders without any dish, while the waiter's coffee is still
        // carried afterwards.
        Play("guest 2 coffee cake", "wait 0.1", "waiter", "wait 5", "cheat");
        Assert.Empty(Program.Table.CurrentClient.Orders);
        Play("dish coffee", "waiter", "wait 6", "waiter");
        // 20 for the dishes, and the tip of a guest with extraTips: its mood of 5 + 1 + 2.
        Assert.Equal(28, LevelLoopManager.I.MoneyLevel);
        // "Guest" is the table's GameObject name, and the success effect is logged once for the
        // whole payment.
        Assert.Equal(1, Count("Guest: +20"));
    }
}
