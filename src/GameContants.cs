/// <summary>
/// Holds shared game state as static fields, fixed settings, and per-level and per-vehicle tables.
/// </summary>
public static class GameContants {

    public enum SceneNames
    {
        MainMenu,
        GamePlay,
        Loading
    };

    public enum GameStates
    {
        Pause,
        GamePlay,
    };

    /// <summary>
    /// Each member has its own value, so each names its own saved key.
    /// </summary>
    public enum PlayPrefNames
    {
        UNLOCK_LEVEL = 0,
        UNLOCK_VEHICLE = 1,
        COINS_IN_HAND = 2
    };

    public static bool isPrefInitialized = false;
    public static int currentLevel = 0;
    public static int currentVehicle = 0;
    public static int currentScene = 0;
    /// <summary>
    /// Stored as the enum's int value, so it starts as 1, GamePlay.
    /// </summary>
    public static int currentGameState = (int) GameStates.GamePlay;
    public static int coinsInHand = 0;
    public static int vehicleControls = 0;
    public static int UnlockedLevel = 0;
    /// <summary>
    /// One flag per vehicle, three entries like Total_Vehicles; only vehicle 0 starts unlocked.
    /// </summary>
    public static bool[] UnlockedVehiclesStatus = new bool[]{true, false, false} ;

    public const string MoreGames = "https://play.google.com/store/apps/developer?id=Example+Studio";
    public const string RateUS = "https://play.google.com/store/apps/developer?id=com.example.taxi.driver";
    public const int Total_Levels = 10;
    public const int Total_Vehicles = 3;
    public const int Default_Coins_In_Hand = 500;
    public const string rateUsText = "Do you want to rate us?";

    /// <summary>
    /// Ten entries, one per level, matching Total_Levels.
    /// </summary>
    public static string[] objectivesText = new string[] { "Obj 01", "Obj 02", "Obj 03", "Obj 04", "Obj 05", "Obj 06", "Obj 07", "Obj 08", "Obj 09", "Obj 10" };
    /// <summary>
    /// Prices are display strings with thousands separators, not numbers to compute with.
    /// </summary>
    public static string[] vehiclePrices = new string[] {"0", "2,000", "2,500" };
}
