/*
 * Checks LightningEffect, which sends one pooled Lightning bolt from its own position to each tile
 * and calls the finish action once. Also checks a single Lightning bolt, which waits, plays its
 * sound, lays rotated zig-zag parts toward its target and then hides. Bolts are gathered with
 * FindObjectsOfType, and time moves in Frames of 0.05 s, so the timing asserts are ranges in
 * seconds.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BlockBlast;
using UnityEngine;
using Xunit;

public class LightningTests : SceneTest
{
    LightningEffect effect => Scene.Effect;

    void ShowEffectOnCentre()
    {
        // The effect starts on tile [2,2] and is shown before HitTiles, because the tests expect
        // HitTiles to hide it again when it is done.
        effect.transform.position = Scene.Board[2, 2].transform.position;
        effect.gameObject.SetActive(true);
    }

    static Lightning[] ActiveBolts()
    {
        return UnityEngine.Object.FindObjectsOfType<Lightning>();
    }

    [Fact]
    public void HitTilesSendsABoltToEachTileAndFinishesOnceAfterTheSlowest()
    {
        ShowEffectOnCentre();
        SpriteRenderer centre = effect.GetComponentInChildren<SpriteRenderer>();
        int finishes = 0;
        // Tiles 1, 2 and about 2.83 away: the slowest bolt waits 0.28 s and ends 0.6 s after that.
        effect.HitTiles(new List<Tile> { Scene.Board[2, 3], Scene.Board[4, 2], Scene.Board[0, 0] }, () => finishes++);
        Lightning[] bolts = ActiveBolts();
        Assert.Equal(3, bolts.Length);

        // At 0.15 s the centre sprite is part way through its fade. By 0.35 s it is fully opaque
        // at unit scale.
        Frames(3);
        Assert.InRange(centre.color.a, 0.1f, 0.9f);
        Frames(4);
        Assert.Equal(1, centre.color.a);
        Assert.Equal(Vector3.one, centre.transform.localScale);

        float slowestEnded = -1;
        // The 3 s limit stops the loop if the finish never comes. Meanwhile the loop notes when
        // the third bolt found, the one expected to be slowest, hides.
        while (finishes == 0 && Time.time < 3)
        {
            Frames(1);
            if (slowestEnded < 0 && !bolts[2].gameObject.activeSelf)
            {
                slowestEnded = Time.time;
            }
        }
        Assert.InRange(Time.time, 0.88f, 1.05f);
        Assert.InRange(slowestEnded, 0.88f, Time.time);
        Assert.False(effect.gameObject.activeSelf);
        // Another second of frames shows that the finish is not called a second time.
        Frames(20);
        Assert.Equal(1, finishes);

        // The next calls reuse the bolts, and a larger one adds to them.
        ShowEffectOnCentre();
        effect.HitTiles(new List<Tile> { Scene.Board[1, 2] }, () => { });
        // A one-tile call reuses the first bolt instead of making a new one.
        Assert.Same(bolts[0], ActiveBolts().Single());
        // 30 frames (1.5 s) let that run end before the next call.
        Frames(30);
        ShowEffectOnCentre();
        effect.HitTiles(new List<Tile> { Scene.Board[1, 2], Scene.Board[2, 1], Scene.Board[3, 2], Scene.Board[2, 3] }, () => { });
        Assert.Equal(4, ActiveBolts().Length);
        // Four tiles need one bolt more than the three already made, and all three old ones are
        // among the four found.
        Assert.Subset(ActiveBolts().ToHashSet(), bolts.ToHashSet());
    }

    [Fact]
    public void AtMoveDownSpeedZeroTheBoltsAndOnFinishRunWithinHitTiles()
    {
        // At speed zero the whole run happens inside HitTiles: the finish is called, the effect is
        // hidden and no bolt is left, without any frame stepped.
        GameHandler.instance.MoveDownSpeed = 0;
        ShowEffectOnCentre();
        bool finished = false;
        effect.HitTiles(new List<Tile> { Scene.Board[2, 3], Scene.Board[0, 0] }, () => finished = true);

        Assert.True(finished);
        Assert.False(effect.gameObject.activeSelf);
        Assert.Empty(ActiveBolts());
    }

    [Fact]
    public void BoltWaitsThenLaysZigzagPartsFromSourceToTargetAndHides()
    {
        // The bolt is made straight from the prefab, outside the effect and its pool.
        GameObject boltObject = UnityEngine.Object.Instantiate(ReferanceHandler.instance.Lightning);
        boltObject.SetActive(true);
        Lightning bolt = boltObject.GetComponent<Lightning>();
        TextWriter standardOutput = Console.Out;
        StringWriter output = new StringWriter();
        // The sound is checked through what reaches Console.Out, and the finally block restores
        // the console even when an assert fails.
        Console.SetOut(output);
        try
        {
            // About 2.24 away: 7 parts of Size 0.3.
            bolt.Init(new Vector3(1, 1, 0), new Vector3(3, 2, 0), 0.5f, 0.2f);
            // After 0.15 s there is still no sound and no part.
            Frames(3);
            Assert.Equal("", output.ToString());
            Assert.Empty(ActiveParts(bolt));

            Frames(2);
            Assert.Equal("AudioSource.PlayOneShot: BlockBlast-Lightning" + Environment.NewLine, output.ToString());
            SpriteRenderer[] parts = ActiveParts(bolt);
            Assert.Equal(7, parts.Length);
            // The bolt is turned toward (2, 1): atan(1 / 2) is 26.565 degrees.
            Assert.Equal(26.565f, bolt.transform.localEulerAngles.z, 0.01f);
            // The last part points from its centre at the end of the line, (distance, 0) locally.
            Vector3 centre = parts[6].transform.localPosition;
            // The end of the line is at (√5, 0) ≈ (2.236, 0) in the bolt's frame, and Atan2 gives
            // the angle from the last part's centre to that point.
            double toEnd = Math.Atan2(-centre.y, Math.Sqrt(5) - centre.x) * 180 / Math.PI;
            Assert.Equal(toEnd, parts[6].transform.localEulerAngles.z, 0.01);

            Vector3 firstLaid = parts[0].transform.localPosition;
            Frames(1);
            // The parts are laid again on the next frame, so the zig-zag moves.
            Assert.NotEqual(firstLaid, parts[0].transform.localPosition);

            Frames(10);
            Assert.False(boltObject.activeSelf);
            // Half a second later the bolt has hidden, and the sound was played only once.
            Assert.Single(output.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries));
        }
        finally
        {
            Console.SetOut(standardOutput);
        }
    }

    static SpriteRenderer[] ActiveParts(Lightning bolt)
    {
        // Hidden child parts are left out.
        return bolt.GetComponentsInChildren<SpriteRenderer>().Where(p => p.gameObject.activeSelf).ToArray();
    }
}
