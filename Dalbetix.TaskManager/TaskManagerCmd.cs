/*
 * When run, adds a binding to the shared command bindings that ties NewTaskSummaryCmd's Requery
 * command to its execute and can-execute handlers.
 */
using ICSharpCode.Core;
using Dalbetix.Core;
using System.Windows.Input;
using NewTaskCmd = Dalbetix.TaskManager.NewTaskSummaryCmd;

namespace Dalbetix.TaskManager
{
	public class TaskManagerCmd : AbstractCommand
	{
		public override void Run()
		{
			DalbetixCommandService.CommandBindings.Add(new CommandBinding(NewTaskCmd.Requery,NewTaskCmd.Instance.Excuted,NewTaskCmd.Instance.CanExcute));
		}
	}
}
