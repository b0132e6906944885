namespace DraraLix.Actions.DraraLixServiceControllerReference
{
    /// <summary>
    ///     The controller client.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute(
        "System.ServiceModel",
         "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute]
    #pragma warning disable SA1402
    public class ControllerClient : System.ServiceModel.ClientBase<DraraLix.Actions.DraraLixServiceControllerReference.IController>, DraraLix.Actions.DraraLixServiceControllerReference.IController
    #pragma warning restore SA1402
    {
        #region Constructors and Destructors

        /// <summary>
        ///     Initializes a new instance of the ControllerClient class.
        /// </summary>
        public ControllerClient()
        {
        }

        /// <summary>
        ///     Initializes a new instance of the ControllerClient class.
        /// </summary>
        /// <param name="endpointConfigurationName">
        ///     The endpoint configuration name.
        /// </param>
        public ControllerClient(string endpointConfigurationName)
            : base(endpointConfigurationName)
        {
        }

        /// <summary>
        ///     Initializes a new instance of the ControllerClient class.
        /// </summary>
        /// <param name="endpointConfigurationName">
        ///     The endpoint configuration name.
        /// </param>
        /// <param name="remoteAddress">
        ///     The remote address.
        /// </param>
        public ControllerClient(string endpointConfigurationName, string remoteAddress)
            : base(endpointConfigurationName, remoteAddress)
        {
        }

        /// <summary>
        ///     Initializes a new instance of the ControllerClient class.
        /// </summary>
        /// <param name="endpointConfigurationName">
        ///     The endpoint configuration name.
        /// </param>
        /// <param name="remoteAddress">
        ///     The remote address.
        /// </param>
        public ControllerClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress)
            : base(endpointConfigurationName, remoteAddress)
        {
        }

        /// <summary>
        ///     Initializes a new instance of the ControllerClient class.
        /// </summary>
        /// <param name="binding">
        ///     The binding.
        /// </param>
        /// <param name="remoteAddress">
        ///     The remote address.
        /// </param>
        public ControllerClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress)
            : base(binding, remoteAddress)
        {
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        ///     The service installed.
        /// </summary>
        /// <param name="service">
        ///     The service.
        /// </param>
        /// <returns>
        ///     The <see cref="bool" />.
        /// </returns>
        public bool ServiceInstalled(string service)
        {
            return base.Channel.ServiceInstalled(service);
        }

        /// <summary>
        ///     The service installed async.
        /// </summary>
        /// <param name="service">
        ///     The service.
        /// </param>
        /// <returns>
        ///     The <see cref="System.Threading.Tasks.Task" />.
        /// </returns>
        public System.Threading.Tasks.Task<bool> ServiceInstalledAsync(string service)
        {
            return base.Channel.ServiceInstalledAsync(service);
        }

        /// <summary>
        ///     The get status.
        /// </summary>
        /// <param name="service">
        ///     The service.
        /// </param>
        /// <returns>
        ///     The <see cref="string" />.
        /// </returns>
        public string GetStatus(string service)
        {
            return base.Channel.GetStatus(service);
        }

        /// <summary>
        ///     The get status async.
        /// </summary>
        /// <param name="service">
        ///     The service.
        /// </param>
        /// <returns>
        ///     The <see cref="System.Threading.Tasks.Task" />.
        /// </returns>
        public System.Threading.Tasks.Task<string> GetStatusAsync(string service)
        {
            return base.Channel.GetStatusAsync(service);
        }

        /// <summary>
        ///     The start.
        /// </summary>
        /// <param name="service">
        ///     The service.
        /// </param>
        /// <returns>
        ///     The <see cref="bool" />.
        /// </returns>
        public bool Start(string service)
        {
            return base.Channel.Start(service);
        }

        /// <summary>
        ///     The start async.
        /// </summary>
        /// <param name="service">
        ///     The service.
        /// </param>
        /// <returns>
        ///     The <see cref="System.Threading.Tasks.Task" />.
        /// </returns>
        public System.Threading.Tasks.Task<bool> StartAsync(string service)
        {
            return base.Channel.StartAsync(service);
        }

        /// <summary>
        ///     The stop.
        /// </summary>
        /// <param name="service">
        ///     The service.
        /// </param>
        /// <returns>
        ///     The <see cref="bool" />.
        /// </returns>
        public bool Stop(string service)
        {
            return base.Channel.Stop(service);
        }

        /// <summary>
        ///     The stop async.
        /// </summary>
        /// <param name="service">
        ///     The service.
        /// </param>
        /// <returns>
        ///     The <see cref="System.Threading.Tasks.Task" />.
        /// </returns>
        public System.Threading.Tasks.Task<bool> StopAsync(string service)
        {
            return base.Channel.StopAsync(service);
        }

        /// <summary>
        ///     The restart.
        /// </summary>
        /// <param name="service">
        ///     The service.
        /// </param>
        /// <returns>
        ///     The <see cref="bool" />.
        /// </returns>
        public bool Restart(string service)
        {
            return base.Channel.Restart(service);
        }

        /// <summary>
        ///     The restart async.
        /// </summary>
        /// <param name="service">
        ///     The service.
        /// </param>
        /// <returns>
        ///     The <see cref="System.Threading.Tasks.Task" />.
        /// </returns>
        public System.Threading.Tasks.Task<bool> RestartAsync(string service)
        {
            return base.Channel.RestartAsync(service);
        }

        #endregion
    }
}

namespace App.Core
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Net;

    /// <summary>
    ///     The request failed event args.
    /// </summary>
    internal sealed class RequestFailedEventArgs : EventArgs
    {
        #region Fields

        /// <summary>
        ///     The request.
        /// </summary>
        internal HttpWebRequest httpRequest;

        /// <summary>
        ///     The error.
        /// </summary>
        internal Exception exception;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        ///     Initializes a new instance of the RequestFailedEventArgs class.
        /// </summary>
        /// <param name="a">
        ///     The request.
        /// </param>
        /// <param name="e">
        ///     The error.
        /// </param>
        internal RequestFailedEventArgs(HttpWebRequest a, Exception e)
        {
            httpRequest = a;
            exception = e;
        }

        #endregion

        #region Properties

        public HttpWebRequest Request
        {
            get
            {
                return httpRequest;
            }
        }

        public Exception Error
        {
            get
            {
                return exception;
            }
        }

        #endregion
    }

    /// <summary>
    ///     The result event args.
    /// </summary>
    internal sealed class ResultEventArgs : EventArgs
    {
        #region Fields

        /// <summary>
        ///     The is success.
        /// </summary>
        internal bool succeeded;

        /// <summary>
        ///     The error.
        /// </summary>
        internal Exception exception;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        ///     Initializes a new instance of the ResultEventArgs class.
        /// </summary>
        /// <param name="succeeded">
        ///     Whether the call succeeded.
        /// </param>
        /// <param name="e">
        ///     The e.
        /// </param>
        public ResultEventArgs(bool succeeded, Exception e)
        {
            this.succeeded = succeeded;
            this.exception = e;
        }

        #endregion

        #region Properties

        public bool Succeeded
        {
            get
            {
                return succeeded;
            }
        }

        public Exception Error
        {
            get
            {
                return exception;
            }
        }

        #endregion
    }

    /// <summary>
    ///     The process event args.
    /// </summary>
    internal sealed class ProcessEventArgs : EventArgs
    {
        #region Fields

        /// <summary>
        ///     The process.
        /// </summary>
        internal Process process;

        /// <summary>
        ///     The exception.
        /// </summary>
        internal Exception exception;

        internal bool shouldContinue = true;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        ///     Initializes a new instance of the ProcessEventArgs class.
        /// </summary>
        /// <param name="a">
        ///     The a.
        /// </param>
        /// <param name="e">
        ///     The e.
        /// </param>
        internal ProcessEventArgs(Process a, Exception e)
        {
            process = a;
            exception = e;
        }

        public Process Process
        {
            get
            {
                return process;
            }
        }

        public Exception Error
        {
            get
            {
                return exception;
            }
        }

        public bool ShouldContinue
        {
            get
            {
                return shouldContinue;
            }
            set
            {
                shouldContinue = value;
            }
        }
        #endregion
    }

    /// <summary>
    ///     The properties event args.
    /// </summary>
    internal sealed class PropertiesEventArgs : EventArgs
    {
        #region Fields

        /// <summary>
        ///     The properties.
        /// </summary>
        internal Dictionary<string, string> properties;

        /// <summary>
        ///     The error.
        /// </summary>
        internal Exception exception;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        ///     Initializes a new instance of the PropertiesEventArgs class.
        /// </summary>
        /// <param name="a">
        ///     The a.
        /// </param>
        /// <param name="e">
        ///     The e.
        /// </param>
        internal PropertiesEventArgs(Dictionary<string, string> a, Exception e)
        {
            properties = a;
            exception = e;
        }

        #endregion

        #region Properties

        public Dictionary<string, string> Properties
        {
            get
            {
                return properties;
            }
        }

        public Exception Error
        {
            get
            {
                return exception;
            }
        }

        #endregion
    }
}
