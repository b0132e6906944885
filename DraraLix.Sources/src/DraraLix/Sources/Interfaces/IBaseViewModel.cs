/*
 * Declares twelve parameterless Prism commands: one that loads sources and one that loads channels
 * for each of HTTP, Modbus TCP, Modbus RTU, OPC, Smartcontrol and ECL.
 */
using Microsoft.Practices.Prism.Commands;

namespace DraraLix.Sources.Interfaces
{
	public interface IBaseViewModel
	{
		DelegateCommand LoadHttpSourcesCommand { get; }
		DelegateCommand LoadModbusTcpSourcesCommand { get; }
		DelegateCommand LoadModbusRtuSourcesCommand { get; }
		DelegateCommand LoadOpcSourcesCommand { get; }

		DelegateCommand LoadSmartcontrolSourcesCommand { get; }

		DelegateCommand LoadEclSourcesCommand { get; }
		/// <summary>
		/// The channel commands match the source commands above one-to-one, in the same order of
		/// connection kinds.
		/// </summary>
		DelegateCommand LoadHttpChannelsCommand { get; }
		DelegateCommand LoadModbusTcpChannelsCommand { get; }
		DelegateCommand LoadModbusRtuChannelsCommand { get; }
		DelegateCommand LoadOpcChannelsCommand { get; }
		DelegateCommand LoadSmartcontrolChannelsCommand { get; }
		DelegateCommand LoadEclChannelsCommand { get; }
	}
}
