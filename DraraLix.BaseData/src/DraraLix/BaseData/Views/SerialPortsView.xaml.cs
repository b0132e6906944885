using System;
using System.Windows.Controls;
using DraraLix.BaseData.Interfaces;

namespace DraraLix.BaseData.Views
{
    /// <summary>
    /// Interaction logic for SerialPortsView.xaml
    /// </summary>
    public partial class SerialPortsView : UserControl
    {
        private readonly ISerialPortsViewModel _vm;

        public SerialPortsView(ISerialPortsViewModel vm)
        {
            _vm = vm;
            this.DataContext = vm;
            InitializeComponent();
        }

        /// <summary>
        /// The row the operator makes active goes to the view model as the selected serial port.
        /// </summary>
        private void XwgSerialPorts_OnActiveCellChanged(object sender, EventArgs e)
        {
            _vm.SelectedSerialPortChanged.Execute(xwgSerialPorts.ActiveItem);
        }
    }
}
