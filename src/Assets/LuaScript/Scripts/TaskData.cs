namespace WelroTro.Data
{
    /// <summary>
    /// One row of the task table: what a task asks and the value that finishes it
    /// </summary>
    public class TaskData
    {
        public int ID;
        public string Describe;
        public int MaxValue;
    }
}
