using UnityEngine;

/// <summary>
/// The panel that shows the level's goals before play starts.
/// </summary>
public class UIStartObjectivesPanel : MenuPanel {
    public static UIStartObjectivesPanel instance;

    public int ObjectiveCount;

    void Awake()
    {
        instance = this;
    }

    public void SetObjectiveCount(int count)
    {
        ObjectiveCount = count;
        Show();
    }
}
