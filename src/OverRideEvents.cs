/*
 * Abstract hooks that a game-specific subclass supplies for moves, scoring, scene names and level
 * files, reached through the static instance.
 */
using UnityEngine;

public abstract class OverRideEvents : MonoBehaviour
{
    /// <summary>
    /// Not assigned in this class, so it reads null until other code sets it.
    /// </summary>
    public static OverRideEvents instance;
    public abstract void OnMoreMoves(int amount);
    public abstract void OnDidntGetMoreMoves();
    public abstract void OnDidntWinLowLevel();

    public abstract int GetScore();
    public abstract int GetStarsCount();

    public abstract string GetMapSceneName();
    public abstract string GetGameSceneName();

    public abstract string GetLevelsFolderPath();
    public abstract void OnPressedPlayLevelButton(int level,string json);

    public abstract bool CanOpenPauseMenu();
    public abstract int GetFileLevel(int level);
    public abstract int GetCurrentLevel();
}
