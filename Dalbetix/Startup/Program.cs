/*
 * Console entry point that makes sure the .agsln association is current and then starts the
 * service manager; a path passed as the first argument, as the Command value does, is opened once
 * initialization finishes.
 */
using Dalbetix.Core;
using System;
using System.Linq;

namespace Dalbetix.Startup
{
    [Serializable]
    class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            
            System.Console.WriteLine("------------------------Dalbetix Personal Application Platform--------------------");
            System.Console.WriteLine("-----------------------------------------------------------Alpha 1-------------");
            System.Console.WriteLine("检查注册表文件关联.......");
            // This returns false only when the extension key is absent, so this is where
            // first-time registration happens.
            if (!DalbetixFileTypeRegister.UpdateFileTypeRegInfo())
            {
                System.Console.WriteLine("进行解决方案关联......");
                DalbetixFileTypeRegister.RegisterFileType();
            }
            if(args.Count()!=0)
            {
                System.Console.WriteLine(args[0]);
            }
            // The handler is attached before StartLaunchCodon so it is already in place when
            // initialization completes.
            DalbetixServiceManager.Instance.InitFinishedHandler += () => 
            {
                if (args.Count() != 0)
                {
                    
                    DalbetixServiceManager.DalbetixSlnService.OpenSln(args[0], "");
                }
            };
            DalbetixServiceManager.Instance.StartLaunchCodon();
            // Shutdown and saving of the current solution run once StartLaunchCodon returns.
            DalbetixServiceManager.Instance.OnShutDown();
            DalbetixServiceManager.DalbetixSlnService.CloseAndSaveCurrentSln();     
            
        }
    }
}
