// The start: does the engine's part for one level. It builds the scene, runs frames, presses the
// buttons and prints what each step did, a line a step.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using BlockBlast;
using UnityEngine;
using UnityEngine.UI;

// Each Engine.Step advances the clock by 0.05 s, so RunFrames(1.5f) runs about 30 frames.
const float FrameTime = 0.05f;

// This must come first: it clears the engine and creates every object the steps below look up.
Scene.Build();
// IncludeFields lets the serializer fill public fields as well as properties. The enum converter
// also accepts enum values written as names.
JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true, Converters = { new JsonStringEnumConverter() } };
// args[0] is the path to a JSON array of goals; if no argument is given, this throws.
List<ObjectiveData> goals = JsonSerializer.Deserialize<List<ObjectiveData>>(File.ReadAllText(args[0]), options);
LevelObjectives objectives = LevelObjectives.instance;

// 1. Set-up and the hint finger.
objectives.Init(goals);
// Start, Update, coroutines and Invoke calls that fall due within 1.5 s have all run before the
// slots are read.
RunFrames(1.5f);
for (int i = 0; i < objectives.ObjectivesImagesUI.Count; i++)
{
    Image icon = objectives.ObjectivesImagesUI[i];
    // An inactive icon prints as hidden; an active one prints its sprite name and count text.
    Console.WriteLine(icon.gameObject.activeSelf ? $"1. goal slot {i}: {icon.sprite.name} x {objectives.ObjectivesTextsUI[i].text}" : $"1. goal slot {i}: hidden");
}
InstructionsPanel instructions = (InstructionsPanel)PanelController.instance.InstructionsPanel;
// The explanation counts as shown only when both the panel and its BringDownParent are active.
Console.WriteLine($"1. start panel count: {UIStartObjectivesPanel.instance.ObjectiveCount}; finger shown: {objectives.Finger.activeSelf}; bring-down explanation shown: {instructions.gameObject.activeSelf && instructions.BringDownParent.activeSelf}");

// 2. Spawning.
List<PlayObject> pieces = new List<PlayObject>();
for (int i = 0; i < 30; i++)
{
    MainAndSub asked = objectives.GetObjectiveObjectToCreate();
    PlayObject piece = new GameObject("Piece" + i).AddComponent<PlayObject>();
    if (asked != null)
    {
        piece.MainType = asked.Main;
        piece.SubType = asked.Sub;
        Console.WriteLine($"2. piece {i}: goal piece {asked.Main} {asked.Sub}");
    }
    else
    {
        // Range excludes its upper bound, so with MaxColor 4 the colour is 1 to 4, and None (0) is
        // never picked.
        piece.SubType = (PlayObject.PlayObjectColor)UnityEngine.Random.Range(1, GameHandler.instance.MaxColor + 1);
    }
    // The piece is reported only after its types are set.
    objectives.OnPlayobjectCreated(piece);
    pieces.Add(piece);
}
// Groups read like "Normal Red x 7".
Console.WriteLine($"2. {pieces.Count} pieces created: {string.Join(", ", pieces.GroupBy(p => p.MainType + " " + p.SubType).Select(g => g.Key + " x " + g.Count()))}");

// 3. Progress: every piece destroyed, then the level's jelly and ice cleared.
foreach (ObjectiveCalculater goal in objectives.AnalizedObjectives)
{
    // These print the slot's text, not the count passed in. They are subscribed before any piece
    // is destroyed, so every change is seen.
    goal.OnCountChanged += count => Console.WriteLine($"3. goal slot {goal.UIIndex} shows {objectives.ObjectivesTextsUI[goal.UIIndex].text}");
    goal.OnCountCompleted += () => Console.WriteLine($"3. goal slot {goal.UIIndex} ticked: {objectives.ObjectivesImagesVUI[goal.UIIndex].activeSelf}");
    if (goal.MainType == PlayObject.PlayObjectType.TileCollectable || goal.MainType == PlayObject.PlayObjectType.UnmatchableDestroyStay)
    {
        // Creates TotalCount pieces of the goal's MainType, each with SubType left at None.
        for (int i = 0; i < goal.TotalCount; i++)
        {
            PlayObject cleared = new GameObject(goal.ObjectiveType.ToString()).AddComponent<PlayObject>();
            cleared.MainType = goal.MainType;
            pieces.Add(cleared);
        }
    }
}
foreach (PlayObject piece in pieces)
{
    // Pieces are reported in creation order, and the ones added above come last.
    Vector3 flyTo = objectives.OnPlayobjectDestroyed(piece);
    if (piece.MainType == PlayObject.PlayObjectType.MissionKey)
    {
        // The key's SubType is passed as its key colour.
        objectives.OnKeyStatusChange(piece.SubType, true);
    }
    // Any non-zero vector passes; a zero result is not printed.
    if (Vector3.Distance(flyTo, Vector3.zero) > 0)
    {
        Console.WriteLine($"3. {piece.MainType} {piece.SubType} flies to {flyTo}");
    }
}
Console.WriteLine($"3. DidWin: {objectives.DidWin()}");

// 4. Lightning on the centre tile.
LightningEffect effect = Scene.Effect;
// Board[2, 2] is at world (2, 2, 0).
effect.transform.position = Scene.Board[2, 2].transform.position;
// The effect object starts inactive; activating it runs its Awake and OnEnable before HitTiles.
effect.gameObject.SetActive(true);
float hitTime = Time.time;
bool finished = false;
// These tiles are 1, 2 and about 2.83 units from the centre.
List<Tile> hit = new List<Tile> { Scene.Board[2, 3], Scene.Board[4, 2], Scene.Board[0, 0] };
effect.HitTiles(hit, () =>
{
    finished = true;
    Console.WriteLine($"4. onFinish ran {Time.time - hitTime:F2} s after HitTiles");
});
// Only bolts on active objects are counted.
Console.WriteLine($"4. bolts sent: {UnityEngine.Object.FindObjectsOfType<Lightning>().Length}, to {string.Join(", ", hit.Select(t => $"({t.GetX()},{t.GetY()})"))}");
// The loop ends only when onFinish sets finished.
while (!finished)
{
    Engine.Step(FrameTime);
}
Console.WriteLine($"4. effect hidden: {!effect.gameObject.activeSelf}");

// 5. Pool: a caller activates what it gets and deactivates it to release it.
GameObject prefab = ReferanceHandler.instance.BallPrefab;
GameObject first = ReferanceHandler.Get(prefab);
first.SetActive(true);
GameObject second = ReferanceHandler.Get(prefab);
second.SetActive(true);
Console.WriteLine($"5. Get with the first still active handed it out again: {second == first}");
first.SetActive(false);
Console.WriteLine($"5. Get after the first was released handed it out again: {ReferanceHandler.Get(prefab) == first}");

// 6. Clouds.
Scene.Clouds[0].transform.parent.gameObject.SetActive(true);
float[] lastX = Scene.Clouds.Select(c => c.transform.localPosition.x).ToArray();
// 0 means no movement seen yet, so the first frame can never count as a turn.
int[] direction = new int[Scene.Clouds.Length];
for (int frame = 0; frame < 10; frame++)
{
    Engine.Step(1);
    for (int i = 0; i < Scene.Clouds.Length; i++)
    {
        float x = Scene.Clouds[i].transform.localPosition.x;
        int now = Math.Sign(x - lastX[i]);
        // A change from moving to standing still (0) also prints as turned.
        Console.WriteLine($"6. cloud {i} x {x:F2}{(direction[i] != 0 && now != direction[i] ? " (turned)" : "")}");
        direction[i] = now;
        lastX[i] = x;
    }
}

// 7. Gift panel.
GiftPanel gift = Scene.Gift;
// This prints the panel's state at the moment OnClose runs, which shows whether it runs before or
// after the panel is hidden.
gift.OnClose = () => Console.WriteLine($"7. OnClose ran, panel still shown: {gift.gameObject.activeSelf}");
gift.Show();
gift.CloseOnClick();
Console.WriteLine($"7. panel closed: {!gift.gameObject.activeSelf}");

// 8. Purchase.
bool granted = false;
IAPController.instance.BuyIAP("extra_moves", () => granted = true);
// True only if the action ran before BuyIAP returned.
Console.WriteLine($"8. extra moves granted: {granted}");

// Steps frames until the total time reaches seconds; a value of 0 or less runs no frame.
static void RunFrames(float seconds)
{
    for (float time = 0; time < seconds; time += FrameTime)
    {
        Engine.Step(FrameTime);
    }
}
