namespace Dalbetix.TaskManager
{
    /// <summary>
    /// Values are not in workflow order: PostProgress (4) comes after Abandon (3), so don't compare
    /// by number.
    /// </summary>
    public enum TaskStatus
    {
        Prepare = 0,        //等待提交
        InProgress = 1,     //已提交,等待审核
        Finished = 2,       //已审核
        Abandon = 3,        //任务已被废弃
        PostProgress = 4    //处理中
    }
}
