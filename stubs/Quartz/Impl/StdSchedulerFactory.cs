// Stand-in for Quartz.NET 2.x StdSchedulerFactory: only its remoting-proxy form, which hands back the proxy
// of the scheduler service named by quartz.scheduler.proxy.address (see RemoteScheduler).
using System.Collections.Specialized;

namespace Quartz.Impl
{
    public class StdSchedulerFactory : ISchedulerFactory
    {
        private readonly NameValueCollection _properties;

        public StdSchedulerFactory(NameValueCollection props)
        {
            _properties = props;
        }

        public IScheduler GetScheduler()
        {
            if (_properties["quartz.scheduler.proxy"] != "true" || string.IsNullOrEmpty(_properties["quartz.scheduler.proxy.address"]))
                throw new SchedulerException("Only a remote scheduler proxy (quartz.scheduler.proxy with its address) can be created here.");
            return new RemoteScheduler(_properties["quartz.scheduler.instanceName"], _properties["quartz.scheduler.proxy.address"]);
        }
    }
}
