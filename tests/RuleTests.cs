/*
 * Unit tests for the cube's rules, and for whole-game behaviour driven through the Play harness.
 * Helper builders make a CubeState from a function of the face index in Normals order. They also
 * make patterned faces that any quarter turn or flip changes, and a hand-written quarter turn to
 * compare against. Rule tests cover colour-group turning and flipping, edge-sticker order, modulo,
 * plane and vector conversions, and saved progress and settings; the saver tests start from a
 * fresh preferences file. Game tests open a level, play key lines, and compare read-back states,
 * sticker positions and move counts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;
using static StickerColor;

/// <summary>The rules the jobs rest on, and what ../shared/CUBE.md says must hold.</summary>
public class RuleTests
{
    /// <summary>
    /// Listed in the same order as the faces Cube assigns, so face(i) and Normals[i] name the same
    /// side.
    /// </summary>
    private static readonly Vector3Int[] Normals = { Vector3Int.up, Vector3Int.forward, Vector3Int.down, Vector3Int.right, Vector3Int.back, Vector3Int.left };

    // An asymmetric face: no quarter or half turn or flip of it equals it.
    private static ColorGroup Pattern(int shift)
    {
        // Adding shift to each colour's underlying value modulo 7 makes the shifts 1, 3 and 5 used
        // below give patterned faces that differ from each other.
        var c = new[] { White, Red, Green, Yellow, Orange, Blue, None, White, Red }.Select(x => (StickerColor)(((int)x + shift) % 7)).ToArray();
        return new ColorGroup(c[0], c[1], c[2], c[3], c[4], c[5], c[6], c[7], c[8]);
    }

    // One clockwise quarter turn as EqualWhenRotated's documentation lays it out.
    private static ColorGroup Turned(ColorGroup g) => new ColorGroup(g.StickerMinusMinus, g.StickerNeutralMinus, g.StickerPlusMinus, g.StickerMinusNeutral,
        g.StickerNeutralNeutral, g.StickerPlusNeutral, g.StickerMinusPlus, g.StickerNeutralPlus, g.StickerPlusPlus);

    /// <summary>
    /// Builds a state whose i-th face, in Normals order, is face(i).
    /// </summary>
    private static CubeState Cube(Func<int, ColorGroup> face)
    {
        // CubeState is a ScriptableObject, so it is made through CreateInstance rather than a
        // constructor.
        var s = ScriptableObject.CreateInstance<CubeState>();
        (s.Up, s.Forward, s.Down, s.Right, s.Back, s.Left) = (face(0), face(1), face(2), face(3), face(4), face(5));
        return s;
    }

    [Fact]
    public void EqualsCubeState_TakesEveryWholeCubeRotationOfSolved_NoMirrorAndNoTurnedFace()
    {
        var solved = File("Solved");
        var colours = new[] { solved.Up, solved.Forward, solved.Down, solved.Right, solved.Back, solved.Left };
        // Quarter turns about the x and y axes; both keep handedness, so everything they generate
        // is a true rotation. For example, rx sends up (0,1,0) to forward (0,0,1).
        Func<Vector3Int, Vector3Int> rx = v => new Vector3Int(v.x, -v.z, v.y), ry = v => new Vector3Int(v.z, v.y, -v.x);
        var rotations = new Dictionary<string, Vector3Int[]>();
        var queue = new Queue<Vector3Int[]>(new[] { Normals });
        while (queue.Count > 0)
        {
            var r = queue.Dequeue();
            // Each rotation is keyed by the images of the six normals; a key seen before is not
            // expanded again, which ends the search.
            if (!rotations.TryAdd(string.Join(",", r), r)) continue;
            queue.Enqueue(r.Select(rx).ToArray());
            queue.Enqueue(r.Select(ry).ToArray());
        }
        // The two quarter turns generate the whole rotation group of the cube: 6 places for up
        // times 4 turns about it.
        Assert.Equal(24, rotations.Count);
        foreach (var r in rotations.Values)
        {
            // The face at r[i] shows the colour that the solved cube shows at Normals[i].
            Assert.True(Cube(i => colours[Array.IndexOf(r, Normals[i])]).EqualsCubeState(solved));
            // Negating x after the rotation makes a reflection, whose colour scheme has the other
            // handedness and so must not count as the solved cube.
            var mirror = r.Select(v => new Vector3Int(-v.x, v.y, v.z)).ToArray();
            Assert.False(Cube(i => colours[Array.IndexOf(mirror, Normals[i])]).EqualsCubeState(solved));
        }
        // Level 1's start counts as a genuinely different state, not a rotation of solved.
        Assert.False(File("Level1").EqualsCubeState(solved));
    }

    [Fact]
    public void ColorGroup_EqualWhenRotatedCountsQuarterTurnsModFour_FlippedSwapsTheOuterRows()
    {
        // Because the pattern has no symmetry, only turn counts congruent to n modulo 4 can match.
        var g = Pattern(0);
        var turned = g;
        for (int n = 0; n < 4; n++, turned = Turned(turned))
            for (int m = -4; m <= 6; m++)
                Assert.Equal((m - n) % 4 == 0, g.EqualWhenRotated(turned, m));
        var f = g.Flipped();
        // Flipping swaps the Minus and Plus rows element by element.
        Assert.Equal((g.StickerMinusMinus, g.StickerMinusNeutral, g.StickerMinusPlus, g.StickerPlusMinus, g.StickerPlusPlus), (f.StickerPlusMinus, f.StickerPlusNeutral, f.StickerPlusPlus, f.StickerMinusMinus, f.StickerMinusPlus));
        // The Neutral row stays in place.
        Assert.Equal((g.StickerNeutralMinus, g.StickerNeutralNeutral, g.StickerNeutralPlus), (f.StickerNeutralMinus, f.StickerNeutralNeutral, f.StickerNeutralPlus));
        Assert.Equal(g, f.Flipped());
        // A single-colour face equals itself at any turn count.
        Assert.True(new ColorGroup(Red).EqualWhenRotated(new ColorGroup(Red), 3));
    }

    [Fact]
    public void EdgeStickers_OnlyParityMinusOneKeepsTheOrder_StickerGroupSetUndoesGet()
    {
        // Stickers are components, so each needs its own GameObject.
        var s = Enumerable.Range(0, 9).Select(i => new GameObject("s" + i).AddComponent<Sticker>()).ToArray();
        var kept = new EdgeStickers(s[0], s[1], s[2], -1);
        Assert.Equal((s[0], s[1], s[2]), (kept.left, kept.middle, kept.right));
        // Any parity other than -1, including 0 and even values, reverses the triple.
        foreach (var parity in new[] { 1, 0, 2, -2 })
        {
            var swapped = new EdgeStickers(s[0], s[1], s[2], parity);
            Assert.Equal((s[2], s[1], s[0]), (swapped.left, swapped.middle, swapped.right));
        }
        var group = new StickerGroup
        {
            StickerPlusMinus = s[0], StickerPlusNeutral = s[1], StickerPlusPlus = s[2], StickerNeutralMinus = s[3], StickerNeutralNeutral = s[4],
            StickerNeutralPlus = s[5], StickerMinusMinus = s[6], StickerMinusNeutral = s[7], StickerMinusPlus = s[8],
        };
        var front = new FaceProperties(Vector3Int.forward);
        // Parity -1 keeps the order the group gives for the up edge as seen from the forward face.
        var up = group.GetEdgeStickers(Vector3Int.up, front, -1); // d = (0, 1): MinusPlus, NeutralPlus, PlusPlus
        Assert.Equal((s[8], s[5], s[2]), (up.left, up.middle, up.right));
        var middle = group.GetMiddleStickers(front, Plane.YZ, -1); // m = (1, 0): NeutralPlus, NeutralNeutral, NeutralMinus
        Assert.Equal((s[5], s[4], s[3]), (middle.left, middle.middle, middle.right));
        // Setting with parity 1 reverses, and reading back with parity 1 reverses again, so the
        // triple returns unchanged.
        group.SetEdgeStickers(new EdgeStickers(s[0], s[1], s[6]), Vector3Int.right, front, 1);
        var right = group.GetEdgeStickers(Vector3Int.right, front, 1);
        Assert.Equal((s[0], s[1], s[6]), (right.left, right.middle, right.right));
    }

    [Fact]
    public void Mod_GivesZeroToModulusMinusOneForNegativeNumbersToo()
    {
        // Unlike C#'s %, which gives -1 for -1 % 3, Mod always lands in 0..2. For example, -5
        // gives 1 and 7 gives 1.
        Assert.Equal(new[] { 2, 0, 1, 2, 0, 1 }, new[] { -1, -3, -5, 5, 3, 7 }.Select(n => n.Mod(3)));
        Assert.Equal(3, NumberExtensionMethods.Mod(-5, 4));
        // The index wraps modulo 3: -1 becomes 2 (XY) and 4 becomes 1 (ZX), so YZ, ZX and XY leave
        // out x, y and z.
        Assert.Equal((Plane.XY, Plane.ZX, Plane.YZ), (PlaneExtensionMethods.PlaneFromUnusedIndex(-1), PlaneExtensionMethods.PlaneFromUnusedIndex(4), PlaneExtensionMethods.PlaneFromUnusedIndex(0)));
    }

    [Fact]
    public void PlaneAndVectorConversionsRoundTripAndThrowOnBadInput()
    {
        foreach (var plane in new[] { Plane.XY, Plane.YZ, Plane.ZX })
        {
            var (positive, negative) = plane.NormalVectors();
            Assert.Equal((plane, plane, 1, -1, -positive), (positive.NormalPlane(), negative.NormalPlane(), positive.GetParity(), negative.GetParity(), negative));
            // A plane's unused index is the axis its positive normal points along.
            Assert.Equal(plane.UnusedIndex(), Array.IndexOf(new[] { positive.x, positive.y, positive.z }, 1));
            Assert.Equal(plane, plane.Rotated().Rotated().Rotated());
            // Rotated steps the unused index by one, YZ to ZX to XY and back, so three steps
            // return to the start.
            Assert.Equal((plane.UnusedIndex() + 1) % 3, plane.Rotated().UnusedIndex());
            // Only the four normals lying in the plane can round-trip through its local 2D
            // coordinates.
            foreach (var v in Normals.Where(v => v.NormalPlane() != plane))
            {
                Assert.Equal(v, plane.LocalToGlobalVector(plane.GlobalToLocalVector(v)));
                var turning = plane.PlaneThatTurnsInDirection(v);
                // Turning in an in-plane direction uses the third plane, neither the face's plane
                // nor the direction's own.
                Assert.True(turning != plane && turning != v.NormalPlane());
            }
            Assert.Throws<ArgumentException>(() => plane.PlaneThatTurnsInDirection(positive));
        }
        Assert.Equal(new Vector2Int(0, 1), Plane.ZX.GlobalToLocalVector(Vector3Int.right));
        Assert.Equal(new[] { new Vector2Int(0, 1), new Vector2Int(1, 0) }, Plane.XY.GlobalToLocalVectors(Vector3Int.up, Vector3Int.right));
        Assert.Equal(new[] { new Vector3Int(0, 0, -1) }, Plane.ZX.LocalToGlobalVectors(new Vector2Int(-1, 0)));
        // A diagonal splits into its axis parts; zero and a single axis come back as themselves.
        Assert.Equal(new[] { Vector2Int.right, Vector2Int.down }, new Vector2Int(1, -1).BasicVectorComponents());
        Assert.Equal(new[] { Vector2Int.zero }, Vector2Int.zero.BasicVectorComponents());
        Assert.Equal(new[] { Vector2Int.left }, Vector2Int.left.BasicVectorComponents());
        Assert.False(new Vector3Int(1, 1, 0).IsBasicVector() || Vector3Int.zero.IsBasicVector() || new Vector2Int(1, 1).IsBasicVector());
        // Zero, diagonal and length-2 vectors are all rejected with ArgumentException.
        foreach (var bad in new[] { Vector3Int.zero, new Vector3Int(1, 1, 0), new Vector3Int(0, 0, 2) })
        {
            Assert.Throws<ArgumentException>(() => bad.NormalPlane());
            Assert.Throws<ArgumentException>(() => bad.GetParity());
            Assert.Throws<ArgumentException>(() => Plane.XY.PlaneThatTurnsInDirection(bad));
        }
        // A Plane cast from 7, which these methods reject with ArgumentNullException.
        var none = (Plane)7;
        Assert.Throws<ArgumentNullException>(() => none.UnusedIndex());
        Assert.Throws<ArgumentNullException>(() => none.Rotated());
        Assert.Throws<ArgumentNullException>(() => none.NormalVectors());
        Assert.Throws<ArgumentNullException>(() => none.GlobalToLocalVector(Vector3Int.up));
        Assert.Throws<ArgumentNullException>(() => none.LocalToGlobalVector(Vector2Int.up));
    }

    [Fact]
    public void ProgressSaver_NeverDowngrades_MarksSeen_KeepsTheBestMovesAndTime_LevelProgressSentinels()
    {
        // Points preferences at a new empty file, so no earlier test's progress leaks in.
        NewPrefs();
        LevelProgress P() => ProgressSaver.GetLevelProgress(4);
        // An untouched level reports the sentinels int.MaxValue and +infinity for best moves and
        // time.
        Assert.Equal((LevelStatus.NotAttempted, int.MaxValue, float.PositiveInfinity), (P().LevelStatus, P().LeastMovesTaken, P().LeastTimeTaken));
        // Marking a level seen before any attempt leaves NotAttempted.
        ProgressSaver.LevelSeen(4);
        Assert.Equal(LevelStatus.NotAttempted, P().LevelStatus);
        ProgressSaver.LevelAttempted(4);
        Assert.Equal((LevelStatus.Attempted, int.MaxValue, float.PositiveInfinity), (P().LevelStatus, P().LeastMovesTaken, P().LeastTimeTaken));
        // Level 4 is attempted but unseen, so it counts for levels before 5 but not before 4.
        Assert.Equal((1, 0), (ProgressSaver.UnseenLevelsBefore(5), ProgressSaver.UnseenLevelsBefore(4)));
        ProgressSaver.LevelSeen(4);
        ProgressSaver.LevelAttempted(4);
        Assert.Equal(LevelStatus.AttemptedAndSeen, P().LevelStatus);
        Assert.Equal(0, ProgressSaver.UnseenLevelsBefore(5));
        ProgressSaver.LevelCompleted(4, 10, 50f);
        Assert.Equal((LevelStatus.Completed, 10, 50f), (P().LevelStatus, P().LeastMovesTaken, P().LeastTimeTaken));
        ProgressSaver.LevelSeen(4);
        // Seeing and attempting again after a completion keeps the completed status, adding only
        // the seen mark.
        ProgressSaver.LevelAttempted(4);
        Assert.Equal(LevelStatus.CompleteAndSeen, P().LevelStatus);
        // Best moves and best time are kept separately, so 8 and 40 come from different runs. Each
        // completion resets the status to Completed.
        foreach (var (moves, time) in new[] { (12, 40f), (8, 60f), (11, 45f) }) ProgressSaver.LevelCompleted(4, moves, time);
        Assert.Equal((LevelStatus.Completed, 8, 40f), (P().LevelStatus, P().LeastMovesTaken, P().LeastTimeTaken));
        // For statuses that are not complete, the constructor ignores the given numbers and
        // reports the sentinels.
        Assert.Equal((int.MaxValue, float.PositiveInfinity), (new LevelProgress(4, LevelStatus.AttemptedAndSeen, 3, 2f).LeastMovesTaken, new LevelProgress(4, LevelStatus.Attempted, 3, 2f).LeastTimeTaken));
        Assert.Equal((3, 2f), (new LevelProgress(4, LevelStatus.CompleteAndSeen, 3, 2f).LeastMovesTaken, new LevelProgress(4, LevelStatus.CompleteAndSeen, 3, 2f).LeastTimeTaken));
    }

    [Fact]
    public void SettingsSaver_DefaultsWhenNothingIsSaved()
    {
        NewPrefs();
        Assert.Equal((100f, PostProcessingLevel.Low, Vector2.one), (SettingsSaver.GetFOV(), SettingsSaver.GetQuality(), SettingsSaver.GetSensitivity()));
        SettingsSaver.SetQuality(PostProcessingLevel.None);
        // A negative axis is stored as given, and changing quality or sensitivity leaves FOV at
        // its default.
        SettingsSaver.SetSensitivity(new Vector2(-3, 3));
        Assert.Equal((100f, PostProcessingLevel.None, new Vector2(-3, 3)), (SettingsSaver.GetFOV(), SettingsSaver.GetQuality(), SettingsSaver.GetSensitivity()));
    }

    [Fact]
    public void EveryFaceAndSliceTurnedFourTimesOrThereAndBackGivesTheCubeBack()
    {
        var p = Level(2);
        var s0 = State;
        foreach (var key in "udlrfbxyz")
        {
            var k = key.ToString();
            p.Do(k);
            Assert.False(Same(s0, State), k);
            Laid();
            // A quarter turn has order 4, and the upper-case key undoes the lower-case one.
            p.Do(k, k, k);
            Assert.True(Same(s0, State), k + " four times");
            p.Do(k, k.ToUpper());
            Assert.True(Same(s0, State), k + " and back");
        }
        // 9 keys times 6 moves each (1 + 3 + 2) is 54, so slice turns x, y and z count as moves
        // too.
        Assert.Equal(54, C.Moves);
        Assert.Empty(p.H.Errors);
    }

    [Fact]
    public void SexyMoveSixTimesGivesSolvedBack()
    {
        var p = Level(3);
        // These three moves bring level 3's start to the solved state.
        p.Do("B", "d", "X");
        var solved = State;
        Assert.True(solved.EqualsCubeState(File("Solved")));
        for (int i = 0; i < 6; i++)
        {
            // After three rounds the cube must not be solved, so the sequence really moves
            // stickers.
            if (i == 3) Assert.False(State.EqualsCubeState(File("Solved")));
            p.Do("r", "u", "R", "U");
        }
        Assert.True(Same(solved, State));
        // 3 setup moves plus 6 rounds of 4 gives 27.
        Assert.Equal(27, C.Moves);
    }

    [Fact]
    public void ApplyTo_ReadsBackEqualOnUniformFaces_ForwardRightLeftTurnedThreeThreeOne()
    {
        Level(2);
        var solved = File("Solved");
        solved.ApplyTo(C.FaceDictionary);
        Assert.True(Same(solved, State));
        // Odd indices (Forward, Right, Left) get asymmetric patterns; Up, Down and Back get single
        // colours.
        var state = Cube(i => i % 2 == 1 ? Pattern(i) : new ColorGroup((StickerColor)(i + 1))); // Forward, Right, Left patterned
        state.ApplyTo(C.FaceDictionary);
        var read = State;
        // Reading back turns the patterned faces: Forward and Right by 3 quarter turns, Left by 1;
        // EqualsCubeState must still accept the result.
        Assert.True(read.Forward.EqualWhenRotated(state.Forward, 3));
        Assert.True(read.Right.EqualWhenRotated(state.Right, 3));
        Assert.True(read.Left.EqualWhenRotated(state.Left, 1));
        Assert.Equal((state.Up, state.Down, state.Back), (read.Up, read.Down, read.Back));
        Assert.True(read.EqualsCubeState(state));
    }
}
