public class LevelLoopManager : LocalSingletonBehaviour<LevelLoopManager>
{
    /// <summary>
    /// The money earned in the level.
    /// </summary>
    public int MoneyLevel;
}
