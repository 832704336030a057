using Caliburn.Micro;

namespace Dalbetix.Mainframe
{
    /// <summary>
    /// Sets up Caliburn's IoC so that commands can ask it for the window manager.
    /// </summary>
    public class AppBootstrapper
    {
        private readonly SimpleContainer _container = new SimpleContainer();

        public AppBootstrapper()
        {
            _container.Singleton<IWindowManager, WindowManager>();
            IoC.GetInstance = _container.GetInstance;
            IoC.GetAllInstances = service => _container.GetAllInstances(service);
            IoC.BuildUp = _container.BuildUp;
        }
    }
}
