/// <summary>
/// Type of a TASK achievement or daily task.
/// </summary>
public enum TaskAchieve
{
    FINISH = 1,
}
