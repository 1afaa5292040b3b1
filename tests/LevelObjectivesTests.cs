/*
 * Drives the level goals of LevelObjectives through its singleton on a scene that the base class
 * rebuilds, with prefs cleared, before each test. Init fills the goal bar and the start panel from
 * ObjectiveData built by Goal. OnPlayobjectDestroyed counts pieces down and returns the point each
 * piece flies to. GetObjectiveObjectToCreate and OnPlayobjectCreated decide when goal pieces are
 * asked for. The static GetAnalyzedObjectiveDataList and GetIntsByLevel reshape goals by level.
 * Time moves only through Frames, 0.05 s of scene time each, so frame counts below convert
 * straight to seconds.
 */
using System.Collections.Generic;
using System.Linq;
using BlockBlast;
using UnityEngine;
using Xunit;
using static BlockBlast.GameHandler.LevelObjective;
using static BlockBlast.PlayObject.PlayObjectColor;
using static BlockBlast.PlayObject.PlayObjectType;

public class LevelObjectivesTests : SceneTest
{
    /// <summary>
    /// Read on every use rather than stored, so after a second Scene.Build it follows whatever
    /// instance the singleton then holds.
    /// </summary>
    LevelObjectives objectives => LevelObjectives.instance;

    [Fact]
    public void InitFillsTheGoalBarAndStartPanelAndExplainsBringDownASecondLater()
    {
        objectives.Init(new List<ObjectiveData> { Goal(BringDown, 2, 2), Goal(CollectJelly, 5) });

        // The BringDown goal of 2 over 2 types is split into one key per colour, and the jelly
        // goal of 5 takes the first slot.
        Assert.Equal(new[] { "BallCream", "BallKeyBlue", "BallKeyGreen" }, objectives.ObjectivesImagesUI.Take(3).Select(i => i.sprite.name));
        Assert.Equal(new[] { "5", "1", "1" }, objectives.ObjectivesTextsUI.Take(3).Select(t => t.text));
        Assert.Equal(new[] { "5", "1", "1" }, objectives.StartObjectivesTextsUI.Take(3).Select(t => t.text));
        // The bar has four slots, and the one that no goal uses stays hidden.
        Assert.Equal(new[] { true, true, true, false }, objectives.ObjectivesImagesUI.Select(i => i.gameObject.activeSelf));
        Assert.Equal(new[] { true, true, true, false }, objectives.StartObjectivesImagesUI.Select(i => i.gameObject.activeSelf));
        Assert.Equal(3, UIStartObjectivesPanel.instance.ObjectiveCount);

        InstructionsPanel panel = (InstructionsPanel)PanelController.instance.InstructionsPanel;
        // 18 frames are 0.9 s, and the instructions panel is still hidden then. By 1.05 s it shows
        // with its bring-down section on and its boost section off.
        Frames(18);
        Assert.False(panel.gameObject.activeSelf);
        Frames(3);
        Assert.True(panel.gameObject.activeSelf);
        Assert.True(panel.BringDownParent.activeSelf);
        Assert.False(panel.BoostParent.activeSelf);
    }

    [Fact]
    public void BringDownExplanationStaysHiddenOnceABringDownLevelWasWon()
    {
        // A stored WinBringDown of 1 keeps the panel hidden through 40 frames (2 s), well past the
        // 1.05 s at which it appears in the test above.
        PlayerPrefs.SetInt(Keys.WinBringDown, 1);
        objectives.Init(new List<ObjectiveData> { Goal(BringDown, 1) });
        Frames(40);

        Assert.False(PanelController.instance.InstructionsPanel.gameObject.activeSelf);
    }

    [Fact]
    public void DestroyedPiecesCountTheirGoalDownToATickAndTheLevelIsWonWhenAllAreDone()
    {
        // Goals: jelly x1 in slot 0, key KeyGreen x1 in slot 1, Green x2 in slot 2.
        objectives.Init(new List<ObjectiveData> { Goal(CollectColor, 2), Goal(BringDown, 1), Goal(CollectJelly, 1) });
        // The hint finger is up after the first frame, and the first piece that counts toward a
        // goal hides it.
        Frames(1);
        Assert.True(objectives.Finger.activeSelf);

        // The returned target places slots 2 apart along x at height 8: slot 2 is at x 1, slot 1
        // at x -1 and slot 0 at x -3. Vector3.zero means that no open goal took the piece.
        Assert.Equal(new Vector3(1, 8, 0), objectives.OnPlayobjectDestroyed(Piece(Normal, Green)));
        Assert.Equal("1", objectives.ObjectivesTextsUI[2].text);
        Assert.False(objectives.Finger.activeSelf);

        // KeyBlue is not a goal and Red is not the goal colour, so neither piece is counted.
        Assert.Equal(Vector3.zero, objectives.OnPlayobjectDestroyed(Piece(MissionKey, KeyBlue)));
        Assert.Equal(Vector3.zero, objectives.OnPlayobjectDestroyed(Piece(Normal, Red)));
        Assert.Equal(new Vector3(-1, 8, 0), objectives.OnPlayobjectDestroyed(Piece(MissionKey, KeyGreen)));
        // A goal that reaches zero hides its count text and shows its tick, ObjectivesImagesVUI.
        Assert.False(objectives.ObjectivesTextsUI[1].gameObject.activeSelf);
        Assert.True(objectives.ObjectivesImagesVUI[1].activeSelf);

        objectives.OnPlayobjectDestroyed(Piece(Normal, Green));
        Assert.True(objectives.ObjectivesImagesVUI[2].activeSelf);
        // Once the Green goal is done, a further Green piece gets no target, and the count stays
        // "0" instead of going below it.
        Assert.Equal(Vector3.zero, objectives.OnPlayobjectDestroyed(Piece(Normal, Green)));
        Assert.Equal("0", objectives.ObjectivesTextsUI[2].text);
        Assert.False(objectives.DidWin());

        Assert.Equal(new Vector3(-3, 8, 0), objectives.OnPlayobjectDestroyed(Piece(TileCollectable, None)));
        // DidWin becomes true only when the last open goal, the jelly in slot 0, is done.
        Assert.True(objectives.DidWin());
    }

    [Fact]
    public void APieceMatchingTwoGoalsCountsBothAndFliesToTheFirst()
    {
        // Jelly x3 in slot 1, jelly x2 in slot 2.
        objectives.Init(new List<ObjectiveData> { Goal(CollectJelly, 2), Goal(CollectJelly, 3) });

        // One piece lowers both counts, 3 to 2 and 2 to 1, but only the first matching slot's
        // point, at x -1, is returned.
        Assert.Equal(new Vector3(-1, 8, 0), objectives.OnPlayobjectDestroyed(Piece(TileCollectable, None)));
        Assert.Equal(new[] { "2", "1" }, objectives.ObjectivesTextsUI.Skip(1).Take(2).Select(t => t.text));
    }

    [Fact]
    public void GoalPiecesAreAskedForAtTheirSlotsWhileTheGoalsCanCreateThem()
    {
        // Keys KeyGreen x2 and KeyBlue x2, one box.
        objectives.Init(new List<ObjectiveData> { Goal(BringDown, 4, 2), Goal(CollectBox, 1) });
        List<string> asked = new List<string>();
        // Every one of the 30 rounds reports a creation: the asked goal piece, or a red normal
        // piece when nothing is asked. A request therefore depends on how many pieces have been
        // made.
        for (int i = 0; i < 30; i++)
        {
            // The keys are reported as on the board only after they were asked for, at rounds 5
            // and 11, and the second green key follows at round 24.
            if (i == 18)
            {
                objectives.OnKeyStatusChange(KeyGreen, true);
                objectives.OnKeyStatusChange(KeyBlue, true);
            }
            if (i == 24)
            {
                objectives.OnKeyStatusChange(KeyGreen, true);
            }
            MainAndSub next = objectives.GetObjectiveObjectToCreate();
            objectives.OnPlayobjectCreated(next == null ? Piece(Normal, Red) : Piece(next.Main, next.Sub));
            if (next != null)
            {
                asked.Add(i + " " + next.Main + " " + next.Sub);
            }
        }

        // 8: the box was made; 17: both colours have a key on the board; 29: KeyBlue was spawned
        // less often than KeyGreen, which has made both of its keys.
        Assert.Equal(new[] { "2 UnmatchableDestroyFall None", "5 MissionKey KeyGreen", "11 MissionKey KeyBlue", "23 MissionKey KeyGreen", "29 MissionKey KeyBlue" }, asked);
    }

    [Fact]
    public void HintFingerShowsAtTheFirstStartOnly()
    {
        // The constructor's build counts as the first start, so the finger shows after one frame.
        Frames(1);
        Assert.True(LevelObjectives.instance.Finger.activeSelf);

        // This build does not clear the prefs, so it counts as a later start and the finger stays
        // hidden.
        Scene.Build();
        Frames(1);
        Assert.False(LevelObjectives.instance.Finger.activeSelf);
    }

    [Fact]
    public void AnalyzedGoalsSplitColoursAndKeepAtMostFourOn()
    {
        // Four colours are in play; level 1 starts them at Green.
        List<ObjectiveData> colours = LevelObjectives.GetAnalyzedObjectiveDataList(new List<ObjectiveData> { Goal(CollectColor, 10, 3) }, 1);
        // 10 pieces over 3 colours give 3 each, with the remainder dropped. For level 1 the
        // colours run Green, Blue, Yellow.
        Assert.Equal(new[] { Green, Blue, Yellow }, colours.Select(o => o.subType));
        Assert.All(colours, o => Assert.Equal(3, o.TotalCount));

        List<ObjectiveData> tooMany = LevelObjectives.GetAnalyzedObjectiveDataList(new List<ObjectiveData> { Goal(CollectColor, 12, 6) }, 1);
        // Six colours are asked for but only four goals are kept, each with 12 / 6 = 2.
        Assert.Equal(new[] { 2, 2, 2, 2 }, tooMany.Select(o => o.TotalCount));

        List<ObjectiveData> flags = LevelObjectives.GetAnalyzedObjectiveDataList(new List<ObjectiveData>
        {
            Goal(CollectJelly, 0), Goal(CollectBox, 0), Goal(CollectBox, 2), Goal(CollectIce, 0), Goal(CollectIce, 5, isOn: false),
        }, 1);
        // A zero count turns the jelly and box goals off but leaves an ice goal on. A goal passed
        // in as off stays off whatever its count.
        Assert.Equal(new[] { false, false, true, true, false }, flags.Select(o => o.IsOn));

        List<ObjectiveData> five = LevelObjectives.GetAnalyzedObjectiveDataList(new List<ObjectiveData> { Goal(CollectColor, 4, 4), Goal(CollectJelly, 2) }, 1);
        Assert.Equal(new[] { CollectJelly, CollectColor, CollectColor, CollectColor, CollectColor }, five.Select(o => o.ObjectiveType));
        // The jelly goal moves to the front, and of the five goals only the first four stay on.
        // The fifth, still Green, is turned off.
        Assert.Equal(new[] { true, true, true, true, false }, five.Select(o => o.IsOn));
        Assert.Equal(Green, five[4].subType);
    }

    [Fact]
    public void IntsByLevelAreRotatedByTheLevelAndOffset()
    {
        // Both cases fit a rotation by level modulo count plus the offset. 4 mod 3 = 1 turns 0, 1,
        // 2 into 1, 2, 0, and adding 7 gives 8, 9, 7. Level 3 is a full turn with no offset.
        Assert.Equal(new[] { 8, 9, 7 }, LevelObjectives.GetIntsByLevel(3, 4, 7));
        Assert.Equal(new[] { 0, 1, 2 }, LevelObjectives.GetIntsByLevel(3, 3));
    }
}
