/*
 * Prism module that builds a Quartz scheduler and registers it, along with the scheduling
 * services, in the shared Unity container. GetScheduler reads the scheduler's IP, port and service
 * name from a separately mapped configuration file. It connects a remote proxy through the first
 * IPv4 address found for that host. An empty IP, a host with no IPv4 address, or any exception
 * yields a DummyScheduler instead, so Initialize always registers a non-null scheduler. The
 * scheduler must be registered before the SchedulerDialogManager is created, because that
 * manager's constructor resolves IScheduler from the same container.
 */
using System;
using App.Core;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Unity;
using Quartz;
using Quartz.Impl;
using Quartz.Impl.Matchers;
using DraraLix.Common.Helpers;
using DraraLix.Resources;
using DraraLix.Scheduling.Jobs.Helpers;
using DraraLix.Scheduling.Jobs.Interfaces;
using DraraLix.Scheduling.Jobs.ViewModels;
using DraraLix.Scheduling.Jobs.Views;
using System.Configuration;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Collections.Specialized;

namespace DraraLix.Scheduling.Jobs.Initialization
{
    /// <summary>
    /// This module is for creating the scheduler and starting its communication and register to the UnityContainer.
    /// </summary>
    public class SchedulerModuleInitializer : IModule
    {
        #region Fields

        private readonly IUnityContainer _container;
        /// <summary>
        /// Set only during Initialize and kept so the registered instance stays reachable from this
        /// module.
        /// </summary>
        private IScheduler _scheduler;

        #endregion

        #region Constructors

        /// <summary>
        /// The constructor of this Module
        /// </summary>
        /// <param name="container">Defines the only DI-Container for this App</param>
        public SchedulerModuleInitializer(IUnityContainer container)
        {
            _container = container;
        }

        #endregion

        #region IModule Methods

        /// <summary>
        /// This module is for creating the scheduler and starting its communication and register to the UnityContainer.
        /// </summary>
        public void Initialize()
        {
            _scheduler = GetScheduler();
            // ContainerControlledLifetimeManager makes this one instance the answer to every
            // IScheduler resolve.
            _container.RegisterInstance(typeof(IScheduler), _scheduler, new Microsoft.Practices.Unity.ContainerControlledLifetimeManager());
            // Created eagerly so its ScheduleJobEvent subscription is live as soon as the module
            // initializes. This line must stay after the scheduler registration.
            _container.RegisterInstance(typeof(SchedulerDialogManager), new SchedulerDialogManager(_container), new Microsoft.Practices.Unity.ContainerControlledLifetimeManager());
            // Registered by type with a singleton lifetime, so the view model is built on its
            // first resolve and then reused.
            _container.RegisterType<IJobMaintenanceViewModel, JobMaintenanceViewModel>(new Microsoft.Practices.Unity.ContainerControlledLifetimeManager());
            // Registered by name with Unity's default lifetime, so each resolve of "JobsView"
            // builds a new view.
            _container.RegisterType<object, JobsView>("JobsView");
        }
        #endregion

        #region Methods

        /// <summary>
        /// Method to create the scheduler and starting its communication.
        /// </summary>
        private IScheduler GetScheduler()
        {
            IScheduler result = null;
            ExeConfigurationFileMap configMap = null;
            System.Configuration.Configuration config = null;
            ClientSettingsSection settings = null;
            string ls_ip = null;
            string ls_port = null;
            string ls_serviceName = null;
            NameValueCollection properties = null;
            IPAddress[] ipv = null;
            ISchedulerFactory SchedulerFactory = null;

            try
            {
                result = null;

                configMap = new ExeConfigurationFileMap();
                // Reads the configuration at Application.CommunicationPath rather than the
                // application's own config file.
                configMap.ExeConfigFilename = Application.CommunicationPath;
                config = ConfigurationManager.OpenMappedExeConfiguration(configMap, ConfigurationUserLevel.None);

                // If the group, section or any setting looked up below is missing, the chained
                // calls throw. The catch block then falls back to a DummyScheduler.
                settings = (ClientSettingsSection)config.SectionGroups
                    .Get(Resources.Strings.ApplicationSettingGroupName).Sections
                    .Get(Resources.Strings.ApplicationSettingName);

                //IP-Adress of the scheduler
                ls_ip = settings.Settings.Get(Resources.Strings.SchedulerIP).Value.ValueXml.InnerText;

                // With no IP configured, no network lookup is attempted and the placeholder
                // scheduler is returned at once.
                if ((string.IsNullOrEmpty(ls_ip)))
                {
                    result = new DummyScheduler();
                    return result;
                }

                ls_port = settings.Settings.Get(Resources.Strings.SchedulerPort).Value.ValueXml.InnerText;
                ls_serviceName = settings.Settings.Get(Resources.Strings.SchedulerServiceName).Value.ValueXml.InnerText;

                //Properties for the Scheduler
                properties = new NameValueCollection();
                // These settings describe the local client instance; the proxy entries are added
                // only once a usable address is found.
                properties["quartz.scheduler.instanceName"] = "RemotingQuartzScheduler";
                properties["quartz.threadPool.type"] = "Quartz.Simpl.SimpleThreadPool, Quartz";
                properties["quartz.threadPool.threadCount"] = "5";
                properties["quartz.threadPool.threadPriority"] = "Normal";

                // configure the proxy to the remote scheduler
                ipv = Dns.GetHostAddresses(ls_ip);

                // IPv6 addresses are skipped; the loop stops at the first IPv4 address.
                foreach (IPAddress ip in ipv)
                {
                    if (ip.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                    {
                        ls_ip = ip.ToString();
                        properties["quartz.scheduler.proxy"] = "true";
                        properties["quartz.scheduler.proxy.address"] = "tcp://" + ls_ip + ":" + ls_port + "/" + ls_serviceName;
                        SchedulerFactory = new StdSchedulerFactory(properties);

                        result = SchedulerFactory.GetScheduler();
                        break;
                    }
                }

                // Reached when the host resolved only to non-IPv4 addresses or to none.
                if (result == null)
                {
                    result = new DummyScheduler();
                }
            }
            catch (Exception ex)
            {
                // The error is shown to the user, and a DummyScheduler still lets Initialize
                // register a scheduler.
                MessageHelper.ShowExecutionSystemError(ex);
                result = new DummyScheduler();
            }
            return result;
        }
        #endregion
    }
}
