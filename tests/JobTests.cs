/*
 * Plays the game through Play, feeding Do text commands (keys, clicks, drags, walks, waits, device
 * changes) and then asserting on State, C.Moves, shown objects, saved progress and settings, and
 * the lines printed or heard. Most facts begin with Level(n) and count moves from zero; the rest
 * start at the main menu with new Play(). Single stickers are followed through a turn by their
 * positions, checked with Near. Snapshots of State compared with Same check that a turn and its
 * inverse cancel. Facts that pass an earlier run's Prefs to a new Play check what survives a
 * restart.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Cinemachine;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static Play;

/// <summary>One test per job of ../shared/JOBS.md, played through the start program.</summary>
public class JobTests
{
    [Fact]
    public void Job01_FaceKeysTurnClockwiseOrBackWithShift_OneMoveEach_PressDuringATurnDropped()
    {
        var p = Level(2);
        var s0 = State;
        var top = At(V(0, 1, 1.5f));
        var bottom = At(V(0, -1, 1.5f));
        p.Do("u");
        Assert.Equal(1, C.Moves);
        Assert.False(Same(s0, State));
        Near(V(-1.5f, 1, 0), top.transform.position); // -90° about +y: forward's top row goes left
        Laid();
        // Shift (upper case) turns the same face back, so U right after u must give a State equal
        // to s0.
        p.Do("U");
        Assert.True(Same(s0, State));
        // d turns the down layer at y = -1: (0, -1, 1.5) goes to (1.5, -1, 0), the opposite way
        // round to u's top row.
        p.Do("d");
        Near(V(1.5f, -1, 0), bottom.transform.position); // the negative face turns +90° about +y
        p.Do("D");
        Assert.True(Same(s0, State));
        // u, U, d, D make four moves, since a turn that cancels another is still counted rather
        // than removing one.
        Assert.Equal(4, C.Moves);
        // Both keys come in one step, so r is pressed while u still turns and is dropped: C.Moves
        // goes from 4 to 5, not 6, and a single U gives s0 back.
        p.Do("u, r");
        Assert.Equal(5, C.Moves);
        p.Do("U");
        Assert.True(Same(s0, State));
        Assert.Empty(p.H.Errors);
    }

    [Fact]
    public void Job02_SliceKeysTurnTheMiddleLayer()
    {
        var p = Level(2);
        var s0 = State;
        // +90° about the positive axis: x takes up to forward, y forward to right, z right to up.
        foreach (var (key, from, to) in new[] { ("x", V(0, 1.5f, 0), V(0, 0, 1.5f)), ("y", V(0, 0, 1.5f), V(1.5f, 0, 0)), ("z", V(1.5f, 0, 0), V(0, 1.5f, 0)) })
        {
            // Each pass starts from s0 again, so the sticker at from is looked up afresh.
            var centre = At(from);
            // (1, 1, 1.5) sits at x = 1, y = 1 and z = 1.5, off all three middle layers, so no
            // slice key may move it.
            var corner = At(V(1, 1, 1.5f));
            int moves = C.Moves;
            p.Do(key);
            Near(to, centre.transform.position);
            Near(V(1, 1, 1.5f), corner.transform.position);
            // A slice turn counts as one move, like a face turn.
            Assert.Equal(moves + 1, C.Moves);
            Laid();
            // The upper-case key turns the slice back, and State must equal s0 before the next key
            // is tried.
            p.Do(key.ToUpper());
            Assert.True(Same(s0, State));
        }
    }

    [Fact]
    public void Job03_NumberKeysTurnTheWholeCube_NotAMove_SolvedStaysSolved_SnappedToGrid()
    {
        var p = Level(3);
        // B, d and X take this level to the Solved state, leaving C.Moves at 3.
        p.Do("B", "d", "X");
        var solved = File("Solved");
        Assert.True(State.EqualsCubeState(solved));
        foreach (var key in "123456")
        {
            var before = State;
            At(V(1, 1, 1.5f)).transform.localPosition += new Vector3(0.05f, -0.05f, 0.05f); // drift for the snap to remove
            p.Do(key.ToString());
            // A whole-cube turn changes State, yet EqualsCubeState still matches Solved, so that
            // comparison holds in any orientation while Same does not.
            Assert.False(Same(before, State));
            Assert.True(State.EqualsCubeState(solved));
            // Number keys add no moves, so the three from the solve stay.
            Assert.Equal(3, C.Moves);
            Laid();
            // Every sticker's local coordinates must be whole multiples of G to within 1e-4 of a
            // step; the 0.05 drift put on the corner must be gone after the turn.
            foreach (var s in UnityEngine.Object.FindObjectsOfType<Sticker>())
                foreach (var c in new[] { s.transform.localPosition.x, s.transform.localPosition.y, s.transform.localPosition.z })
                    Assert.True(Math.Abs(c / G - Math.Round(c / G)) < 1e-4);
        }
    }

    [Fact]
    public void Job04_DragTurnsTheLayerUnderTheStickerTheDragsWay()
    {
        var p = Level(2);
        var edge = At(V(1, 1, -1.5f));
        p.Do("drag back up+right left");
        // A drag on a sticker counts as one move, like a key.
        Assert.Equal(1, C.Moves);
        Near(V(-1.5f, 1, -1), edge.transform.position); // the up face turned it left
        var centre = At(V(0, 0, -1.5f));
        p.Do("drag back centre up");
        Assert.Equal(2, C.Moves);
        Near(V(0, 1.5f, 0), centre.transform.position); // the middle slice turned it up
        // A missing cube reference (equal to null, as the editor's unassigned one) is looked up from the face.
        var missing = UnityEngine.Engine.Prefab("Missing").AddComponent<Cube>();
        UnityEngine.Object.Destroy(missing);
        UnityEngine.Object.FindObjectOfType<MouseControl>().Set("cube", missing);
        p.Do("drag back centre up");
        // C.Moves reaching 3, with no errors below, shows the drag found the cube from the face
        // instead of using the destroyed one.
        Assert.Equal(3, C.Moves);
        Laid();
        Assert.Empty(p.H.Errors);
    }

    [Fact]
    public void Job05_WalkingIntoAZoneTurnsItsFaceOrSliceOnce()
    {
        var p = Level(2);
        var s0 = State;
        // Two seconds inside ZoneUp still give only one move: standing in the zone does not turn
        // it again.
        p.Do("walk ZoneUp", "wait 2");
        Assert.Equal(1, C.Moves);
        p.Do("U");
        Assert.True(Same(s0, State)); // the zone turned up clockwise
        // Walking back to start first leaves the zone, so the next zone is a fresh entry; X then
        // cancels the middle-x turn.
        p.Do("walk start", "walk ZoneMiddleX", "X");
        Assert.True(Same(s0, State));
        p.Do("walk start", "walk ZoneRightBack", "r");
        Assert.True(Same(s0, State)); // that zone turns right counter-clockwise
        // Three zone turns and the three keys that cancel them make 6 moves.
        Assert.Equal(6, C.Moves);
    }

    [Fact]
    public void Job06_UndoTakesBackFaceSliceAndCubeTurns_NothingToUndoDoesNothing()
    {
        var p = Level(2);
        var s0 = State;
        p.Do("u");
        var s1 = State;
        p.Do("x");
        var s2 = State;
        // 1 turns the whole cube, which adds no move, so C.Moves stays 2.
        p.Do("1");
        Assert.Equal(2, C.Moves);
        // The first undo takes back the cube turn: State is s2 again, C.Moves is unchanged and no
        // UndoRemark is spoken.
        var said = p.Do("undo");
        Assert.True(Same(s2, State));
        Assert.Equal(2, C.Moves);
        Assert.DoesNotContain("UndoRemark", said);
        // Undoing a counted move lowers C.Moves and speaks UndoRemark.
        Assert.Contains("voice: UndoRemark", p.Do("undo"));
        Assert.True(Same(s1, State));
        Assert.Equal(1, C.Moves);
        p.Do("undo");
        Assert.True(Same(s0, State));
        Assert.Equal(0, C.Moves);
        // With nothing left to undo, State stays s0, moves stay 0 and nothing is said.
        Assert.DoesNotContain("UndoRemark", p.Do("undo"));
        Assert.True(Same(s0, State));
        Assert.Equal(0, C.Moves);
        p.Do("u, undo"); // an undo pressed while a turn runs is dropped
        Assert.Equal(1, C.Moves);
    }

    [Fact]
    public void Job07_LevelsStartCompleteInAnyOrientationSaveAndLoadTheNext_NothingAfterTheLast()
    {
        var p = new Play(); // seed 1: no chance line from the solving turn takes the voice before WellDone
        p.Do("click PlayButton", "click Level1", "u", "wait 3.5"); // a turn of the empty cube is not kept as a move
        Assert.Equal("1", Text("LevelText"));
        Assert.True(State.EqualsCubeState(File("Empty")));
        // Starting level 1 saves it as Attempted at index 0 right away.
        Assert.Equal(LevelStatus.Attempted, ProgressSaver.GetLevelProgress(0).LevelStatus);
        p.Do("wait 5"); // past the tutorial, so the voice is free
        // After the wait the start layout replaces the empty cube, and the u pressed earlier left
        // no move.
        Assert.False(State.EqualsCubeState(File("Empty")));
        Assert.Equal(0, C.Moves);
        var done = p.Do("U", "wait 1.5");
        Assert.Contains("Level 1 complete!", done);
        Assert.DoesNotContain("WellDone", done); // level index 0 is outside the line's range
        var progress = ProgressSaver.GetLevelProgress(0);
        Assert.Equal((LevelStatus.Completed, 1), (progress.LevelStatus, progress.LeastMovesTaken));
        Assert.InRange(progress.LeastTimeTaken, 5.5f, 5.75f); // from the start at 5 s, U pressed at 9.5 s, a 1 s turn
        // 1.5 s after completing, the game is still on index 0; another 0.6 s moves it to index 1,
        // shown as 2, with moves reset.
        Assert.Equal(0, Levels.CurrentLevel);
        p.Do("wait 0.6");
        Assert.Equal((1, "2", 0), (Levels.CurrentLevel, Text("LevelText"), C.Moves));
        done = p.Do("1", "F", "U", "wait 1.1"); // the cube turned as a whole first
        Assert.Contains("Level 2 complete!", done);
        Assert.Contains("voice: WellDone", done);
        // B, d and X solve level 3, the last, which is saved as Completed at index 2, yet
        // CurrentLevel stays 2 with its 3 moves shown, as no level follows.
        p.Do("wait 1", "B", "d", "X", "wait 5");
        Assert.Equal(LevelStatus.Completed, ProgressSaver.GetLevelProgress(2).LevelStatus);
        Assert.Equal((2, "3", 3), (Levels.CurrentLevel, Text("LevelText"), C.Moves));
        Assert.Empty(p.H.Errors);
    }

    [Fact]
    public void Job08_RestartShowsTheEmptyCubeAtOnceAndTheStartAfterASecond()
    {
        var p = Level(2);
        var s0 = State;
        // Restart shows Empty at once and keeps it through 0.8 s; by 1.1 s the level's start, s0,
        // is back with moves reset to 0.
        p.Do("u", "restart");
        Assert.True(State.EqualsCubeState(File("Empty")));
        p.Do("wait 0.8");
        Assert.True(State.EqualsCubeState(File("Empty")));
        p.Do("wait 0.3");
        Assert.True(Same(s0, State));
        Assert.Equal((0, "2"), (C.Moves, Text("LevelText")));
    }

    [Fact]
    public void Job09_PauseOpensAndClosesThePauseMenu()
    {
        var p = Level(2);
        // Runs twice, closing first with the pause key and then with the Resume button; both must
        // restore a time scale of 1 and the locked cursor.
        foreach (var close in new[] { "pause", "click ResumeButton" })
        {
            p.Do("pause");
            Assert.True(Shown("PausePanel"));
            // While paused, time is stopped and the cursor is freed for the menu.
            Assert.Equal((0f, CursorLockMode.None), (Time.timeScale, Cursor.lockState));
            p.Do(close);
            Assert.False(Shown("PausePanel"));
            Assert.Equal((1f, CursorLockMode.Locked), (Time.timeScale, Cursor.lockState));
        }
    }

    [Fact]
    public void Job10_ProgressIsKeptBetweenRuns()
    {
        var first = Level(1);
        // U completes level 1; within 2.1 s the game has moved on to level 2 and saved it as
        // Attempted before quitting.
        first.Do("U", "wait 2.1", "quit");
        // A new Play on the same Prefs starts a fresh run that reads the saved progress.
        var second = new Play(first.Prefs);
        second.Do("click PlayButton");
        Assert.True(Shown("Level1Complete") && Shown("Level2Attempted"));
        Assert.False(Shown("Level2Complete") || Shown("Level3Complete") || Shown("Level3Attempted"));
        Assert.Equal("1", Text("Level1Moves"));
        // The time reads minutes:seconds:tenths, and this solve took under 10 s, hence 0:0d:d.
        Assert.Matches(@"^0:0\d:\d$", Text("Level1Time"));
        // Showing the level select marks each shown status as seen; level 3 stays NotAttempted.
        Assert.Equal(new[] { LevelStatus.CompleteAndSeen, LevelStatus.AttemptedAndSeen, LevelStatus.NotAttempted },
            Enumerable.Range(0, 3).Select(i => ProgressSaver.GetLevelProgress(i).LevelStatus));
        var third = new Play(first.Prefs);
        // A third run on the same Prefs plays no Reveal sound, since every status is already seen.
        Assert.DoesNotContain("Reveal", third.Do("click PlayButton")); // seen levels do not reveal again
        Assert.True(Shown("Level1Complete"));
    }

    [Fact]
    public void Job11_LevelSelectLabelsIconsTimesAndRevealsOneAfterAnother()
    {
        Play.NewPrefs();
        // Progress is written straight through ProgressSaver before the run, with times of 75.34 s
        // and 754.56 s.
        ProgressSaver.LevelCompleted(0, 5, 75.34f);
        ProgressSaver.LevelAttempted(1);
        ProgressSaver.LevelCompleted(2, 9, 754.56f);
        // The new Play is given the prefs file named by the PLAYERPREFS_FILE environment variable.
        var p = new Play(Environment.GetEnvironmentVariable("PLAYERPREFS_FILE"));
        var reveals = new List<float>();
        // Each clip whose name starts with Reveal records the game time it started; finally
        // detaches the handler even if the click throws.
        Action<AudioSource, AudioClip> heard = (s, c) => { if (c.name.StartsWith("Reveal")) reveals.Add(Time.time); };
        AudioSource.started += heard;
        try { p.Do("click PlayButton"); }
        finally { AudioSource.started -= heard; }
        for (int i = 1; i <= 3; i++)
        {
            var button = GameObject.Find("Level" + i).transform;
            // Each button's label is its child named Text(Clone), and its text must be the level
            // number.
            var label = Enumerable.Range(0, button.childCount).Select(button.GetChild).Single(c => c.name == "Text(Clone)");
            Assert.Equal(i.ToString(), label.GetComponent<TextMeshPro>().text);
        }
        Assert.Equal(3, reveals.Count);
        // The three reveals come one after another, about 0.15 s apart.
        Assert.InRange(reveals[1] - reveals[0], 0.13f, 0.17f);
        Assert.InRange(reveals[2] - reveals[1], 0.13f, 0.17f);
        Assert.True(Shown("Level1Complete") && Shown("Level2Attempted") && Shown("Level3Complete"));
        Assert.Equal(1f, GameObject.Find("Level3Complete").transform.localScale.x, 3);
        // 75.34 s is 1 min 15.34 s, giving 1:15:3, and 754.56 s is 12 min 34.56 s, giving 12:34:5,
        // so tenths are cut, not rounded.
        Assert.Equal(("5", "1:15:3", "9", "12:34:5"), (Text("Level1Moves"), Text("Level1Time"), Text("Level3Moves"), Text("Level3Time")));
        p.Do("click Level3");
        Assert.Equal((2, "3"), (Levels.CurrentLevel, Text("LevelText")));
    }

    [Fact]
    public void Job12_SettingsAreSavedRestoredAndReachTheCameraAndVolumes()
    {
        var first = new Play();
        // Sensitivity 2 with Y inverted reads back as (2, -2), and the QualityDropdown item high
        // is index 2.
        first.Do("click SettingsButton", "set FOVSlider 80", "set QualityDropdown high", "set SensitivitySlider 2", "set InvertYToggle on");
        Assert.Equal((80f, PostProcessingLevel.High, new Vector2(2, -2)), (SettingsSaver.GetFOV(), SettingsSaver.GetQuality(), SettingsSaver.GetSensitivity()));
        var second = new Play(first.Prefs);
        second.Do("click SettingsButton");
        // A new run on the same Prefs restores every control, with invert X off since it was never
        // set.
        Assert.Equal((80f, 2, 2f, false, true), (GameObject.Find("FOVSlider").GetComponent<Slider>().value, GameObject.Find("QualityDropdown").GetComponent<TMP_Dropdown>().value,
            GameObject.Find("SensitivitySlider").GetComponent<Slider>().value, GameObject.Find("InvertXToggle").GetComponent<Toggle>().isOn, GameObject.Find("InvertYToggle").GetComponent<Toggle>().isOn));
        second.Do("click SettingsBackButton", "click PlayButton", "click Level2");
        var lens = UnityEngine.Object.FindObjectOfType<CinemachineVirtualCamera>();
        Assert.Equal(80f, lens.m_Lens.FieldOfView);
        // Entering a level applies the saved FOV to the virtual camera's lens and shows only the
        // volume for the saved quality.
        Assert.True(Shown("HighVolume") && !Shown("LowVolume"));
        // Settings changed from the pause menu take effect at once, and none hides both volumes.
        second.Do("pause", "set FOVSlider 70", "set QualityDropdown none");
        Assert.Equal(70f, lens.m_Lens.FieldOfView);
        Assert.False(Shown("HighVolume") || Shown("LowVolume"));
        second.Do("set QualityDropdown low");
        Assert.True(Shown("LowVolume") && !Shown("HighVolume"));
        Assert.Equal((70f, PostProcessingLevel.Low), (SettingsSaver.GetFOV(), SettingsSaver.GetQuality()));
    }

    [Fact]
    public void Job13_MainMenuSwitchesPanelsAtTheEndOfItsAnimations_BackReturns_QuitCloses()
    {
        var p = new Play();
        var play = GameObject.Find("PlayButton");
        // The click is sent straight to the button's handlers, so the frames after it are counted
        // exactly.
        ExecuteEvents.Execute<IPointerClickHandler>(play, h => h.OnPointerClick(new PointerEventData()));
        // After 55 frames the main panel still shows; by 65 the level select has replaced it, so
        // the switch waits for the animation to end.
        p.H.Frames(55);
        Assert.True(Shown("MainPanel") && !Shown("LevelSelectPanel"));
        p.H.Frames(10);
        Assert.True(Shown("LevelSelectPanel") && !Shown("MainPanel"));
        p.Do("click LevelSelectBackButton");
        Assert.True(Shown("MainPanel") && !Shown("LevelSelectPanel"));
        p.Do("click SettingsButton");
        Assert.True(Shown("SettingsPanel") && !Shown("MainPanel"));
        p.Do("click SettingsBackButton");
        Assert.True(Shown("MainPanel") && !Shown("SettingsPanel"));
        Assert.False(p.H.Closed);
        p.Do("click QuitButton");
        Assert.True(p.H.Closed);
    }

    [Fact]
    public void Job14_PromptsFollowThePairedDevicesFamily()
    {
        var p = new Play();
        var prompts = new[] { "KeyboardPrompt", "GamepadPrompt", "PlaystationPrompt", "XBoxPrompt", "SwitchPrompt" };
        string ShownPrompts() => string.Join(",", prompts.Where(Shown));
        // A generic gamepad of no known family falls back to the keyboard prompt, while each named
        // family shows GamepadPrompt plus its own.
        foreach (var (device, want) in new[] { ("keyboard", "KeyboardPrompt"), ("playstation", "GamepadPrompt,PlaystationPrompt"), ("xbox", "GamepadPrompt,XBoxPrompt"),
                     ("switch", "GamepadPrompt,SwitchPrompt"), ("gamepad", "KeyboardPrompt"), ("xbox", "GamepadPrompt,XBoxPrompt") })
        {
            p.Do("device " + device);
            Assert.Equal(want, ShownPrompts());
        }
        // The last device, xbox, still sets the prompts inside the level.
        p.Do("click PlayButton", "click Level2");
        Assert.Equal("GamepadPrompt,XBoxPrompt", ShownPrompts());
    }

    [Fact]
    public void Job15_IdleLinesWithoutRepeats_ChanceLines_GamepadTutorial_RestartInterruptsTutorial()
    {
        var p = Level(2);
        // The first idle line comes after 10 s without input: none by 9.5 s, one by 10.1 s.
        Assert.Empty(Heard(p.Do("wait 9.5")));
        var idle = Heard(p.Do("wait 0.6"));
        Assert.Single(idle);
        // Thirty more seconds add two lines, for three in all, with no Idle line repeated.
        idle.AddRange(Heard(p.Do("wait 10", "wait 10", "wait 10"))); // then all three are said
        Assert.Equal(3, idle.Count);
        Assert.Equal(3, idle.Distinct().Count(n => n.StartsWith("Idle")));
        // Thirty u turns give two or three chance lines, each one of NiceTurn, KeepGoing or
        // Interesting, with none repeated.
        var chance = Heard(p.Do(Enumerable.Repeat("u", 30).ToArray()));
        Assert.InRange(chance.Count, 2, 3);
        Assert.Equal(chance.Count, chance.Distinct().Count(n => n is "NiceTurn" or "KeepGoing" or "Interesting"));

        var pad = new Play();
        pad.Do("device xbox", "click PlayButton", "click Level1");
        // With an Xbox pad paired, level 1's tutorial speaks these three lines in order within 9.6
        // s.
        Assert.Equal(new[] { "TutorialWelcome", "TutorialButtons", "TutorialUndoButton" }, Heard(pad.Do("wait 9.6")));

        var keys = new Play();
        keys.Do("click PlayButton", "click Level1", "wait 1");
        Assert.Equal(new[] { "TutorialSkipped" }, Heard(keys.Do("restart"))); // cuts TutorialWelcome short
        var later = Heard(keys.Do("wait 12"));
        // FineGoAhead still comes within the next 12 s.
        Assert.Contains("FineGoAhead", later);
        Assert.DoesNotContain("TutorialWelcome", later); // the reloaded level does not start the tutorial again
        Assert.DoesNotContain("TutorialKeys", later);
    }

    [Fact]
    public void Job16_ButtonFeedbackHoverHintThresholdPanelEventsAndRandomSounds()
    {
        var p = new Play();
        var printed = p.Do("point SettingsButton");
        var button = GameObject.Find("SettingsButton");
        // Hovering scales the button to 1.1, pressing to 1.2 and releasing back to 1, and hovering
        // also shows SettingsHint.
        Assert.Equal(1.1f, button.transform.localScale.x, 3);
        Assert.True(Shown("SettingsHint") && SettingsButtonScript.entered);
        ExecuteEvents.Execute<IPointerDownHandler>(button, h => h.OnPointerDown(new PointerEventData()));
        Assert.Equal(1.2f, button.transform.localScale.x, 3);
        ExecuteEvents.Execute<IPointerUpHandler>(button, h => h.OnPointerUp(new PointerEventData()));
        Assert.Equal(1f, button.transform.localScale.x, 3);
        // Pointing at another button hides the hint and clears SettingsButtonScript.entered.
        printed += p.Do("point PlayButton");
        Assert.False(Shown("SettingsHint") || SettingsButtonScript.entered);
        // Each Hover, Press and Release prints its pitch, which must lie between 0.7 and 1.3 and
        // differ all four times.
        var pitches = Regex.Matches(printed, @"sound: (Hover|Press|Release) \(pitch ([\d.]+)\)").Select(m => (m.Groups[1].Value, float.Parse(m.Groups[2].Value))).ToList();
        Assert.Equal(new[] { "Hover", "Press", "Release", "Hover" }, pitches.Select(x => x.Item1));
        Assert.All(pitches, x => Assert.InRange(x.Item2, 0.7f, 1.3f));
        Assert.Equal(4, pitches.Select(x => x.Item2).Distinct().Count()); // a new pitch each time
        // Every Image then takes clicks only where its alpha is at least 0.9.
        Assert.All(UnityEngine.Object.FindObjectsOfType<Image>(), i => Assert.Equal(0.9f, i.alphaHitTestMinimumThreshold));

        // At 10.3 s into the level, the idle line that began at 10 s is still playing.
        p.Do("click PlayButton", "click Level2", "wait 10.3");
        var voice = GameObject.Find("Voice").GetComponent<AudioSource>();
        Assert.True(voice.isPlaying);
        p.Do("pause"); // enabling the panel interrupts the line
        Assert.False(voice.isPlaying);
        // Unpause, wait 5 s, pause, unpause: the countdown starts again at the last unpause, so
        // the next idle line waits a full 10 s.
        p.Do("pause", "wait 5", "pause", "pause"); // disabling it restarts the idle countdown
        Assert.Empty(Heard(p.Do("wait 9.5")));
        Assert.Single(Heard(p.Do("wait 0.6")));

        var turnSounds = GameObject.Find("TurnSounds").GetComponent<RandomSound>();
        // Forty plays of RandomSound use three clips and never play the same clip twice in a row.
        for (int i = 0; i < 40; i++) turnSounds.Play();
        // wait 0 collects what was printed without letting time pass.
        var sounds = Heard(p.Do("wait 0"), "sound");
        Assert.Equal(40, sounds.Count);
        Assert.Equal(3, sounds.Distinct().Count());
        Assert.All(sounds.Zip(sounds.Skip(1)), pair => Assert.NotEqual(pair.First, pair.Second));
    }

    [Fact]
    public void Job17_EachStickerShowsItsColoursMaterial_OneShaderSingletonAcrossScenes()
    {
        var p = new Play();
        var singleton = ShaderSingleton.Instance;
        // Going from the menu into level 3 and turning keeps the same ShaderSingleton instance,
        // and only one exists.
        p.Do("click PlayButton", "click Level3", "b", "x");
        Assert.Same(singleton, ShaderSingleton.Instance);
        Assert.Single(UnityEngine.Object.FindObjectsOfType<ShaderSingleton>());
        var stickers = UnityEngine.Object.FindObjectsOfType<Sticker>();
        // A 3×3×3 cube has 6 faces of 9 stickers, 54 in all.
        Assert.Equal(54, stickers.Length);
        // Every sticker's renderer uses the very Material object OfColor gives for its colour, not
        // a copy.
        Assert.All(stickers, s => Assert.Same(singleton.OfColor(s.Color), s.GetComponent<Renderer>().material));
        foreach (StickerColor c in Enum.GetValues(typeof(StickerColor))) Assert.Equal(c.ToString(), singleton.OfColor(c).name);
        // Color() wraps a colour's name in a rich-text color tag, except None, which stays plain.
        Assert.Equal("<color=Red>Red</color>", StickerColor.Red.Color());
        Assert.Equal("None", StickerColor.None.Color());
    }
}
