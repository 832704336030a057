using System;using System.Windows.Input;

using System.Windows;using System.Windows.Controls;using System.Linq;
namespace Dalbetix.TaskManager
{
	public  class DelTaskCmd
	{
		/// <summary>
 /// Singleton pattern with static instance
 /// </summary>
		private static DelTaskCmd _instance;
		/// <summary>
 /// The routed command exposed by this instance
 /// </summary>
		private RoutedCommand _requery;
		/// <summary>
 /// A flag indicating the value of CanExcuted
 /// </summary>
		private bool _canExcuted;
		/// <summary>
 /// The singleton-public interface to our static instance
 /// </summary>
		public static DelTaskCmd Instance
		{
			get
			{
				if ((_instance == null))
				{
					_instance = new DelTaskCmd();
				}
				return _instance;
			}
		}
		/// <summary>
 /// A flag indicating the value of CanExcuted
 /// </summary>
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
		/// <summary>
 /// private constructor as part of the singleton pattern
 /// </summary>
		private DelTaskCmd()
		{
			this.CanExcuted = false;
			this._requery = new System.Windows.Input.RoutedCommand("Del Task Cmd", typeof(DelTaskCmd));
		}
		/// <summary>
 /// The static Requery command public interface
 /// </summary>
		public static System.Windows.Input.RoutedCommand Requery
		{
			get
			{
				// Reading Requery builds the singleton on first use, so every binding shares this
				// one RoutedCommand.
				return Instance._requery;
			}
		}
		/// <summary>
 /// Asks for confirmation and deletes the selected task.
 /// </summary>
		public  void Excuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs
		e)
		{
			// Relies on CanExcute having required a selected task with a parent. The prompt shows
			// its Subject, and only a Yes answer deletes it.
			if(Microsoft.Windows.Controls.MessageBox.Show("确定要删除任务：" 
			+ TaskManagerService.TaskManager.SelectedTask.Subject+ " 吗？",
			"提醒",
			MessageBoxButton.YesNo) == MessageBoxResult.Yes)
			{
				TaskManagerService.TaskManager.SelectedTask.Delete();
			}
		}
		/// <summary>
 /// Allows the command only when a task with a parent task is selected.
 /// </summary>
		public  void CanExcute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs
		e)
		{
			// Root tasks, which have no parent, cannot be deleted through this command; no
			// selection also disables it.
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
