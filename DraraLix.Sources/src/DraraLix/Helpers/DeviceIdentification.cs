/*
 * Checks whether a configured device answers over its protocol and, for Modbus, whether it reports
 * the expected model. Each public test opens its transport, probes, closes, and maps the outcome
 * to a TestConnectionResult, turning any exception into Failed. The Modbus TCP and RTU tests share
 * GetDeviceType. That method chooses by the DeviceType text between a custom slave-id request, a
 * fixed name with no traffic, an input-register read decoded by GetGossenMetrawattDeviceType, and
 * the generic ReportSlaveIdMessage. OPC pings and then browses the server tree recursively,
 * Smartcontrol goes through a COM object, ECL polls a serial reply, and SmartLogger looks the
 * address up in a downloaded JSON list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using App.Singletons;
using KENWOINTERFACELib;
using Microsoft.Practices.Prism.PubSubEvents;
using Modbus.Device;
using Modbus.Message;
using Newtonsoft.Json;
using Opc;
using Opc.Da;
using DraraLix.DataLayer.Helpers;
using Enumerable = System.Linq.Enumerable;
using SerialPort = System.IO.Ports.SerialPort;
namespace DraraLix.Helpers
{
	using Resources = DraraLix.Resources.Global.Resources;

	public static class DeviceIdentification
	{
		/// <summary>
		/// Returns Ok when the trimmed configured DeviceType contains the trimmed detected type,
		/// IncorrectModel when detection gives null, empty or a mismatch, and Failed on any
		/// exception. For names that GetDeviceType answers by itself, nothing is read from the
		/// device.
		/// </summary>
		public static TestConnectionResult TestModbusTcpConnection(DraraLix.DataLayer.Helpers.IDevice device, IEventAggregator ag)
		{
			TcpClient tcpClient = null;
			ModbusIpMaster modbusIpMaster = null;
			string detectedType = null;
			tcpClient = new TcpClient();
			TestConnectionResult result;
			using (tcpClient)
			{
				try
				{
					int? port = device.TcpIpPort;
					// Without a TcpIpPort no connect is attempted, and the master is created on
					// the unconnected client.
					if (port.HasValue)
					{
						port = device.TcpIpPort;
						tcpClient.Connect(device.IpAddress, port.Value);
					}
					modbusIpMaster = ModbusIpMaster.CreateIp(tcpClient);
					// A 2000 ms read timeout makes a silent device end in an exception, and so in
					// Failed, rather than a hang.
					modbusIpMaster.Transport.ReadTimeout = 2000;
					detectedType = GetDeviceType(device, modbusIpMaster);
					modbusIpMaster.Dispose();
					tcpClient.Close();
					// Example: configured " A-550 Pro " trimmed contains "A-550", giving Ok. A
					// device configured as "A-2-57" that reports "A-2-55" gives IncorrectModel.
					if (!string.IsNullOrEmpty(detectedType) && device.DeviceType.Trim().Contains(detectedType.Trim()))
					{
						result = TestConnectionResult.Ok;
					}
					else
					{
						result = TestConnectionResult.IncorrectModel;
					}
				}
				catch
				{
					result = TestConnectionResult.Failed;
				}
				finally
				{
					// Close drops the client's socket when no read opened its stream (the types
					// with a fixed name), so Connected is only asked while the socket is there.
					if (tcpClient.Client != null && tcpClient.Connected)
					{
						tcpClient.Close();
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Same result mapping as the TCP test, over a serial port set up from device.Port with
		/// 2000 ms read and write timeouts. The exception message goes to debug output before
		/// Failed is returned.
		/// </summary>
		public static TestConnectionResult TestModbusRtuConnection(DraraLix.DataLayer.Helpers.IDevice device, IEventAggregator ag)
		{
			SerialPort serialPort = null;
			IModbusSerialMaster serialMaster = null;
			ModbusMaster master = null;
			string detectedType = null;
			serialPort = new SerialPort(device.Port.PortName)
			{
				ReadTimeout = 2000,
				WriteTimeout = 2000
			};
			TestConnectionResult result;
			using (serialPort)
			{
				try
				{
					serialPort.BaudRate = device.Port.BaudRate;
					serialPort.Parity = device.Port.Parity;
					serialPort.DataBits = device.Port.DataBits;
					serialPort.StopBits = device.Port.StopBits;
					serialPort.Open();
					serialMaster = ModbusSerialMaster.CreateRtu(serialPort);
					serialMaster.Transport.CheckFrame = false;
					master = (ModbusMaster)serialMaster;
					detectedType = GetDeviceType(device, master);
					master.Dispose();
					serialPort.Close();
					if (!string.IsNullOrEmpty(detectedType) && device.DeviceType.Trim().Contains(detectedType.Trim()))
					{
						result = TestConnectionResult.Ok;
					}
					else
					{
						result = TestConnectionResult.IncorrectModel;
					}
				}
				catch (Exception ex)
				{
					Debug.Write(string.Concat("Error: ", ex.Message));
					result = TestConnectionResult.Failed;
				}
				finally
				{
					// Closes the port when an exception came after Open, before the explicit Close
					// ran.
					if (serialPort.IsOpen)
					{
						serialPort.Close();
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Picks the detection method from the configured DeviceType. Checks run top to bottom and
		/// the first match returns. Most use substring matching, so "LM-210" also matches "LM-21".
		/// </summary>
		private static string GetDeviceType(DraraLix.DataLayer.Helpers.IDevice device, ModbusMaster master)
		{
			byte slaveAddress;
			if (!device.UnitId.HasValue)
			{
				// Modbus unit id 1 is used when none is configured. Otherwise the explicit cast
				// keeps only the low byte of a wider value.
				slaveAddress = 1;
			}
			else
			{
				slaveAddress = (byte)device.UnitId.Value;
			}
			if (device.DeviceType.Contains("A-2-55") || device.DeviceType.Contains("A-2-57") || device.DeviceType.Contains("A-2-59"))
			{
				A2xxReportSlaveIdMessage a2xxRequest = new A2xxReportSlaveIdMessage(slaveAddress);
				A2xxReportSlaveIdResponse a2xxResponse = master.ExecuteCustomMessage<A2xxReportSlaveIdResponse>(a2xxRequest);
				return a2xxResponse.DeviceType;
			}
			if (device.DeviceType.Contains("A-550"))
			{
				return "A-550";
			}
			if (device.DeviceType.Trim().Contains("GDF-1000"))
			{
				return "GDF-1000";
			}
			if (device.DeviceType.Trim().Contains("VM-30"))
			{
				return "VM-30";
			}
			if (device.DeviceType.Contains("RholineZ"))
			{
				return "RholineZ";
			}
			if (device.DeviceType.Contains("T-17"))
			{
				return "T-17";
			}
			if (device.DeviceType.Contains("T-15"))
			{
				return "T-15";
			}
			if (device.DeviceType.Trim().Contains("LM-21"))
			{
				return "LM-21";
			}
			// Unlike the other checks, MW names must match exactly after trimming, so "MW30-X"
			// falls through to the generic slave-id request.
			if (string.Equals(device.DeviceType.Trim(), "MW30") || string.Equals(device.DeviceType.Trim(), "MW31") || string.Equals(device.DeviceType.Trim(), "MW32") || string.Equals(device.DeviceType.Trim(), "MW33") || string.Equals(device.DeviceType.Trim(), "MW34") || string.Equals(device.DeviceType.Trim(), "MW35"))
			{
				// Reads 36 input registers from address 3000; only the first one decides the type.
				ushort[] registers = master.ReadInputRegisters(slaveAddress, 3000, 36);
				return GetGossenMetrawattDeviceType(registers);
			}
			if (device.DeviceType.Trim().Contains("ACTum-100"))
			{
				return "ACTum-100";
			}
			// Any other name sends the function-17 request and trusts the DeviceType the response
			// parses.
			ReportSlaveIdMessage request = new ReportSlaveIdMessage(slaveAddress);
			ReportSlaveIdResponse response = master.ExecuteCustomMessage<ReportSlaveIdResponse>(request);
			return response.DeviceType;
		}

		/// <summary>
		/// BitConverter returns the register's bytes in machine order; on a little-endian machine
		/// index 1 is the high byte. Example: 0x0203 gives {0x03, 0x02}, so code 2 and "MW32". An
		/// unknown code gives "", which callers turn into IncorrectModel, and an empty array
		/// throws, ending as Failed.
		/// </summary>
		private static string GetGossenMetrawattDeviceType(ushort[] inputs)
		{
			byte[] registerBytes = BitConverter.GetBytes(inputs[0]);
			int typeCode = registerBytes[1];
			switch (typeCode)
			{
			case 0:
				return "MW30";
			case 1:
				return "MW31";
			case 2:
				return "MW32";
			case 3:
				return "MW33";
			case 4:
				return "MW34";
			case 5:
				return "MW35";
			default:
				return "";
			}
		}

		/// <summary>
		/// Builds a DA URL from IpAddress and OpcServerName and pings the host with a 10 s timeout.
		/// A reply other than Success publishes a log event and returns IncorrectHostname, while a
		/// ping that throws ends as Failed instead.
		/// </summary>
		public static TestConnectionResult TestOpcConnection(DraraLix.DataLayer.Helpers.IDevice device, IEventAggregator ag)
		{
			URL url = null;
			Ping ping = null;
			PingReply pingReply = null;
			OpcCom.Factory factory = null;
			Opc.Da.Server server = null;
			List<string> list = null;
			TestConnectionResult result;
			try
			{
				url = new URL(string.Format(UrlScheme.DA + "://{0}/{1}", device.IpAddress, device.OpcServerName));
				ping = new Ping();
				pingReply = ping.Send(url.HostName, 10000);
				if (pingReply != null && pingReply.Status == IPStatus.Success)
				{
					factory = new OpcCom.Factory();
					server = new Opc.Da.Server(factory, null);
					// Connects with an empty NetworkCredential, then browses the whole namespace;
					// any browse error throws and ends as Failed.
					server.Connect(url, new ConnectData(new NetworkCredential()));
					if (!server.IsConnected)
					{
						result = TestConnectionResult.Failed;
					}
					else
					{
						list = new List<string>();
						HandleBrowseElement(ref server, ref list, "");
						server.BrowseClose();
						server.Disconnect();
						result = TestConnectionResult.Ok;
					}
				}
				else
				{
					ag.GetEvent<DeviceOpcLoggingAppEvent>().Publish(new DeviceOpcLoggingAppEventArgs
					{
						OpcMessage = $"PING Error: Ping reply state is {pingReply?.Status}. Check the OPC server URL: {url}",
						LoggingIconSource = AppEnums.LoggingIconSource.Opc_Icon.GetOpcLoggingIcon()
					});
					result = TestConnectionResult.IncorrectHostname;
				}
			}
			catch
			{
				result = TestConnectionResult.Failed;
			}
			return result;
		}

		/// <summary>
		/// Walks the tree depth-first, recursing into elements with children and collecting leaf
		/// items. An element with children is not added even if it is also an item, and recursion
		/// depth follows the tree depth.
		/// </summary>
		private static void HandleBrowseElement(ref Opc.Da.Server server, ref List<string> opcItems, string itemName)
		{
			BrowseFilters filters = new BrowseFilters
			{
				BrowseFilter = browseFilter.all
			};
			BrowsePosition position;
			BrowseElement[] elements = server.Browse(new ItemIdentifier(itemName), filters, out position);
			foreach (BrowseElement element in elements)
			{
				if (element.HasChildren)
				{
					HandleBrowseElement(ref server, ref opcItems, element.ItemName);
				}
				else if (element.IsItem)
				{
					opcItems.Add(element.ItemName);
				}
			}
		}

		/// <summary>
		/// Opens a connection through the COM object with IP, port and CentralSystemGroup, and
		/// returns Ok when it reports realtime open. It reads each working-table entry's
		/// NetworkAddress on the way, so a failing read ends as Failed.
		/// </summary>
		public static TestConnectionResult TestSmartcontrolConnection(DraraLix.DataLayer.Helpers.IDevice device, IEventAggregator ag)
		{
			Kenwo kenwo = null;
			IKenwoConnection connection = null;
			List<string> list = null;
			WorkingTableSet workingTables = null;
			int index = 0;
			WorkingTableEntry entry = default(WorkingTableEntry);
			TestConnectionResult result;
			try
			{
				// Creates the COM object by class id. A missing registration ends as Failed.
				kenwo = (Kenwo)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("ADED2349-37A1-4544-987C-86DC9D59F3BD")));
				connection = kenwo.OpenConnection(device.IpAddress, device.TcpIpPort, device.CentralSystemGroup);
				if (connection != null && (bool)connection.IsRealtimeOpen())
				{
					list = new List<string>();
					workingTables = connection.CreateDirectAccessWorkingTableSetFromAllDynamicDevices();
					index = 0;
					while (index < (int)workingTables.Count)
					{
						entry = workingTables.Get(index);
						list.Add(entry.NetworkAddress);
						index++;
					}
					result = TestConnectionResult.Ok;
				}
				else
				{
					result = TestConnectionResult.Failed;
				}
			}
			catch
			{
				result = TestConnectionResult.Failed;
			}
			finally
			{
				// Closes the connection only while it still reports realtime open, whether the
				// test succeeded or threw.
				if (connection != null)
				{
					if ((bool)connection.IsRealtimeOpen())
					{
						connection.CloseConnection();
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Writes an SC command ending in a carriage return and polls the reply up to 20 times,
		/// about 10 ms apart. Success needs a CR-separated line that starts and ends with '@'.
		/// </summary>
		[Localizable(false)]
		public static TestConnectionResult TestEclConnection(DraraLix.DataLayer.Helpers.IDevice device, IEventAggregator ag)
		{
			SerialPort serialPort = null;
			string command = null;
			StringBuilder response = null;
			int attempt = 0;
			bool found = false;
			serialPort = new SerialPort(device.Port.PortName)
			{
				ReadTimeout = 2000,
				WriteTimeout = 2000
			};
			TestConnectionResult result;
			using (serialPort)
			{
				try
				{
					serialPort.BaudRate = device.Port.BaudRate;
					serialPort.Parity = device.Port.Parity;
					serialPort.DataBits = device.Port.DataBits;
					serialPort.StopBits = device.Port.StopBits;
					serialPort.Open();
					command = string.Concat(string.Format("SC \"{0}\" \"{1}\" \"{2}\" ", device.IpAddress, ResourceStrings.bem(478), 1), "\r");
					serialPort.Write(command);
					Thread.Sleep(10);
					response = new StringBuilder();
					attempt = 0;
					found = false;
					for (; attempt < 20 && !found; attempt++)
					{
						// ReadExisting returns only what has arrived without waiting, so the reply
						// is gathered across passes and searched as a whole.
						response.Append(serialPort.ReadExisting());
						if (response.ToString().Contains("@"))
						{
							string[] lines = response.ToString().Split(new string[1]
							{
								"\r"
							}, StringSplitOptions.RemoveEmptyEntries);
							foreach (string line in lines)
							{
								if (line.StartsWith("@"))
								{
									if (line.EndsWith("@"))
									{
										// Excludes "@" and "@@": one '@' both starts and ends with
										// '@', so at least one character between the markers is
										// needed, as in "@ok@".
										if (line.Length > 2)
										{
											found = true;
										}
									}
								}
							}
						}
						Thread.Sleep(10);
					}
					serialPort.Close();
					result = ((!found) ? TestConnectionResult.Failed : TestConnectionResult.Ok);
				}
				catch
				{
					result = TestConnectionResult.Failed;
				}
				finally
				{
					if (serialPort.IsOpen)
					{
						serialPort.Close();
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Fetches a JSON list from the configured SmartLogger URL with a query built from
		/// device.Id and deserializes it. A fetch error, bad JSON, or a "null" body that makes
		/// deviceList null all throw and end as Failed.
		/// </summary>
		public static TestConnectionResult TestSmartLoggerConnection(DraraLix.DataLayer.Helpers.IDevice device)
		{
			string json = null;
			SmartLoggerDeviceList deviceList = null;
			SmartLoggerDeviceListItem match = null;
			TestConnectionResult result;
			try
			{
				json = ResourceAccesHelper.GetStreamFromUrl(Resources.SmartLoggerNiuList, string.Format("?take=1&index={0}", device.Id, device.TcpIpPort));
				deviceList = JsonConvert.DeserializeObject<SmartLoggerDeviceList>(json);
				// The device counts as present when its IpAddress equals a logger entry's value, compared
				// exactly and case-sensitively. A null values list throws and ends as Failed.
				match = Enumerable.FirstOrDefault(deviceList.values, (SmartLoggerDeviceListItem d) => string.Equals(d.value, device.IpAddress));
				if (match != null)
				{
					result = TestConnectionResult.Ok;
				}
				else
				{
					result = TestConnectionResult.Failed;
				}
			}
			catch
			{
				result = TestConnectionResult.Failed;
			}
			return result;
		}
	}
}
