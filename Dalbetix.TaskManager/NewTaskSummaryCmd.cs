/*
 * Supplies one lazily created routed command whose handlers let the user create a task and add it
 * beside the selected task. Excuted opens a task edit dialog on a new task and, on confirmation,
 * adds that task to the children of the selected task's parent. CanExcute enables the command only
 * when a selected task has a parent, which Excuted relies on when it dereferences ParentTask.
 */
using System;using System.Windows.Input;

using System.Windows;using System.Windows.Controls;using System.Linq;
namespace Dalbetix.TaskManager
{
	public  class NewTaskSummaryCmd
	{
		
		private static NewTaskSummaryCmd _instance;
		
		private RoutedCommand _requery;
		
		private bool _canExcuted;
		
		public static NewTaskSummaryCmd Instance
		{
			get
			{
				if ((_instance == null))
				{
					_instance = new NewTaskSummaryCmd();
				}
				return _instance;
			}
		}
		
		public bool CanExcuted
		{
			get
			{
				return this._canExcuted;
			}
			set
			{
				this._canExcuted = value;
			}
		}
		
		private NewTaskSummaryCmd()
		{
			this.CanExcuted = false;
			this._requery = new System.Windows.Input.RoutedCommand("New Task Cmd", typeof(NewTaskSummaryCmd));
		}
		
		public static System.Windows.Input.RoutedCommand Requery
		{
			get
			{
				return Instance._requery;
			}
		}
		
		public  void Excuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs
		e)
		{
			Task task = ModelBase<Task>.CreateAsChild();
			TaskEditViewModel viewModel = new TaskEditViewModel(task, false);
			Caliburn.Micro.IWindowManager windowManager = Caliburn.Micro.IoC.Get<Caliburn.Micro.IWindowManager>();
			// ShowDialog returns a nullable bool, so a false or a null result both discard the new
			// task.
			if(windowManager.ShowDialog(viewModel, null) == true)
			{
				// The new task becomes a sibling of the selected task, not its child.
				TaskManagerService.TaskManager.SelectedTask.ParentTask.Childs.Add(task);
			}
		}
		
		public  void CanExcute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs
		e)
		{
			if((TaskManagerService.TaskManager.SelectedTask == null) 
			|| (TaskManagerService.TaskManager.SelectedTask.ParentTask == null))
			{
				e.CanExecute = false;
			}else
			{
				e.CanExecute = true;
			}
		}
	}
}
