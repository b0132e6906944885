using System;
using System.Configuration;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;
using DraraLix.Actions.ViewModels;
using DraraLix.Common.BaseClasses;
using DraraLix.Common.Events;
using DraraLix.ServiceController;
using Microsoft.Practices.Prism.PubSubEvents;
using Xunit;

namespace DraraLix.Tests.Actions
{
    public class ServicesAdminTests
    {
        private static bool WaitFor(Func<bool> condition)
        {
            var watch = Stopwatch.StartNew();
            while (!condition() && watch.ElapsedMilliseconds < 10000)
                Thread.Sleep(100);
            return condition();
        }

        private static void Run(ServiceViewModel vm, string command)
        {
            // What the screen's Start, Stop and Restart commands run.
            typeof(ServiceViewModel).GetMethod(command, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(vm, null);
        }

        [Fact]
        public void ServicesScreenControlsTheServicesThroughTheController()
        {
            // The controller knows the data collection service only; the scheduler is not installed.
            using (new ControllerHost(ConfigurationManager.AppSettings["DatacollectionServiceEndPoint"], "DraraLixService"))
            {
                // The view model's constructor opens a database context it does not use, and the EF
                // model cannot be built here, so the view model is made without it.
                var vm = (ServiceViewModel)FormatterServices.GetUninitializedObject(typeof(ServiceViewModel));
                var ag = new EventAggregator();
                typeof(ValidatingViewModel).GetField("_ag", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(vm, ag);
                string errors = "";
                Action<DraraLix.Common.Messages.ErrorMessage> onError = m => errors += m.Title + ": " + m.Message + "; ";
                Action<Exception> onException = e => errors += e + "; ";
                ag.GetEvent<RaiseErrorMessage>().Subscribe(onError);
                ag.GetEvent<RaiseErrorException>().Subscribe(onException);

                // Navigating to the screen opens both clients, asks whether each service is
                // installed and reads the status, then polls it every 2 s.
                vm.OnNavigatedTo(null);
                try
                {
                    Assert.True(errors == "", errors);
                    Assert.True(vm.DataCollectServiceControlEnabled);
                    Assert.False(vm.SchedulerServiceControlEnabled);
                    Assert.Equal("Stopped", vm.StatusDataCollectionService);

                    Run(vm, "StartDataCollectionService");
                    Assert.True(WaitFor(() => vm.StatusDataCollectionService == "Running"));

                    // Restart stops, waits for "Stopped" and starts again.
                    Run(vm, "RestartDataCollectionService");
                    Assert.True(WaitFor(() => vm.StatusDataCollectionService == "Running"));

                    Run(vm, "StopDataCollectionService");
                    Assert.True(WaitFor(() => vm.StatusDataCollectionService == "Stopped"));
                    Assert.True(errors == "", errors);
                }
                finally
                {
                    vm.OnNavigatedFrom(null);
                    GC.KeepAlive(onError);
                    GC.KeepAlive(onException);
                }
            }
        }
    }
}
