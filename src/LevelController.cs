/*
 * Runs the level loop for the cube: loading a level applies its starting state and clears the undo
 * stack and move counter, and each frame compares the cube with the level's solved state to record
 * progress and schedule the next level. Undo, restart and pause input is consumed here. Level 0
 * opens with the cube held empty for a set time. StartingLevel is a static set before the scene
 * loads and read once in Start; Invoke timers drive the delayed level change and restart, and
 * LoadLevel cancels any that are pending.
 */
using StarterAssets;
using UnityEngine;
using UnityEngine.Events;

public class LevelController : MonoBehaviour
{
    [SerializeField]
    private Level[] levels;
    [SerializeField]
    private Cube cube;
    [SerializeField]
    private StarterAssetsInputs input;
    [SerializeField]
    private CubeState empty;
    [SerializeField]
    private float timeUntilNextLevel = 2f;
    [SerializeField]
    private float timeUntilRestartComplete = 1f;
    [SerializeField]
    private float timeBeforeStartingFirstLevel = 5f;
    [Space]
    [SerializeField]
    private UnityEvent<int> onLevelStart;
    [SerializeField]
    private UnityEvent<int> onLevelComplete;
    [SerializeField]
    private UnityEvent onAnyLevelRestart;
    [SerializeField]
    private PauseMenu pauseMenu;
    [SerializeField]
    private FirstPersonController firstPersonController;
    private float startingTime;
    private bool levelCompleted;
    public static int StartingLevel { private get; set; }

    public int CurrentLevel { get; private set; }
    private void Start() => LoadLevel(StartingLevel);
    public void NextLevel() => LoadLevel(CurrentLevel + 1);
    public void ResetLevel() => LoadLevel(CurrentLevel);

    public void LoadLevel(int levelIndex)
    {
        // An index past the last level is ignored, so with 6 levels LoadLevel(6) returns and
        // NextLevel after the final level leaves everything as it is.
        if (levelIndex >= levels.Length)
            return;
        CurrentLevel = levelIndex;
        levelCompleted = false;
        // Cancels a pending NextLevel or ResetLevel so a scheduled change cannot fire after this
        // load.
        CancelInvoke();
        onLevelStart?.Invoke(CurrentLevel);
        // GetTime counts from here, so a recorded completion time covers only this attempt.
        startingTime = Time.time;
        ProgressSaver.LevelAttempted(levelIndex);
        levels[levelIndex].StartingState.ApplyTo(cube.FaceDictionary);
        cube.ClearUndoStackAndMoveCounter();
    }
    private void Update()
    {
        // During the first timeBeforeStartingFirstLevel seconds of level 0, the empty state is
        // reapplied every frame, so the cube stays blank whatever the player does.
        if (CurrentLevel == 0 && GetTime() < timeBeforeStartingFirstLevel)
        {
            empty.ApplyTo(cube.FaceDictionary);
        }
        else if (CurrentLevel == 0 && cube.GetCubeState().EqualsCubeState(empty))
        {
            levels[CurrentLevel].StartingState.ApplyTo(cube.FaceDictionary);
            cube.ClearUndoStackAndMoveCounter();
            // Zeroing the wait keeps the first branch from applying the empty state again, and
            // resetting startingTime starts the timer when the puzzle appears.
            timeBeforeStartingFirstLevel = 0;
            startingTime = Time.time;
        }
        // A level's completion is recorded once a load, so a last level that stays solved is not
        // recorded again.
        else if (cube.GetCubeState().EqualsCubeState(levels[CurrentLevel].SolvedState) && !levelCompleted)
        {
            levelCompleted = true;
            Invoke(nameof(NextLevel), timeUntilNextLevel);
            // Moves and elapsed time are saved at the moment of solving, before the delayed
            // NextLevel runs.
            ProgressSaver.LevelCompleted(CurrentLevel, cube.Moves, GetTime());
            onLevelComplete?.Invoke(CurrentLevel);
        }

        if (input.undo)
        {
            cube.Undo();
            // Each input flag is cleared after handling so one press acts once.
            input.undo = false;
        }

        // The IsInvoking check keeps repeated restart presses from stacking timers; the cube shows
        // the empty state until ResetLevel reloads the level after the delay.
        if (input.restart && !IsInvoking(nameof(ResetLevel)))
        {
            Invoke(nameof(ResetLevel), timeUntilRestartComplete);
            empty.ApplyTo(cube.FaceDictionary);
            onAnyLevelRestart?.Invoke();
            input.restart = false;
        }

        if (input.pause)
        {
            pauseMenu.OnPause();
            input.PauseInput(false);
        }
    }

    /// <summary>
    /// Seconds since the current level's timer started.
    /// </summary>
    public float GetTime() => Time.time - startingTime;
}
