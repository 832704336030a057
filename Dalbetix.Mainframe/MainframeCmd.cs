/*
 * Starts the WPF application: creates the bootstrapper, points the application at the main window
 * and resource dictionary, then runs it.
 */
using System;
using System.Windows;
using Dalbetix.Core;
using ICSharpCode.Core;

namespace Dalbetix.Mainframe
{
	public class MainframeCmd : AbstractCommand
	{
		public override void Run()
		{
			DalbetixServiceManager.LogServ.Info("初始化界面框架 ... ... ");
			var bootstrapper = new AppBootstrapper();

			var app = new Application();
			app.StartupUri = new Uri("pack://application:,,,/Dalbetix.Mainframe;Component/MainWindow.xaml");
			app.Resources.Source = new Uri("pack://application:,,,/Dalbetix.Mainframe;Component/MainframeResource.xaml");
			// This is called before app.Run, which blocks until the application shuts down.
			DalbetixServiceManager.Instance.OnInitFinished();
			app.Run();
		}
	}
}
