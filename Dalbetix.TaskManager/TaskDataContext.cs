/*
 * Holds the scheduler storage read once, at construction, from the static TaskManagerService's
 * TaskManager.
 */
using DevExpress.Xpf.Scheduler;

namespace Dalbetix.TaskManager
{
    class TaskDataContext
    {
        public SchedulerStorage SchedulerStorage { get; set; }

        public TaskDataContext()
        {
            this.SchedulerStorage = TaskManagerService.TaskManager.SchedulerStorage;
        }
    }
}
