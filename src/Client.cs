/*
 * Holds one customer's settings, read once in the constructor from the customer config entry named
 * after its type and from the player's artifact levels. ConfigsData must already be loaded when a
 * Client is built. Mood is the only value that keeps changing, and the setter keeps it inside 0–9.
 * Orders is kept as the very list passed in, so other code that removes from it changes it here
 * too.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Client
{
    public int Type { get; private set; }

    public int Time { get; private set; }

    public int Delay { get; private set; }

    private int mood;
    public int Mood
    {
        get { return mood; }
        set
        {
            // Every write, including the one in the constructor, is clamped: 12 becomes 9 and -3
            // becomes 0.
            mood = Mathf.Clamp(value, 0, 9);
        }
    }
    /// <summary>
    /// Unlike the other timings, this one has a public setter, so it can be changed after
    /// construction.
    /// </summary>
    public float TimeWait { get; set; }
    public float TimeOrder { get; private set; }
    public float TimePay { get; private set; }
    public float TimeExitAngry { get; private set; }
    public float TimeMoodUp { get; private set; }
    public int MoodExitAngry { get; private set; }
    public int MoodExitHappy { get; private set; }
    public int MoodFromWaiter { get; private set; }
    public int MoodFromWater { get; private set; }
    public int MoodFromStars { get; private set; }
    public bool ExtraTips { get; private set; }
    public List<ClientOrder> Orders { get; private set; }

    public Client(int type, int time, int delay, List<ClientOrder> orders)
    {
        Type = type;
        Time = time;
        Delay = delay;
        Orders = orders;

        // The artifact key combines a fixed prefix with the player's current artifact level, for
        // example "startmood_2". The lookup lower-cases this key before searching.
        Mood = Convert.ToInt32(ConfigsData.I.GetArtifactPropertieValue(string.Format("startmood_{0}", UserData.I.GetArtifact("startmood")), "mood"));

        // The customer's base wait is scaled by the artifact multiplier, so a timeWait of 30 with
        // a multiplier of 1.5 gives 45. A missing entry comes back as null, and Convert turns that
        // into 0.
        TimeWait = Convert.ToSingle(ConfigsData.I.GetCustomerPropertieValue(string.Format("Client{0:00}", this.Type), "timeWait")) * Convert.ToSingle(ConfigsData.I.GetArtifactPropertieValue(string.Format("timewait_{0}", UserData.I.GetArtifact("timewait")), "time"));
        // "{0:00}" pads the type to two digits, so type 3 reads entry "Client03".
        TimeOrder = Convert.ToSingle(ConfigsData.I.GetCustomerPropertieValue(string.Format("Client{0:00}", this.Type), "timeOrder"));
        TimePay = Convert.ToSingle(ConfigsData.I.GetCustomerPropertieValue(string.Format("Client{0:00}", this.Type), "timePay"));
        TimeExitAngry = Convert.ToSingle(ConfigsData.I.GetCustomerPropertieValue(string.Format("Client{0:00}", this.Type), "timeExitAngry"));
        TimeMoodUp = Convert.ToSingle(ConfigsData.I.GetCustomerPropertieValue(string.Format("Client{0:00}", this.Type), "timeMoodUp"));
        MoodExitAngry = Convert.ToInt32(ConfigsData.I.GetCustomerPropertieValue(string.Format("Client{0:00}", this.Type), "moodExitAngry"));
        MoodExitHappy = Convert.ToInt32(ConfigsData.I.GetCustomerPropertieValue(string.Format("Client{0:00}", this.Type), "moodExitHappy"));
        MoodFromWaiter = Convert.ToInt32(ConfigsData.I.GetCustomerPropertieValue(string.Format("Client{0:00}", this.Type), "moodFromWaiter"));
        MoodFromWater = Convert.ToInt32(ConfigsData.I.GetCustomerPropertieValue(string.Format("Client{0:00}", this.Type), "moodFromWater"));
        MoodFromStars = Convert.ToInt32(ConfigsData.I.GetCustomerPropertieValue(string.Format("Client{0:00}", this.Type), "moodFromStars"));
        // If the property is absent, the null value converts to false.
        ExtraTips = Convert.ToBoolean(ConfigsData.I.GetCustomerPropertieValue(string.Format("Client{0:00}", this.Type), "extraTips"));
    }

    /// <summary>
    /// Splits the total wait into ten equal steps. A TimeWait of 45 gives 4.5 seconds per mood
    /// point.
    /// </summary>
    public float GetTimeDropOneMoodPoint()
    {
        return TimeWait / 10f;
    }
}
