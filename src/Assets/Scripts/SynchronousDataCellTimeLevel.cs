// Timed level played: saved like a copy level (levelID, winStatus, reward)
public class SynchronousDataCellTimeLevel : SynchronousDataCellCopyLevel
{
}
