using System;
using System.Collections.Generic;
using System.Windows.Input;
using Dalbetix.Core;
using DevExpress.Xpf.Docking;
using System.Windows;
using Microsoft.Win32;
using System.Windows.Controls;
namespace Dalbetix.Mainframe
{
    /// <summary>
    /// 关闭文档窗体面板命令类
    /// </summary>
    class DocCloseCmd : ICommand
    {
        #region ICommand 成员

        public bool CanExecute(object parameter)
        {
            // Always enabled, so CanExecuteChanged is never raised.
            return true;
        }

        public event EventHandler CanExecuteChanged;

        public void Execute(object parameter)
        {
            //弹出保存文件对话框，只对当前文档提问
            SaveDialog saveDialog = new SaveDialog();
            // Asks only about the active document, not other open ones.
            saveDialog.JustActiveDocument = true;
            saveDialog.ShowSDialog();

            // Any result except Cancel, including declining to save, removes the panel.
            if (saveDialog.SaveResult != SaveResult.Cancel)
            {
                //关闭文档
                DalbetixServiceManager.DalbetixWorkBenchService.DocumentPanels.Remove(
                    (parameter as DocumentPanel).DataContext as IDocumentPanel);
                // The view model keeps its view: the closed tab lets go of it, so it can be shown again.
                (parameter as DocumentPanel).Content = null;
            }
            
        }
        #endregion
    }
}
