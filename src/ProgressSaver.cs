/*
 * Stores per-level progress in PlayerPrefs under a fixed prefix plus the level number, so level
 * 3's status key is "LevelStatus3". Status goes from NotAttempted to Attempted, then to Completed,
 * and to a Seen variant once shown. The best move count and best time each keep their minimum.
 * Every writer saves at once.
 */
using UnityEngine;

public class ProgressSaver {
    private const string Moves = "LeastMovesTaken";
    private const string Time = "LeastTimeTaken";
    private const string Status = "LevelStatus";
    
    public static void LevelAttempted(int levelNumber) {
        var progress = GetLevelProgress(levelNumber);
        // Only NotAttempted is upgraded, so a completed level never drops back to Attempted.
        if (progress.LevelStatus == LevelStatus.NotAttempted) {
            PlayerPrefs.SetInt($"{Status}{levelNumber}", (int)LevelStatus.Attempted);
            PlayerPrefs.Save();
        }
    }

    public static void LevelSeen(int levelNumber) {
        var progress = GetLevelProgress(levelNumber);
        // Completed becomes CompleteAndSeen and Attempted becomes AttemptedAndSeen; any other
        // status is left as it is.
        if (progress.LevelStatus == LevelStatus.Completed) {
            PlayerPrefs.SetInt($"{Status}{levelNumber}", (int)LevelStatus.CompleteAndSeen);
        }
        if (progress.LevelStatus == LevelStatus.Attempted) {
            PlayerPrefs.SetInt($"{Status}{levelNumber}", (int)LevelStatus.AttemptedAndSeen);
        }
        PlayerPrefs.Save();
    }

    public static int UnseenLevelsBefore(int levelNumber) {
        int count = 0;
        for (var i = 0; i < levelNumber; i++) {
            var progress = GetLevelProgress(i);
            // This counts levels 0 to levelNumber-1 whose status is still the plain, not-yet-seen
            // Completed or Attempted.
            if (progress.LevelStatus == LevelStatus.Completed || progress.LevelStatus == LevelStatus.Attempted) {
                count++;
            }
        }
        return count;
    }

    public static void LevelCompleted(int levelNumber, int movesTaken, float timeTaken) {
        // The moves key marks an earlier record. With a best of 20 moves, a new run of 25 keeps
        // 20. Time is minimised on its own, so the two bests can come from different runs.
        var hasRecord = PlayerPrefs.HasKey($"{Moves}{levelNumber}");
        var minMovesTaken = hasRecord ? Mathf.Min(movesTaken, GetLevelProgress(levelNumber).LeastMovesTaken) : movesTaken;
        var minTimeTaken = hasRecord ? Mathf.Min(timeTaken, GetLevelProgress(levelNumber).LeastTimeTaken) : timeTaken;
        
        PlayerPrefs.SetInt($"{Moves}{levelNumber}", minMovesTaken);
        PlayerPrefs.SetFloat($"{Time}{levelNumber}", minTimeTaken);
        PlayerPrefs.SetInt($"{Status}{levelNumber}", (int)LevelStatus.Completed);
        PlayerPrefs.Save();
    }
    
    public static LevelProgress GetLevelProgress(int levelNumber) {
        // With no status key, the progress is built from the level number alone.
        if (!PlayerPrefs.HasKey($"{Status}{levelNumber}")) {
            return new LevelProgress(levelNumber);
        }

        var movesTaken = PlayerPrefs.GetInt($"{Moves}{levelNumber}");
        var timeTaken = PlayerPrefs.GetFloat($"{Time}{levelNumber}");
        var levelStatus = PlayerPrefs.GetInt($"{Status}{levelNumber}");
        return new LevelProgress(levelNumber, (LevelStatus)levelStatus, movesTaken, timeTaken);
    }
}
