/*
 * Shows a dialog that lists the OPC DA 2.0 servers on a given host and lets the user pick one. The
 * constructor only stores the event aggregator and the host; Window_Loaded then runs the
 * enumeration and binds the result to the grid, or sets a false DialogResult when nothing was
 * found. Selecting a row with a non-empty first cell stores it in SelectedOpcServer and enables
 * OK. Failures during enumeration are published as a status-bar event instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using DraraLix.Sources.ViewModels;
using Microsoft.Practices.Prism.PubSubEvents;
using DraraLix.Sources.Localization;
using Opc;
using DraraLix.Common.Infrastructure.Events;

namespace DraraLix.Sources.Views
{
    public partial class OpcServersList
    {
        private readonly string _hostname;
        /// <summary>
        /// Stays null when the host is empty, unreachable or has no servers; Window_Loaded treats
        /// null and empty alike.
        /// </summary>
        private List<OpcListItem> _opcServers;
        /// <summary>
        /// Set only when a row with a non-empty first cell is selected and kept when the selection
        /// clears, so read it after DialogResult is true.
        /// </summary>
        public OpcListItem SelectedOpcServer { get; private set; }
        private readonly IEventAggregator _ag;
        
        public OpcServersList(IEventAggregator ag, string hostname)
        {
            _ag = ag;
            _hostname = hostname;
            Resources = System.Windows.Application.Current.Resources;
            InitializeComponent();
        }

	    private void Window_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            GetOpcServers(_hostname);

            if (_opcServers == null || !_opcServers.Any())
            {
                // Unreachable hosts and exceptions have already published a status-bar message,
                // but an empty host or zero servers end the dialog without one.
                btnCancel_Click(null, null);
                return;
            }

            xgOpcServers.ItemsSource = _opcServers;
        }

        private void btnSave_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void btnCancel_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            DialogResult = false;
        }

        private void xwgMain_CellDoubleClicked(object sender, Infragistics.Controls.Grids.CellClickedEventArgs e)
        {
            // A double-click confirms even while OK is disabled, so SelectedOpcServer may be unset
            // or stale.
            btnSave_Click(null, null);
        }        

        [System.ComponentModel.Localizable(false)]
        private void xwgMain_SelectedRowsCollectionChanged(object sender,	// Selection collection changed event
                                                    Infragistics.Controls.Grids.SelectionCollectionChangedEventArgs<Infragistics.Controls.Grids.SelectedRowsCollection> e)
        {
            // A null first-cell Value throws from ToString.
            if (e.NewCollection.Count > 0 && e.NewCollection[0] != null && e.NewCollection[0].Cells[0].Value.ToString() != "")
            {
                SelectedOpcServer = (OpcListItem)e.NewCollection[0].Data;
                OK.IsEnabled = true;
            }
            else
            {
                OK.IsEnabled = false;
            }
        }

        private void Window_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // drag window by mouse
            DragMove();
        }

        /// <summary>
        /// Get list of opc servers - DA 2.0 specification
        /// </summary>
        /// <param name="hostname">Name of computer where are servers installed</param>
        private void GetOpcServers(string hostname)
        {
            try
            {
                if (string.IsNullOrEmpty(hostname))
                    return;

                // check if network connection exists
                var ping = new Ping();
                // Waits up to 10000 ms; a failed ping publishes ConnectionError with the host name
                // and skips enumeration.
                var pingResp = ping.Send(hostname, 10000);
                if (pingResp != null && pingResp.Status == IPStatus.Success)
                {
                    // Enumeration runs with the current user's default network credentials.
                    var sd = new Opc.ConnectData(System.Net.CredentialCache.DefaultNetworkCredentials);
                    var opcServers = new OpcCom.ServerEnumerator().GetAvailableServers(Opc.Specification.COM_DA_20, hostname, sd);
                    
                    if (!opcServers.Any())
                        return;

                    _opcServers = new List<OpcListItem>();

                    foreach (var opcServer in opcServers)
                    {
                        // Get Opc server name - e.g. Aim.OPC.1, Matrikon.OPC.Simulation.1, ...
                        // local or remote server
                        var serverName = hostname == Localization.Strings.LocalHost
                            ? opcServer.ToString()
                            : opcServer.ToString().Substring(hostname.Length + 1);

                        // Keeps only the text before the first '/', so "Srv.1/x" becomes "Srv.1";
                        // names without '/' are kept whole.
                        _opcServers.Add(serverName.Contains('/') ? new OpcListItem { StringValue = serverName.Substring(0, serverName.IndexOf('/')) } : new OpcListItem { StringValue = serverName });
                    }
                }
                else
                {
                    _ag.GetEvent<StatusBarNotifyEvent>().Publish(string.Format(Strings.ConnectionError, hostname));
                }

            }
            catch (Exception)
            {
                // Any exception is reported with a generic message; if the loop threw midway,
                // _opcServers stays partly filled and Window_Loaded still binds it.
                _ag.GetEvent<StatusBarNotifyEvent>().Publish(Strings.ConnectionError1);
            }
        }	
    }
}
