/*
 * Start-up command for the task-manager plugin. It first initializes TaskManagerService, which the
 * task screens read TaskManager from. It then registers seven command bindings, each pairing a
 * command's Requery object with its singleton's Excuted and CanExcute handlers. Finally it adds
 * one bar button per command, using the same Requery object as the button's Command. This ties
 * each button to the handlers bound here, so CanExcute governs whether the button is enabled. Log
 * lines mark each stage.
 */
using ICSharpCode.Core;
using Dalbetix.Core;
using System.Windows.Input;
using DevExpress.Xpf.Bars;


namespace Dalbetix.TaskManager
{
    public class TaskManagerLaunchCmd : AbstractCommand
    {
        public override void Run()
        {
            DalbetixServiceManager.LogServ.Info("初始化任务管理插件......");
            // Runs before any binding or button exists, so no command can fire before the service
            // is ready.
            TaskManagerService.InitService();
            DalbetixServiceManager.LogServ.Info("注册任务管理的WPF命令！");
           
            // The Requery object is both the binding key here and the button's Command below;
            // replacing it in only one place would leave the button unconnected to these handlers.
            DalbetixCommandService.CommandBindings.Add(new CommandBinding(OpenSummaryViewCmd.Requery, OpenSummaryViewCmd.Instance.Excuted, OpenSummaryViewCmd.Instance.CanExcute));
            DalbetixCommandService.CommandBindings.Add(new CommandBinding(NewSubTaskSummaryCmd.Requery, NewSubTaskSummaryCmd.Instance.Excuted, NewSubTaskSummaryCmd.Instance.CanExcute));
            DalbetixCommandService.CommandBindings.Add(new CommandBinding(TaskLabelsEditorCmd.Requery, TaskLabelsEditorCmd.Instance.Excuted, TaskLabelsEditorCmd.Instance.CanExcute));
            DalbetixCommandService.CommandBindings.Add(new CommandBinding(NewTaskSummaryCmd.Requery, NewTaskSummaryCmd.Instance.Excuted, NewTaskSummaryCmd.Instance.CanExcute));
            DalbetixCommandService.CommandBindings.Add(new CommandBinding(DelTaskCmd.Requery, DelTaskCmd.Instance.Excuted, DelTaskCmd.Instance.CanExcute));
            DalbetixCommandService.CommandBindings.Add(new CommandBinding(EditTaskCmd.Requery, EditTaskCmd.Instance.Excuted, EditTaskCmd.Instance.CanExcute));
            DalbetixCommandService.CommandBindings.Add(new CommandBinding(OpenTaskCalendarViewCmd.Requery, OpenTaskCalendarViewCmd.Instance.Excuted, OpenTaskCalendarViewCmd.Instance.CanExcute));
            // One ribbon button per bound command; the main window shows them in its own group.
            var barItems = DalbetixServiceManager.DalbetixWorkBenchService.BarItems;
            // The order of these Add calls sets the order in which the buttons appear in the
            // collection.
            barItems.Add(new BarButtonItem { Content = "任务报表", Command = OpenSummaryViewCmd.Requery });
            barItems.Add(new BarButtonItem { Content = "新建子任务", Command = NewSubTaskSummaryCmd.Requery });
            barItems.Add(new BarButtonItem { Content = "任务标签编辑", Command = TaskLabelsEditorCmd.Requery });
            barItems.Add(new BarButtonItem { Content = "新建任务", Command = NewTaskSummaryCmd.Requery });
            barItems.Add(new BarButtonItem { Content = "删除任务", Command = DelTaskCmd.Requery });
            barItems.Add(new BarButtonItem { Content = "编辑任务", Command = EditTaskCmd.Requery });
            barItems.Add(new BarButtonItem { Content = "日历表", Command = OpenTaskCalendarViewCmd.Requery });
          
           
            DalbetixServiceManager.LogServ.Info("读取插件配置.......");
        }
    }
}
