namespace CPC.Scheduler
{
    /// <summary>
    /// What the scheduler does when a task ends.
    /// </summary>
    public enum ESchedulerCommand { None }
}
