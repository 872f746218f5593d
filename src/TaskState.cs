/// <summary>
/// Progress of a stored map task, achievement or daily task. Saved by name.
/// </summary>
public enum TaskState
{
    Init = 0,
    Acceptable,
    Active,
    Finished,
}
