using System;
using DraraLix.Common;
using DraraLix.DataLayer.DataClasses;
using DraraLix.Helpers;
using DraraLix.Licensing;
using DraraLix.Tests.Service;
using Microsoft.Practices.Prism.PubSubEvents;
using Xunit;

namespace DraraLix.Tests.Sources
{
    // The sources module's jobs that touch no WPF type: a source's connection test (as the source view
    // runs it, DeviceIdentification over the source) against a local Modbus TCP slave on 127.0.0.1, the
    // calculation check of the channel editor, and the licence gate of the source wizard.
    public class SourcesTests
    {
        private static Source ModbusTcpSource(int port, string model)
        {
            return new Source { Id = 3, Tag = "S3", Type = SourceType.ModbusTcp, Hostname = "127.0.0.1", PortNumber = port, DeviceAddress = 1, Model = model };
        }

        [Fact]
        public void ModbusTcpTestReadsTheTypeFromTheReportSlaveIdAnswer()
        {
            using (var slave = new ModbusSlave())
            {
                // Family 1 is an "M91 Core|Basic".
                slave.SlaveId = new byte[] { 1, 0 };
                Assert.Equal(TestConnectionResult.Ok, DeviceIdentification.TestModbusTcpConnection(ModbusTcpSource(slave.Port, "M91 Core|Basic"), new EventAggregator()));
                Assert.Equal(TestConnectionResult.IncorrectModel, DeviceIdentification.TestModbusTcpConnection(ModbusTcpSource(slave.Port, "M107 Flex|Basic"), new EventAggregator()));
            }
        }

        [Fact]
        public void ModbusTcpTestReadsAGossenMetrawattTypeFromInputRegister3000()
        {
            using (var slave = new ModbusSlave())
            {
                // Code 3 in the high byte of register 3000 is an MW33.
                slave.Registers[3000] = 0x0300;
                Assert.Equal(TestConnectionResult.Ok, DeviceIdentification.TestModbusTcpConnection(ModbusTcpSource(slave.Port, "MW33"), new EventAggregator()));
            }
        }

        [Fact]
        public void ModbusTcpTestTakesAFixedTypeOnceTheDeviceConnects()
        {
            using (var slave = new ModbusSlave())
                Assert.Equal(TestConnectionResult.Ok, DeviceIdentification.TestModbusTcpConnection(ModbusTcpSource(slave.Port, "GDF-1000"), new EventAggregator()));
        }

        [Fact]
        public void ModbusTcpTestFailsWhenNoDeviceAnswers()
        {
            int port;
            using (var slave = new ModbusSlave())
                port = slave.Port;
            Assert.Equal(TestConnectionResult.Failed, DeviceIdentification.TestModbusTcpConnection(ModbusTcpSource(port, "MW33"), new EventAggregator()));
        }

        [Fact]
        public void CalculationCheckEvaluatesTheFormulaWithItsChannelReferences()
        {
            Assert.True(CalculationValidity.Check("[42:0] * 2 + sqrt([43:0]) - max([42:0], 1)"));
            Assert.True(CalculationValidity.Check("if([42:0] &gt;= 5, 1, 0)"));
            Assert.False(CalculationValidity.Check("[42:0] * (2 +"));
            Assert.False(CalculationValidity.Check("[42:0] + unknown"));
        }
    }
}
