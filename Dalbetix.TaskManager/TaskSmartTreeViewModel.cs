/*
 * A screen that holds the given TaskManager as its model and creates a new TaskSmartTreeView as
 * its view.
 */
using Dalbetix.Core;

namespace Dalbetix.TaskManager
{
	public class TaskSmartTreeViewModel : ScreenBase<TaskManager>
	{
		public TaskSmartTreeViewModel(TaskManager taskManager)
		{
			this.Model = taskManager;
		}

		protected override object CreateView()
		{
			return new TaskSmartTreeView();
		}
	}
}
