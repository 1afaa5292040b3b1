using BlockBlast;
using UnityEngine;
using Xunit;

// The scripts keep static singletons, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts with no stored prefs and the scene that the start builds.
/// </summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        PlayerPrefs.DeleteAll();
        Scene.Build();
    }

    protected static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Step(0.05f);
        }
    }

    protected static ObjectiveData Goal(GameHandler.LevelObjective type, int count, int types = 1, bool isOn = true)
    {
        return new ObjectiveData { ObjectiveType = type, TotalCount = count, TotalTypes = types, IsOn = isOn };
    }

    protected static PlayObject Piece(PlayObject.PlayObjectType mainType, PlayObject.PlayObjectColor subType)
    {
        PlayObject piece = new GameObject("Piece").AddComponent<PlayObject>();
        piece.MainType = mainType;
        piece.SubType = subType;
        return piece;
    }
}
