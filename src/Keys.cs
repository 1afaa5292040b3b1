/*
 * Groups short string constants that other code can refer to by name instead of repeating the
 * literals.
 */
using UnityEngine;

/// <summary>
/// Every value here is distinct. A new constant needs an unused value, or two names would refer to
/// the same string.
/// </summary>
public class Keys {
    public const string MaxLevelCompleded = "mlc";
    public const string AllStarsString = "ass";

    public const string Currency = "cur";
    
  
    public const string LevelStars = "lsta";
    public const string LevelScore = "lsco";

    public const string UserRated = "urgm";

    public const string MainScreenCount = "msc";
    public const string GameOverCount = "goc";

    public const string PressedBoost = "prsbost";

    public const string StartSet = "strted";
    public const string ShowObjectivesFinger = "objfinger";

    public const string DidInstall = "ddinst";

    public const string SpecialOfferActive = "specof";

    /// <summary>
    /// Unlike the other values, this one is spelled out and matches the constant's name.
    /// </summary>
    public const string SwitchBallFirstTime = "SwitchBallFirstTime";


    public const string LastGameWon = "lstgmwn";

    public const string LastGiftLevel = "giftlvl";
    public const string WinBringDown = "winBringd";

    public const string InstallTime = "instme";
    public const string SpecialOfferTime = "offertime";
    public const string SpinTime = "spintime";
}
