// Stand-in for ICSharpCode.Core: the logging service, writing through log4net.
using log4net;
using log4net.Config;

namespace ICSharpCode.Core.Services
{
    public interface ILoggingService
    {
        void Info(object message);

        void Warn(object message);

        void Error(object message);
    }

    /// <summary>
    /// Logs through log4net; when nothing has configured log4net, logs to the console.
    /// </summary>
    public class log4netLoggingService : ILoggingService
    {
        readonly ILog log = LogManager.GetLogger(typeof(log4netLoggingService));

        public log4netLoggingService()
        {
            if (!LogManager.GetRepository(typeof(log4netLoggingService).Assembly).Configured)
            {
                BasicConfigurator.Configure(LogManager.GetRepository(typeof(log4netLoggingService).Assembly));
            }
        }

        public void Info(object message)
        {
            log.Info(message);
        }

        public void Warn(object message)
        {
            log.Warn(message);
        }

        public void Error(object message)
        {
            log.Error(message);
        }
    }
}
