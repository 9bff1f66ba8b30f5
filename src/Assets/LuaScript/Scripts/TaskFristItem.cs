/// <summary>
/// The task shown above the list (task 100 of an activity), shown like any other task
/// </summary>
public class TaskFristItem : TaskItem
{
}
