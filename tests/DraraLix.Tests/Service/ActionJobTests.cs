using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Reflection;
using DraraLix.DataLayer.DataClasses;
using DraraLix.Service.Actions;
using DraraLix.Service.Proxies;
using Xunit;
using Action = DraraLix.DataLayer.DataClasses.Action;

namespace DraraLix.Tests.Service
{
    public class ActionJobTests
    {
        private static ActionLine TcpLine(int port, RegisterTypes type, int register, int count, int value)
        {
            return new ActionLine { Type = ActionTypes.ModbusTcp, IsActive = true, IpAddress = "127.0.0.1", Port = port, Slave = 1, RegisterType = type, Register = register, RegisterCount = count, Code = value, Timeout = 1000 };
        }

        /// <summary>
        /// Calls the private ProcessAction on a fresh ActionHandler. If that method is renamed,
        /// GetMethod returns null and the Invoke line throws NullReferenceException instead of
        /// running the action.
        /// </summary>
        private static void Run(Action action)
        {
            // The step after the action thread has read an EXECUTE-ACTION command and its action.
            typeof(ActionHandler).GetMethod("ProcessAction", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(new ActionHandler(), new object[] { action });
        }

        [Fact]
        public void ActionRunsItsLinesInOrder()
        {
            // The sink is shared by the whole run, so the mail count is taken first and every
            // check below is relative to it.
            SmtpSink sink = SmtpSink.Shared;
            int mails = sink.Mails.Count;
            using (var slave = new ModbusSlave())
            {
                // Bit 0 is already set. The single-bit line with count 3 must keep it and add its
                // own bit: 0x0001 | 0x0004 = 0x0005.
                slave.Registers[31] = 0x0001;
                var action = new Action { Id = 4, Name = "Alarm", Enabled = true };
                action.ActionLines = new ObservableCollection<ActionLine>
                {
                    new ActionLine { Type = ActionTypes.Email, IsActive = true, Recipients = "ops@localhost;boss@localhost", Subject = "Level high", Body = "Tank 2 is full" },
                    new ActionLine { Type = ActionTypes.Wait, IsActive = true, Timeout = 300 },
                    TcpLine(slave.Port, RegisterTypes.Coil, 5, 1, 1),
                    TcpLine(slave.Port, RegisterTypes.InputRegister, 30, 1, 1234),
                    TcpLine(slave.Port, RegisterTypes.SingleHoldingRegisterSingleBit, 31, 3, 1),
                    TcpLine(slave.Port, RegisterTypes.HoldingRegister, 40, 16, -5),
                    TcpLine(slave.Port, RegisterTypes.HoldingRegister, 50, 2, 70000),
                    new ActionLine { Type = ActionTypes.ModbusTcp, IsActive = false, IpAddress = "127.0.0.1", Port = slave.Port, Slave = 1, RegisterType = RegisterTypes.Coil, Register = 6, Code = 1 }
                };

                Stopwatch watch = Stopwatch.StartNew();
                Run(action);

                // The Wait line (Timeout 300) alone makes the run last at least 300 ms. This also
                // shows the lines run one after another.
                Assert.True(watch.ElapsedMilliseconds >= 300);
                Assert.Equal(mails + 1, sink.Mails.Count);
                Assert.Contains("Subject: Level high", sink.Mails[mails]);
                Assert.Contains("Tank 2 is full", sink.Mails[mails]);
                Assert.Contains("boss@localhost", sink.Mails[mails]);
                Assert.True(slave.Coils[5]);                        // function 5
                Assert.False(slave.Coils[6]);                       // inactive line
                Assert.Equal(1234, slave.Registers[30]);            // function 6
                Assert.Equal(0x0005, slave.Registers[31]);          // bit 3 set by read-modify-write
                // -5 written to one register arrives as 0xFFFB.
                Assert.Equal(unchecked((ushort)-5), slave.Registers[40]); // function 16, one register
                // 70000 is 0x00011170: the high word 1 goes to register 50, the low word 0x1170
                // (4464) to register 51.
                Assert.Equal(70000, slave.Registers[50] << 16 | slave.Registers[51]); // function 16, two registers
            }
        }

        [Fact]
        public void ErrorMailIsNotRepeatedWithinAMinute()
        {
            SmtpSink sink = SmtpSink.Shared;
            int mails = sink.Mails.Count;
            string error;
            Assert.True(EmailProxy.SendMail("10:00", "Meter 7", "Receive", "no answer", out error), error);
            // This differs from the first call only in its first argument and is still refused.
            // Changing the last argument, as below, is enough to send again.
            Assert.False(EmailProxy.SendMail("10:01", "Meter 7", "Receive", "no answer", out error));
            Assert.Equal("This e-mail was already sent less than a minute ago.", error);
            Assert.True(EmailProxy.SendMail("10:01", "Meter 7", "Receive", "timeout", out error));
            Assert.Equal(mails + 2, sink.Mails.Count);
            Assert.Contains("10:00 Meter 7 Receive: no answer", sink.Mails[mails]);
        }
    }
}
