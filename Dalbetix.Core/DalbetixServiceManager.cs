/*
 * Builds the application's core services once, through the lazily created Instance: its first use
 * sets up logging, the folder paths, the property service, the add-in tree, resources and
 * commands, in that order. The workbench and solution services are created lazily on first read
 * and kept in static fields, and both getters log through LogServ, which is assigned while
 * Instance starts the core services. StartLaunchCodon then runs the commands registered under
 * Dalbetix/Launch. OnInitFinished and OnShutDown raise the lifecycle events, and OnShutDown saves
 * properties first. AppNameProvider answers the AppName string tag.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ICSharpCode.Core.Services;
using ICSharpCode.Core;
using System.Xml.Linq;
using Dalbetix;
using Dalbetix.Core;

namespace Dalbetix.Core
{
    public class DalbetixServiceManager
    {
        /// <summary>
        /// Private so that instances come only from Instance, which also starts the core services.
        /// </summary>
        private DalbetixServiceManager()
        {
        }
        #region SERVICE
        /// <summary>
        /// Created on first read and kept for the life of the process; later reads return the same
        /// object.
        /// </summary>
        public static DalbetixWorkBenchService DalbetixWorkBenchService
        {
            get
            {
                if (_dalbetixWorkBenchService == null)
                {
                    LogServ.Info("启动工作区服务");
                    _dalbetixWorkBenchService = new DalbetixWorkBenchService();
                }
                return _dalbetixWorkBenchService;
            }
        }
        /// <summary>
        /// Constructing the solution service loads the recently used list and subscribes to the
        /// shutdown event through Instance, so the first read also creates the manager if it does
        /// not exist yet.
        /// </summary>
        public static DalbetixSlnService DalbetixSlnService
        {
            get 
            {
                if (_dalbetixSlnService == null)
                {
                    LogServ.Info("启动解决方案服务");
                    _dalbetixSlnService = new DalbetixSlnService();
                }
                return _dalbetixSlnService;
            }
        }

        /// <summary>
        /// The order matters: logging comes first because every later step logs, InitPath must run
        /// before the property service loads from PropertyPath, and the add-in and resource steps
        /// read AddInPath and DataPath.
        /// </summary>
        private void StartCoreSerivce()
        {
            LogServ = new log4netLoggingService();
            LogServ.Info("日志服务已启动");

            LogServ.Info("加载系统环境变量 ");
            InitPath();

            LogServ.Info("启动属性服务");
            PropertyService.InitializeService(PropertyPath, "Properties");
            PropertyService.Load();

            InitAddIns();

            InitResourceService();

            DalbetixCommandService.InitCommandService();
        }
        #endregion

        #region 初始化
        /// <summary>
        /// Paths of the found .addin files, handed to AddInTree.Load; this class never adds names
        /// to disabledAddIns.
        /// </summary>
        List<string> addInFiles = new List<string>();
        List<string> disabledAddIns = new List<string>();

        #region 初始化路径

        public static string RootPath { get; private set; }
        public static string AddInPath { get; private set; }
        public static string DataPath { get; private set; }
        public static string PropertyPath { get; private set; }

        /// <summary>
        /// 初始化路径
        /// </summary>
        private void InitPath()
        {
            // RootPath is the parent of the base directory, left unnormalised: with a base of
            // C:\App\bin\ it is C:\App\bin\.., and PropertyPath becomes
            // C:\App\bin\..\Data\GobalConfig\DalbetixProperties.xml.
            RootPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..");
            AddInPath = Path.Combine(RootPath, "AddIns");
            DataPath = Path.Combine(RootPath, "Data");
            PropertyPath = Path.Combine(DataPath, @"GobalConfig\DalbetixProperties.xml");
        }

        #endregion

        #region 初始化AddIns
        /// <summary>
        /// 初始化AddIns
        /// </summary>
        private void InitAddIns()
        {
            LogServ.Info("搜索插件 ... ...");
            if (AddInPath == null)
            {
                throw new ArgumentNullException("addInDir");
            }
            // Searches every subfolder of AddInPath, so add-ins in nested folders are found too.
            addInFiles.AddRange(Directory.GetFiles(AddInPath, "*.addin", SearchOption.AllDirectories));

            LogServ.Info("已经找到了 " + addInFiles.Count + " 个插件配置");
            LogServ.Info("加载插件树");
            AddInTree.Load(addInFiles, disabledAddIns);
        }

        /// <summary>
        /// 初始化资源文件
        /// </summary>
        private void InitResourceService()
        {
            LogServ.Info("Initialize Resources Services... ...");
            ResourceService.InitializeService(Path.Combine(DataPath, "Resources"));
            // Registers a provider so that the AppName tag in parsed strings resolves to Dalbetix.
            StringParser.RegisterStringTagProvider(new AppNameProvider { appName = "Dalbetix" });
        }

        /// <summary>
        /// 添加AddIns配置的方法
        /// </summary>
        public void AddAddInFile(string addInFile)
        {
            // Only null is rejected; the path is neither checked for existence nor deduplicated.
            if (addInFile == null)
            {
                throw new ArgumentNullException("addInFile");
            }

            addInFiles.Add(addInFile);
        }
        #endregion

        private static DalbetixWorkBenchService _dalbetixWorkBenchService = null;
        private static DalbetixSlnService _dalbetixSlnService = null;
        #endregion

        public static ILoggingService LogServ { get; private set; }

        #region Api

        public void StartLaunchCodon()
        {
            LogServ.Info("加载启动插件 ... ...");
            // Each item is built by LaunchDoozer around its codon; the object named by the codon's
            // class property is created through the codon's own add-in and run as a command, in
            // the order the tree returns the items.
            foreach (LaunchDiscriptor discriptor in AddInTree.BuildItems<LaunchDiscriptor>("Dalbetix/Launch", null, false))
            {
                ICommand command = discriptor.Codon.AddIn.CreateObject(discriptor.Codon.Properties["class"]) as ICommand;
                command.Run();
            }
        }
        #endregion


        #region 关闭事件
        private static DalbetixServiceManager _instance = null;
        /// <summary>
        /// 返回系统管理实例
        /// </summary>
        public static DalbetixServiceManager Instance
        {
            get
            {
                // The first read creates the manager and starts the core services before returning
                // it.
                if (_instance == null)
                {
                    _instance = new DalbetixServiceManager();
                    _instance.StartCoreSerivce();
                }
                return _instance;
            }
        }

        /// <summary>
        /// 系统关闭事件
        /// </summary>
        public event ShutDown ShutdownEventHandler;
        /// <summary>
        /// 触发关闭事件
        /// </summary>
        public void OnShutDown()
        {
            LogServ.Info("保存属性配置... ...");
            // Properties are saved before the handlers run, so a handler that throws does not
            // prevent the save.
            PropertyService.Save();
            LogServ.Info("系统正在关闭... ...");
            if (ShutdownEventHandler != null)
            {
                ShutdownEventHandler();
            }
        }

        /// <summary>
        /// 系统初始化完毕启动的事件
        /// </summary>
        public event InitFinished InitFinishedHandler;
        /// <summary>
        /// 登陆窗口触发该事件表示初始化完毕
        /// </summary>
        public void OnInitFinished()
        {
            LogServ.Info("系统初始化完毕");
            // Handlers are optional; with none attached only the log line is written.
            if(InitFinishedHandler != null)
            {
                InitFinishedHandler();
            }
        }
        #endregion
    }

    /// <summary>
    /// 程序启动时完成
    /// </summary>
    public delegate void StartFinished();
    public delegate void InitFinished();

    /// <summary>
    /// InitializeService方法指向的委托
    /// 返回基本属性
    /// </summary>
    public delegate XElement InitializePropertiesService();

    /// <summary>
    /// SaveService方法指向的委托
    /// 更新基本属性
    /// </summary>
    /// <param name="xml">系统的基本属性</param>
    public delegate void SaveToPropertiesService(XElement xml);

    public delegate void ShutDown();

    internal sealed class AppNameProvider : IStringTagProvider
    {
        internal string appName;

        public string ProvideString(string tag, StringTagPair[] customTags)
        {
            // The tag name is matched case-insensitively, so appname also returns appName; any
            // other tag yields null.
            if (string.Equals(tag, "AppName", StringComparison.OrdinalIgnoreCase))
                return appName;
            else
                return null;
        }
    }

}
