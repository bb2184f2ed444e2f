// The random tasks have the single tasks' columns.
public class RandomtaskModel : SingletaskModel
{
}
