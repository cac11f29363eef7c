using UnityEngine;

public struct LevelProgress
{
    public int LevelNumber;
    public LevelStatus LevelStatus;
    /// <summary>
    /// A <see cref="LevelStatus"/> of <see cref="LevelStatus.NotAttempted"/> will result in <see cref="int.MaxValue"/> <see cref="LeastMovesTaken"/>.
    /// </summary>
    public int LeastMovesTaken;
    public float LeastTimeTaken;

    /// <summary>
    /// A <see cref="LevelStatus"/> other than <see cref="LevelStatus.Completed"/> or <see cref="LevelStatus.CompleteAndSeen"/>
    /// will result in <see cref="int.MaxValue"/> <see cref="LeastMovesTaken"/> and <see cref="float.PositiveInfinity"/> <see cref="LeastTimeTaken"/>.
    /// </summary>
    public LevelProgress(int levelNumber, LevelStatus levelStatus, int leastMovesTaken, float leastTimeTaken)
    {
        this.LevelNumber = levelNumber;
        this.LevelStatus = levelStatus;
        // Best results count only for completed statuses. Any other status stores the
        // worst-possible sentinels, so any real result compares as better.
        this.LeastMovesTaken = levelStatus == LevelStatus.Completed || levelStatus == LevelStatus.CompleteAndSeen ? leastMovesTaken : int.MaxValue;
        this.LeastTimeTaken = levelStatus == LevelStatus.Completed || levelStatus == LevelStatus.CompleteAndSeen ? leastTimeTaken : float.PositiveInfinity;
    }
    public LevelProgress(int levelNumber)
    {
        this.LevelNumber = levelNumber;
        this.LevelStatus = LevelStatus.NotAttempted;
        this.LeastMovesTaken = int.MaxValue;
        this.LeastTimeTaken = float.PositiveInfinity;
    }

    public override string ToString()
    {
        // CompleteAndSeen uses the short form, with no moves or time.
        if(this.LevelStatus == LevelStatus.Completed)
            return string.Format("Level {0} has been {1} with {2} moves in {3} seconds.", LevelNumber, LevelStatus, LeastMovesTaken, LeastTimeTaken);
        else
            return string.Format("Level {0} has been {1}", LevelNumber, LevelStatus);
    }
}
