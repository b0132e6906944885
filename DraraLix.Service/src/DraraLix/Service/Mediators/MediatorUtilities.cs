using System.Linq;
using DraraLix.DataLayer.DataClasses;
using DraraLix.Service.Helpers;
using DraraLix.Service.Proxies;

namespace DraraLix.Service.Mediators
{
    // What the ECL and Modbus RTU mediators call, over EclProxy, ModbusRtuProxy and ValueHandler.

    internal static class App
    {
        /// <summary>
        /// One shared instance. AllInOne is read from the settings on every access.
        /// </summary>
        internal static readonly SettingsManager _settingsManager = new SettingsManager();

        internal sealed class SettingsManager
        {
            internal ServiceSettings AppSettings { get; } = new ServiceSettings();
        }

        internal sealed class ServiceSettings
        {
            /// <summary>Stamps in UTC (the UseUtcTime system setting).</summary>
            internal bool AllInOne
            {
                get { return SystemSettings.UseUtcTime; }
            }
        }
    }

    internal static class DefaultUnits
    {
        /// <summary>
        /// Stands for a channel without a unit.
        /// </summary>
        internal const string NoUnit = "-";
    }

    internal static class MediatorLicenseUtility
    {
        /// <summary>The serial mediators run only under a valid licence.</summary>
        internal static bool IsModbusRuntimeMediatorAccepted(string port, string host, int? portNumber, string user, string password)
        {
            return LicenseAccessor.IsLicenseValid();
        }

        internal static bool IsEclRuntimeMediatorAccepted(string port, string host, int? portNumber, string user, string password)
        {
            return LicenseAccessor.IsLicenseValid();
        }
    }

    internal static class MediatorUtility
    {
        /// <summary>Channels read from registers (input or holding).</summary>
        internal static bool RegisterTypeForComm(Channel channel)
        {
            // Inactive channels are never read from registers, whatever their register type.
            return channel.IsActive && (channel.RegisterType == RegisterTypes.InputRegister || channel.RegisterType == RegisterTypes.HoldingRegister);
        }
    }

    internal static class RegisterUtility
    {
        internal static string GetUnitName(string unit)
        {
            return unit;
        }

        internal static RegisterTypes GetRegisterType(Channel channel)
        {
            return channel.RegisterType;
        }

        internal static int GetAddressOffset(Channel channel)
        {
            // The offset belongs to the source, so all channels of one source share it.
            return channel.Source.GetRegisterOffset();
        }

        internal static int? GetRegisterAddress(int register)
        {
            // Never null. The nullable type is only for the callers' signatures.
            return register;
        }

        /// <summary>The register of the channel's power-of-ten scale; 0 when it has none.</summary>
        internal static int GetScaleAddressOffset(Channel channel)
        {
            return channel.UnitFactorRegister;
        }
    }

    internal static class ByteDataConvertUtility
    {
        internal static ByteOrder GetByteOrder(Source source)
        {
            return source.GetByteOrder();
        }

        internal static byte[] ConvertUshortToBytes(ushort[] registers, ByteOrder byteOrder)
        {
            return ValueHandler.GetByteArray(registers, byteOrder);
        }
    }

    internal static class ModbusRtuUtility
    {
        internal static string ConvertInt16Channel(ushort[] registers, Channel channel, string convSep1, string convSep2, string unit, out string delta)
        {
            // The previous value lets ProcessValue work out the delta. On a channel's first read
            // there is no LastValue and null is passed.
            return ValueHandler.ProcessValue(registers, channel, convSep1, convSep2, channel.LastValue == null ? null : channel.LastValue.Value, out delta);
        }
    }

    internal static class EclUtility
    {
        /// <summary>Reads the channel's value from the ECL meter (summator) on the serial port; null when there is none.</summary>
        internal static string BuildEclString(string port, int? summator, string function, string channelName)
        {
            // A missing summator is sent as an empty string. ReadChannelValue takes channelName
            // before function, the reverse of this method's order.
            return EclProxy.ReadChannelValue(port, summator.HasValue ? summator.Value.ToString() : "", channelName, function);
        }

        internal static string ConvertResult(string value, Channel channel, string convSep1, string convSep2, string unit, out string delta)
        {
            return ValueHandler.ProcessValue(value, channel, convSep1, convSep2, channel.LastValue == null ? null : channel.LastValue.Value, out delta);
        }
    }

    /// <summary>The Modbus RTU reads of the mediator, over ModbusRtuProxy's master for the serial port.</summary>
    internal static class ModbusReadUtility
    {
        internal static bool[] ReadDiscreteInputs(string port, byte slave, ushort start, ushort count)
        {
            return ModbusRtuProxy.ReadCoils(port, slave, start, count);
        }

        internal static ushort[] ReadInputRegisters(string port, byte slave, ushort start, ushort count)
        {
            return ModbusRtuProxy.ReadInputRegisters(port, slave, start, count);
        }

        internal static ushort[] ReadHoldingRegisters(string port, byte slave, ushort start, ushort count)
        {
            return ModbusRtuProxy.ReadHoldingRegisters(port, slave, start, count);
        }

        /// <summary>One bit (the count is the bit number) of a holding register.</summary>
        internal static bool[] ReadHoldingExtRegisters(string port, byte slave, ushort start, ushort bitNumber, ByteOrder byteOrder)
        {
            // The byte order decides which bit of the register the bit number picks.
            return ModbusRtuProxy.ReadHoldingRegisterBit(port, slave, start, bitNumber, byteOrder);
        }
    }
}
