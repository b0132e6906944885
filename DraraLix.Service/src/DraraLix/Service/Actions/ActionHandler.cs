using System;
using System.Data.Entity;
using System.IO;
using System.Linq;
using System.Threading;
using DraraLix.DataLayer.DataClasses;
using DraraLix.DataLayer.EfClasses;

namespace DraraLix.Service.Actions
{
    internal sealed partial class ActionHandler
    {
        private Thread _thread;
        private readonly bool _traceEnabled;

        internal ActionHandler()
        {
            // Tracing is on only when the machine-level variable equals "on", in any letter case.
            // A user or process-level value is not read, and the setting is read once per handler
            // instance.
            var o = Environment.GetEnvironmentVariable("DRARALIX_TRACE", EnvironmentVariableTarget.Machine);
            if (o != null )
                if (o.ToLower().Equals("on"))
                    _traceEnabled = true;
        }

        public bool IsAlive
        {
            get { return _thread != null && _thread.IsAlive; }
        }

        public bool End { get; set; }

        public void CreateThread()
        {
            var processActionsThreadStart = new ThreadStart(ProcessActions);
            Thread thread = null;
            Exception e = null;
            try
            {
                End = false;
                thread = new Thread(processActionsThreadStart) {Name = "SC-Action"};
                _thread = thread;
                // This changes the current directory for the whole process, not just this thread.
                // It is done before the thread starts, so relative paths used by the action code
                // resolve against the service's base directory.
                if (!String.IsNullOrEmpty(AppDomain.CurrentDomain.BaseDirectory))
                    Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
                _thread.Start();

                if (_traceEnabled)
                    EventHandler.TraceEntry("Action-thread created.");
            }
            catch (Exception ex)
            {
                e = ex;
                EventHandler.WriteLogEntry("SC-Action", LogLevel.FatalError, LogCategory.System, "Error while creating Action thread", EventHandler.GetSecondsSinceStart() + "SC-Action" + EventHandler.FlattenException(ex));
            }
        }

        public void KillThread()
        {
            Exception e = null;
            try
            {
                if (_thread != null && _thread.IsAlive)
                {
                    if (_traceEnabled)
                        EventHandler.TraceEntry("Aborting Action Thread:" + (EventHandler.GetSecondsSinceStart() + _thread.Name));
                    
                    // Abort raises a ThreadAbortException inside ProcessActions. The outer catch
                    // there swallows it silently only if End was set to true first; otherwise the
                    // abort is logged as an error.
                    _thread.Abort();
                }
            }
            catch (Exception ex)
            {
                e = ex;
                EventHandler.WriteLogEntry("SC-Action", LogLevel.FatalError, LogCategory.System, "Error while destroying action thread", EventHandler.GetSecondsSinceStart() + EventHandler.FlattenException(ex));
            }
        }

        private void ProcessActions()
        {
            DraraLixDbContext dbContext = null;
            IQueryable<Command> commands = null;
            DataLayer.DataClasses.Action action = null;
            Exception processActionLoopException = null, processActionException = null;

            if (_traceEnabled)
                EventHandler.TraceEntry("Begining to process actions.");

            try
            {
                while (!End)
                {
                    try
                    {
                        using (dbContext = new DraraLixDbContext())
                        {
                            commands = from x in dbContext.Commands
                                               where x.ProcessTime == null
                                               && x.ExecuteCommand == "EXECUTE-ACTION"
                                               select x;

                            foreach (var command in commands)
                            {
                                action = dbContext.Actions.FirstOrDefault(x => x.Id.ToString() == command.Param1 && x.Enabled);
                                if (action != null)
                                {
                                    ProcessAction(action);
                                    // A command is stamped as processed only when an active action
                                    // with Id equal to Param1 exists. The stamp is set even if
                                    // ProcessAction returned false. Commands whose action is
                                    // missing or inactive keep a null ProcessTime and are picked
                                    // up again on every poll.
                                    command.ProcessTime = DateTime.Now;
                                }
                            }

                            // All stamps from one pass are saved together in this single call. If
                            // anything throws earlier in the pass, none of the stamps are saved,
                            // so actions that already ran will run again on the next poll.
                            dbContext.SaveChanges();
                        }
                    }
                    catch (Exception e)
                    {
                        processActionLoopException = e;
                        EventHandler.WriteLogEntry("SC-Action", LogLevel.FatalError, LogCategory.System, "Error while processing action", "commands.Code = '_nocode_', ErrorDescription = " + EventHandler.FlattenException(e));
                    }

                    // Polls about ten times a second. A pass that fails is retried after the same
                    // 100 ms pause.
                    Thread.Sleep(100);
                }

                if (_traceEnabled)
                    EventHandler.TraceEntry("Ending Action thread.");
            }
            catch (Exception e)
            {
                processActionException = e;
                // Exceptions raised while stopping are expected, for example the abort from
                // KillThread. They are logged only when End has not been set.
                if (!End)
                    EventHandler.WriteLogEntry("SC-Action", LogLevel.FatalError, LogCategory.System, "Error while processing action", "ErrorDescription = " + EventHandler.FlattenException(e));
            }
        }

        private bool ProcessAction(DataLayer.DataClasses.Action action)
        {
            ActionLine line = null;
            Exception e = null;
            try
            {
                // Lines run in the order the collection yields them. Each line handler catches its
                // own errors, so a failed e-mail or Modbus write does not stop the later lines.
                // Only an exception escaping WaitFor, or from the enumeration itself, ends the
                // loop early and returns false.
                foreach (var actionLine in action.ActionLines.Where(l => l.IsActive))
                {
                    line = actionLine;

                    switch ((ActionTypes)line.Action_Type_Id)
                    {
                        case ActionTypes.Email:
                            ProcessEmailActionLine(line);
                            break;
                        case ActionTypes.Wait:
                            WaitFor(line);
                            break;
                        case ActionTypes.ModbusRtu:
                            ProcessModbusRtuActionLine(line);
                            break;
                        case ActionTypes.ModbusTcp:
                            ProcessModbusTcpActionLine(line);
                            break;
                        default:
                            // Unknown type ids are logged and skipped; the remaining lines still
                            // run.
                            EventHandler.WriteLogEntry("SC-Action", LogLevel.FatalError, LogCategory.System, "Error while processing action", EventHandler.GetSecondsSinceStart() + line.Action_Type_Id);
                            break;
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                e = ex;
                if (!End)
                    EventHandler.WriteLogEntry("SC-Action", LogLevel.FatalError, LogCategory.System, "Error while processing action", EventHandler.FlattenException(ex));
            }

            return false;
        }

        private bool ProcessEmailActionLine(ActionLine line)
        {
            string expResult = null;
            Exception e = null;
            try
            {
                if (SendEmailActionCommand.Send(line.Param1, line.Param2, line.Param3, out expResult))
                    return true;

                EventHandler.WriteLogEntry("SC-Action", LogLevel.FatalError, LogCategory.System, "Failed to send email", expResult);
            }
            catch (Exception ex)
            {
                e = ex;
                if (!End)
                    EventHandler.WriteLogEntry("SC-Action", LogLevel.FatalError, LogCategory.System, "Error while processing action", EventHandler.FlattenException(ex));
            }

            return false;
        }

        private bool ProcessModbusRtuActionLine(ActionLine line)
        {
            Exception e = null;
            try
            {
                int? id = line.Modbus_Unique_Id_Device_Address;
                int? address;
                float? freq;
                int? length;

                // All four values must be present, or the line is skipped without a log entry.
                // freq and length are assigned only for this check, so the casts below can call
                // .Value without a null check.
                if(id == null || (address = line.Param2_Int) == null || (freq = line.Param3_Float) == null || (length = line.Param1_Int) == null)
                {
                    return false;
                }

                if(!ModbusRtuCommands.IsValid(line.Modbus_Unique_Id.ComPort, line.Modbus_Unique_Id.BaudRate, line.Modbus_Unique_Id.Parity, line.Modbus_Unique_Id.DataBits, line.Modbus_Unique_Id.StopBits))
                    return false;

                switch (line.RegisterType)
                {
                    case RegisterTypes.Coil:
                    {
                        // The casts are unchecked and wrap silently. A device address of 300
                        // becomes 44, and a register address of 70000 becomes 4464.
                        byte slave = (byte) line.Modbus_Unique_Id_Device_Address.Value;
                        ushort register = (ushort) line.Param2_Int.Value;
                        // The float is truncated before it is compared. For example, 1.9 counts as
                        // on and 2.0 counts as off; only values whose integer part is 1 give true.
                        if (ModbusRtuCommands.DiscreteInputStatus(line.Modbus_Unique_Id.ComPort, slave, register, (int) line.Param3_Float == 1))
                            return true;
                        break;
                    }
                    case RegisterTypes.HoldingRegisterSingleBit:
                    {
                        if (line.Param4_Int.HasValue)
                        {
                            // Lifted comparison: a null Param3_Float compares false. Any positive
                            // value, for example 0.01, sets the bit.
                            if (ModbusRtuCommands.HoldingRegisterBitWrite(line.Modbus_Unique_Id.ComPort, (byte) line.Modbus_Unique_Id_Device_Address.Value, (ushort) line.Param2_Int.Value, line.Param4_Int.Value, line.Param3_Float > 0, line.Timeout))
                                return true;
                        }
                        break;
                    }
                    case RegisterTypes.SingleHoldingRegisterSingleBit:
                    {
                        if (line.Param4_Int.HasValue)
                        {
                            if (ModbusRtuCommands.InputRegisterBitWrite(line.Modbus_Unique_Id.ComPort, (byte) line.Modbus_Unique_Id_Device_Address.Value, (ushort) line.Param2_Int.Value, line.Param4_Int.Value, line.Param3_Float > 0, line.Timeout))
                                return true;
                        }
                        break;
                    }
                    case RegisterTypes.InputRegister:
                    {
                        byte slave = (byte) line.Modbus_Unique_Id_Device_Address.Value;
                        ushort register = (ushort) line.Param2_Int.Value;
                        // The float-to-short conversion truncates toward zero, so 12.7 is sent as
                        // 12 and -3.9 as -3.
                        if (ModbusRtuCommands.InputRegisterStatus(line.Modbus_Unique_Id.ComPort, slave, register, (short) line.Param3_Float.Value, line.Timeout))
                            return true;
                        break;
                    }
                    default:
                    {
                        // Register types with no case of their own come here. A Param4_Int of
                        // exactly 16 selects a bulk write; any other value, including null, falls
                        // through to a plain write of the unconverted float.
                        if (line.Param4_Int == 16)
                        {
                            byte slave = (byte) line.Modbus_Unique_Id_Device_Address.Value;
                            ushort register = (ushort) line.Param2_Int.Value;
                            if (ModbusRtuCommands.HoldingRegisterBulkWrite(line.Modbus_Unique_Id.ComPort, slave, register, (short) line.Param3_Float.Value, line.Timeout))
                                return true;
                            break;
                        }

                        byte writeSlave = (byte) line.Modbus_Unique_Id_Device_Address.Value;
                        ushort writeRegister = (ushort) line.Param2_Int.Value;
                        if (ModbusRtuCommands.Write(line.Modbus_Unique_Id.ComPort, writeSlave, writeRegister, line.Param3_Float.Value, line.Timeout))
                            return true;
                        break;
                    }
                }

                // Reached whenever the device call returns false. It is also reached when a
                // bit-type line has no Param4_Int, which skips the call altogether.
                EventHandler.WriteLogEntry("SC-Action", LogLevel.FatalError, LogCategory.System, "Failed to execute command", EventHandler.GetSecondsSinceStart());
            }
            catch (Exception ex)
            {
                e = ex;
                if (!End)
                    EventHandler.WriteLogEntry("SC-Action", LogLevel.FatalError, LogCategory.System, "Failed to execute command", EventHandler.FlattenException(ex));
            }

            return false;
        }

        private bool ProcessModbusTcpActionLine(ActionLine line)
        {
            Exception e = null;
            try
            {
                int? ipPort;
                int? address;
                float? freq;
                int? id;
                // All five values must be present, including Param1_Int, which is not used
                // further. If any is missing, the method returns false at the end of the if block
                // without logging.
                if (!String.IsNullOrEmpty(line.IpAddress) && (ipPort = line.IpPort) != null && (address = line.Param2_Int) != null && (freq = line.Param3_Float) != null && (id = line.Param1_Int) != null)
                {
                    // ReSharper disable once PossibleInvalidOperationException
                    if (!TcpIpCommands.CheckIp(line.IpAddress, ipPort.Value))
                        return false;

                    byte slaveID;
                    // With no device address configured, the slave id defaults to 1.
                    if (line.Modbus_Unique_Id_Device_Address == null)
                        slaveID = 1;
                    else
                    {
                        // ReSharper disable once PossibleInvalidOperationException
                        slaveID = (byte) line.Modbus_Unique_Id_Device_Address.Value;
                    }

                    switch (line.RegisterType)
                    {
                        case RegisterTypes.Coil:
                        {
                            var portNo = line.IpPort;
                            // IpPort was already required to be non-null above, so the port
                            // configured on the line is always the one used.
                            var port = portNo.HasValue ? portNo.GetValueOrDefault() : 502;
                            ushort register = (ushort) line.Param2_Int.Value;
                            // Same truncating rule as the serial path: only values whose integer
                            // part is 1 give true.
                            if (TcpIpModbusCommands.DiscreteInputStatus(line.IpAddress, port, slaveID, register, (int) line.Param3_Float == 1))
                                return true;
                            break;
                        }
                        case RegisterTypes.SingleHoldingRegisterSingleBit:
                        {
                            if (line.Param4_Int.HasValue)
                            {
                                var portNo = line.IpPort;
                                var port = portNo.HasValue ? portNo.GetValueOrDefault() : 502;
                                ushort register = (ushort) line.Param2_Int.Value;
                                if (TcpIpModbusCommands.InputRegisterBitWrite(line.IpAddress, port, slaveID, register, line.Param4_Int.Value, line.Param3_Float > 0, line.Timeout))
                                    return true;
                            }
                            break;
                        }
                        case RegisterTypes.HoldingRegisterSingleBit:
                        {
                            if (line.Param4_Int.HasValue)
                            {
                                var portNo = line.IpPort;
                                var port = portNo.HasValue ? portNo.GetValueOrDefault() : 502;
                                ushort register = (ushort) line.Param2_Int.Value;
                                if (TcpIpModbusCommands.HoldingRegisterBitWrite(line.IpAddress, port, slaveID, register, line.Param4_Int.Value, line.Param3_Float > 0, line.Timeout))
                                    return true;
                            }
                            break;
                        }
                        case RegisterTypes.InputRegister:
                        {
                            var portNo = line.IpPort;
                            var port = portNo.HasValue ? portNo.GetValueOrDefault() : 502;
                            ushort register = (ushort) line.Param2_Int.Value;
                            if (TcpIpModbusCommands.InputRegisterStatus(line.IpAddress, port, slaveID, register, (short) line.Param3_Float.Value, line.Timeout))
                                return true;
                            break;
                        }
                        default:
                        {
                            // Same as the serial path: exactly 16 selects a bulk write, and
                            // anything else, including null, gives a plain write.
                            if (line.Param4_Int == 16)
                            {
                                var portNo = line.IpPort;
                                var port = portNo.HasValue ? portNo.GetValueOrDefault() : 502;
                                ushort register = (ushort) line.Param2_Int.Value;
                                if (TcpIpModbusCommands.HoldingRegisterBulkWrite(line.IpAddress, port, slaveID, register, (short) line.Param3_Float.Value, line.Timeout))
                                    return true;
                                break;
                            }

                            var writePortNo = line.IpPort;
                            var writePort = writePortNo.HasValue ? writePortNo.GetValueOrDefault() : 502;
                            ushort writeRegister = (ushort) line.Param2_Int.Value;
                            if (TcpIpModbusCommands.Write(line.IpAddress, writePort, slaveID, writeRegister, line.Param3_Float.Value, line.Timeout))
                                return true;
                            break;
                        }
                    }

                    // A false result from any device call is logged here once, with the elapsed
                    // seconds only and no line details.
                    EventHandler.WriteLogEntry("SC-Action", LogLevel.FatalError, LogCategory.System, "Failed to execute command", EventHandler.GetSecondsSinceStart());

                    return false;
                }

                return false;
            }
            catch (Exception ex)
            {
                e = ex;
                if (!End)
                    EventHandler.WriteLogEntry("SC-Action", LogLevel.FatalError, LogCategory.System, "Error while sending email action", EventHandler.FlattenException(ex));
            }

            return false;
        }
    }
}
