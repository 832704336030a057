using System;
using System.Linq;
using Dalbetix.Core;
using Dalbetix.TaskManager.Models;
using Dalbetix.Tests;
using Xunit;

namespace Dalbetix.TaskManager.Tests
{
    /// <summary>
    /// The task manager as TaskManagerService.InitService makes it (TaskManagerService itself holds
    /// a WPF SchedulerControl and does not load under Mono).
    /// </summary>
    [Collection("Services")]
    public class TaskManagerTests
    {
        private readonly ServicesFixture _services;

        public TaskManagerTests(ServicesFixture services)
        {
            _services = services;
            // The constructor runs for every test, but only one TaskManager is made. Later tests
            // in the collection reuse it.
            if (TaskManager.Instance == null)
            {
                TaskManager.CreateAsChild().InitTaskManager();
            }
        }

        [Fact]
        public void TaskRulesTieStatusProgressAndDates()
        {
            Task task = Task.CreateAsChild();
            task.TaskStatus = TaskStatus.Finished;
            Assert.Equal(100, task.Progress);
            // A progress below 100 moves a finished task back to InProgress.
            task.Progress = 40;
            Assert.Equal(new object[] { 40, TaskStatus.InProgress }, new object[] { task.Progress, task.TaskStatus });

            task = Task.CreateAsChild();
            // Reaching 100 marks the task Finished.
            task.Progress = 100;
            Assert.Equal(TaskStatus.Finished, task.TaskStatus);

            // An all-day task gets its end equal to its start. A start after the end is invalid.
            task.IsAllDay = true;
            Assert.Equal(task.StartDT, task.EndDT);
            Assert.True(task.IsValid);
            task.StartDT = task.EndDT.AddHours(1);
            Assert.False(task.IsValid);

            Task root = TaskManager.Instance.Tasks.Single();
            // Deleting the single root task leaves it in place, with no parent.
            root.Delete();
            Assert.Null(root.ParentTask);
            Assert.Same(root, TaskManager.Instance.Tasks.Single());
        }

        [Fact]
        public void TaskNameMustBeFilledWithoutSlashAndUniqueAmongSiblings()
        {
            // A task name must be set and must contain no slash.
            TaskInfo root = TaskInfo.CreateAsChild();
            Assert.False(root.IsValid);
            root.TaskName = "A/B";
            Assert.False(root.IsValid);
            root.TaskName = "Root";
            Assert.True(root.IsValid);
            TaskManager.Instance.TaskRoots.Add(root);

            TaskInfo other = TaskInfo.CreateAsChild();
            other.TaskName = "Root";
            // Not yet added, but its name clashes with an existing root.
            Assert.False(other.IsValid);

            TaskInfo sub = TaskInfo.CreateAsChild();
            root.AddSubTask(sub);
            sub.TaskName = "Sub";
            TaskInfo sibling = TaskInfo.CreateAsChild();
            root.AddSubTask(sibling);
            // Names are checked against the siblings under the same parent.
            sibling.TaskName = "Sub";
            Assert.False(sibling.IsValid);
            // A name used at root level is allowed one level down.
            sibling.TaskName = "Root";
            Assert.True(sibling.IsValid);
        }

        [Fact]
        public void SavedTaskRootsComeBackWhenTheSolutionReopens()
        {
            DalbetixSln sln = DalbetixSln.CreateAsChild();
            sln.SlnName = "Tasks";
            sln.LocatedDir = _services.SlnDir;
            sln.InitializeSln();
            sln.Package();
            DalbetixServiceManager.DalbetixSlnService.OpenSln(_services.SlnPath("Tasks"));
            Assert.Empty(TaskManager.Instance.TaskRoots);

            TaskInfo plan = TaskInfo.CreateAsChild();
            plan.TaskName = "Plan";
            plan.PriorityLevel = PriorityLevel.High;
            plan.EnableCirculate = true;
            plan.CirculateInfo.CirculateType = CirculateType.Weekly;
            TaskInfo step = TaskInfo.CreateAsChild();
            step.TaskName = "Step";
            step.CirculateInfo.CirculateType = CirculateType.Monthly;
            // Added through ChildTasks rather than AddSubTask. After reload, its Parent must still
            // point to the read root.
            plan.ChildTasks.Add(step);
            TaskManager.Instance.TaskRoots.Add(plan);
            DalbetixServiceManager.DalbetixSlnService.CloseAndSaveCurrentSln();

            DalbetixServiceManager.DalbetixSlnService.OpenSln(_services.SlnPath("Tasks"));
            TaskInfo read = TaskManager.Instance.TaskRoots.Single();
            // Reopening builds new objects, but ids and settings come back.
            Assert.NotSame(plan, read);
            Assert.Equal(new object[] { plan.Id, "Plan", PriorityLevel.High, true, CirculateType.Weekly },
                new object[] { read.Id, read.TaskName, read.PriorityLevel, read.EnableCirculate, read.CirculateInfo.CirculateType });
            TaskInfo readStep = read.ChildTasks.Single();
            Assert.Same(read, readStep.Parent);
            Assert.Equal(new object[] { step.Id, "Step", CirculateType.Monthly },
                new object[] { readStep.Id, readStep.TaskName, readStep.CirculateInfo.CirculateType });
        }
    }
}
