/*
 * A static access point shared by the task classes and the views. InitService must run first: it
 * creates and initialises one TaskManager and then gives that same instance to both view models.
 * Until it runs, TaskManager is null, and Task skips its LeafTasks bookkeeping.
 */
using DevExpress.Xpf.Scheduler;
using DevExpress.XtraScheduler;
using Dalbetix.Core;
using Csla;

namespace Dalbetix.TaskManager    
{
    /// <summary>
    /// 用于服务类命名空间与其他命名空间之前的通信
    /// </summary>
    public class TaskManagerService
    {
        #region 公共属性

        /// <summary>
        /// 左侧日历控制器
        /// </summary>
        public static SchedulerControl SchedulerControl { get; private set; }

        /// <summary>
        /// 左侧日历视图模型
        /// </summary>
        public static TaskCalendarViewModel TaskCalendarViewModel { get; private set; }

        /// <summary>
        /// 右侧任务总览视图
        /// </summary>
        public static TaskSummaryViewModel TaskSummaryViewModel { get; private set; }

        public static TaskManager TaskManager { get; private set; }

        #endregion

        /// <summary>
        /// 初始化任务管理服务
        /// </summary>
        public static void InitService() 
        {
            // 这里就是不用存储的
            TaskManager = TaskManager.CreateAsChild();
            // 初始化服务对象
            TaskManager.InitTaskManager();

            // Both view models receive the instance that was just initialised, so they work on the
            // same tasks and storage.
            TaskCalendarViewModel = new TaskCalendarViewModel(TaskManager);
            TaskSummaryViewModel = new TaskSummaryViewModel(TaskManager);
        }
    }
}
