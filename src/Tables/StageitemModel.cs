public class StageitemModel
{
    public int id;
    public int score;
}
