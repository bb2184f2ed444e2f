/// <summary>
/// One stageitem row; only the score column is read, and other columns are skipped.
/// </summary>
public class StageitemModel
{
    public int score;
}
