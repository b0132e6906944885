/*
 * Tests build sources and channels with the two helpers and point them at a local Modbus slave,
 * HTTP peer or FTP peer. They then run a mediator's constructor or Receive and check what lands in
 * each channel's LastRecordedValue, or in the file lists the mediators gather. Each peer lives in
 * a using block, and disposing it partway through is how a device going down is made to happen.
 * Private listing methods are called by reflection so the gathered file lists can be checked
 * directly. The writer test starts the per-source thread and must stop it with End and KillThread.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using DraraLix.DataLayer.DataClasses;
using System.Threading;
using DraraLix.Licensing;
using DraraLix.Service.Mediators;
using DraraLix.Service.Proxies;
using LogicNP.CryptoLicensing;
using Xunit;

namespace DraraLix.Tests.Service
{
    // The jobs behind the licence check, from the service's own mediators and proxies down to local
    // peers on 127.0.0.1, with sources and channels made in memory (no database here).
    public class DeviceJobTests
    {
        /// <summary>
        /// Sets both Channel.Source and SourceId on every channel so either link can be followed.
        /// Id 7 and Description "Meter 7" are what the read test and the connection-failure test
        /// look for.
        /// </summary>
        internal static Source ModbusSource(int port, ByteOrder byteOrder, params Channel[] channels)
        {
            var source = new Source { Id = 7, Tag = "M7", Description = "Meter 7", Type = SourceType.ModbusTcp, Hostname = "127.0.0.1", PortNumber = port, DeviceAddress = 1, RegisterOffset = 0, ByteOrderEnum = byteOrder, IsActive = true };
            source.Channels = new ObservableCollection<Channel>(channels);
            foreach (Channel channel in channels)
            {
                channel.Source = source;
                channel.SourceId = source.Id;
            }
            return source;
        }

        internal static Channel RegisterChannel(int id, RegisterTypes type, int register, int words, ModbusDataTypes dataType)
        {
            // UnitFactor 1 makes the asserted strings equal the decoded values, e.g. register
            // value 230 reads as "230". Tag and ChannelName come from the id, giving "C1" and
            // "Channel 1".
            return new Channel { Id = id, Tag = "C" + id, ChannelName = "Channel " + id, RegisterType = type, Register = register, NumberOfWords = words, DataType = dataType, UnitFactor = 1, IsActive = true, Interval = 1 };
        }

        [Fact]
        public void ModbusTcpReadDecodesRegistersByTypeAndByteOrder()
        {
            using (var slave = new ModbusSlave())
            {
                // 12.5f is 0x41480000; the device sends its low word first (CD_AB).
                slave.Registers[10] = 0x0000;
                slave.Registers[11] = 0x4148;
                // 0xFFFE read as Int16 is two's complement -2.
                slave.Registers[20] = 0xFFFE;
                // A set coil is recorded as "1".
                slave.Coils[3] = true;
                Channel power = RegisterChannel(1, RegisterTypes.HoldingRegister, 10, 2, ModbusDataTypes.Float);
                Channel count = RegisterChannel(2, RegisterTypes.InputRegister, 20, 1, ModbusDataTypes.Int16);
                Channel state = RegisterChannel(3, RegisterTypes.Coil, 3, 1, ModbusDataTypes.Bit);
                Source source = ModbusSource(slave.Port, ByteOrder.CD_AB, power, count, state);

                var mediator = new ModbusTcpMediator(source);
                // One Receive reads all three channel types and returns true on success.
                Assert.True(mediator.Receive(new List<Channel>(source.Channels)));

                Assert.Equal("12.5", power.LastRecordedValue.Value);
                Assert.Equal("-2", count.LastRecordedValue.Value);
                Assert.Equal("1", state.LastRecordedValue.Value);
                // The recorded value carries source Id 7 and channel Id 1 from the helpers.
                Assert.Equal(7, power.LastRecordedValue.SourceId);
                Assert.Equal(1, power.LastRecordedValue.ChannelId);
            }
        }

        [Fact]
        public void ReportSlaveIdMessageReadsBackTheFrameItWrites()
        {
            var read = new DraraLix.Service.Helpers.ReportSlaveIdMessage(0, 0, 0);
            read.Initialize(new DraraLix.Service.Helpers.ReportSlaveIdMessage(5, 0x0102, 3).MessageFrame);
            // Built with 5, 0x0102 and 3, the frame is [5, 0x11, 1, 2, 0, 3]: the address, Modbus
            // function code 0x11 (Report Slave ID), then both 16-bit values high byte first.
            // Initialize parses that frame back into an identical one.
            Assert.Equal(new byte[] { 5, 0x11, 1, 2, 0, 3 }, read.MessageFrame);
        }

        [Fact]
        public void ModbusTcpSourceThatGoesDownFailsTheRead()
        {
            Channel power = RegisterChannel(1, RegisterTypes.HoldingRegister, 10, 1, ModbusDataTypes.Int16);
            Source source;
            ModbusTcpMediator mediator;
            using (var slave = new ModbusSlave())
            {
                slave.Registers[10] = 17;
                source = ModbusSource(slave.Port, ByteOrder.AB_CD, power);
                mediator = new ModbusTcpMediator(source);
                // A first good read leaves a value to compare against once the slave is disposed.
                Assert.True(mediator.Receive(new List<Channel> { power }));
            }
            RecordedValue last = power.LastRecordedValue;

            // The reads fail, nothing is recorded, and the next pass finds the peer still down.
            Assert.False(mediator.Receive(new List<Channel> { power }));
            // Failed reads leave LastRecordedValue as the same object, so the last good value is
            // kept.
            Assert.False(mediator.Receive(new List<Channel> { power }));
            Assert.Same(last, power.LastRecordedValue);
            // A new mediator for the source cannot connect and fails with the source's name.
            Exception e = Assert.ThrowsAny<Exception>(() => new ModbusTcpMediator(source));
            // Where Receive returns false, the constructor throws instead, and its message carries
            // the source's Description.
            Assert.Contains("Meter 7", e.Message);
        }

        [Fact]
        public void SmartLoggerValuesComeFromThePortalByColumn()
        {
            using (var portal = new HttpPeer())
            {
                // The device list maps names to ids: the entry whose value equals the source Tag
                // "SL-42" gives id 9, and realtime data is then asked for under that id.
                portal.Pages["/Portal/GetDeviceList"] = "{\"errorcode\":0,\"header\":[\"value\",\"id\"],\"values\":[{\"value\":\"OTHER\",\"id\":\"3\"},{\"value\":\"SL-42\",\"id\":\"9\"}]}";
                portal.Pages["/Portal/GetDeviceRealtime/9"] = "{\"errorcode\":0,\"devicename\":\"SL-42\",\"deviceid\":\"9\",\"header\":[\"U1\",\"I1\"],\"addresses\":[1,2],\"values\":[{\"time\":\"2026-01-31 13:05:00\",\"value\":[231.5,4.25]}]}";
                // Channels match realtime columns by Tag: "I1" is header index 1, so it gets 4.25
                // from the value array.
                var current = new Channel { Id = 2, Tag = "I1", ChannelName = "I1", DataType = ModbusDataTypes.Float, UnitFactor = 1, IsActive = true, Interval = 60 };
                // Tag "P1" is not in the header, so this channel stays unrecorded.
                var missing = new Channel { Id = 3, Tag = "P1", ChannelName = "P1", DataType = ModbusDataTypes.Float, UnitFactor = 1, IsActive = true, Interval = 60 };
                var source = new Source { Id = 8, Tag = "SL-42", Description = "Logger", Type = SourceType.SmartLogger, Hostname = "127.0.0.1", PortNumber = portal.Port, IsActive = true };
                source.Channels = new ObservableCollection<Channel> { current, missing };
                current.Source = missing.Source = source;
                current.SourceId = missing.SourceId = 8;

                var mediator = new SmartLoggerMediator(source);
                Assert.True(mediator.Receive(new List<Channel>(source.Channels)));

                Assert.Equal("4.25", current.LastRecordedValue.Value);
                // The timestamp comes from the row's time field, not from the clock at read time.
                Assert.Equal(new DateTime(2026, 1, 31, 13, 5, 0), current.LastRecordedValue.Timestamp);
                Assert.Null(missing.LastRecordedValue);
            }
        }

        [Fact]
        public void AutoRecoveryDownloadsTheLoggersMemoryForItsPeriod()
        {
            // AutoRecovery's SmartLogger path reads the database first; its portal download is this proxy call.
            using (var portal = new HttpPeer())
            {
                // The page exists only at this exact path, so a pass also checks the URL: device
                // id, then start and end as year_month_day_hour_minutes_seconds. Only minutes and
                // seconds are zero-padded, so hour 9, minute 7, second 2 give 9_07_02.
                portal.Pages["/Portal/Download/9:slk:25:2026_3_5_9_07_02:2026_3_5_10_07_02"] = "{\"errorcode\":0,\"deviceid\":\"9\",\"header\":[\"U1\"],\"addresses\":[1],\"values\":[{\"time\":\"2026-03-05 09:10:00,0000\",\"value\":[230.5]}]}";
                DraraLix.DataLayer.Helpers.SmartLoggerDeviceData data;

                // The port goes in as a string, and the parsed download comes back through the out
                // parameter.
                Assert.True(SmartLoggerProxy.ReadMemoryValues("9", "127.0.0.1", portal.Port.ToString(), new DateTime(2026, 3, 5, 9, 7, 2), new DateTime(2026, 3, 5, 10, 7, 2), out data));
                Assert.Equal(new List<int> { 1 }, data.addresses);
                Assert.Single(data.values);
            }
        }

        [Fact]
        public void SmartLoggerNotInThePortalFailsTheMediator()
        {
            using (var portal = new HttpPeer())
            {
                // The list has no entry for "SL-42", so no device id can be found.
                portal.Pages["/Portal/GetDeviceList"] = "{\"errorcode\":0,\"header\":[],\"values\":[{\"value\":\"OTHER\",\"id\":\"3\"}]}";
                var source = new Source { Id = 8, Tag = "SL-42", Description = "Logger", Type = SourceType.SmartLogger, Hostname = "127.0.0.1", PortNumber = portal.Port, IsActive = true, Channels = new ObservableCollection<Channel>() };

                // A logger missing from the list makes the constructor throw
                // ArgumentNullException, not a connection error.
                Assert.Throws<ArgumentNullException>(() => new SmartLoggerMediator(source));
            }
        }

        [Fact]
        public void WriterThreadReadsItsSourceOnTheChannelsInterval()
        {
            using (var slave = new ModbusSlave())
            {
                slave.Registers[5] = 230;
                Channel voltage = RegisterChannel(1, RegisterTypes.HoldingRegister, 5, 1, ModbusDataTypes.UInt16);
                Source source = ModbusSource(slave.Port, ByteOrder.AB_CD, voltage);
                // The writer the controller starts per source (ChannelAccessor.GetWriterConfigurations).
                var writer = new WriterProxy(source, new ProductLicense(LicenseStorageMode.ToFile, System.IO.Path.GetTempFileName(), "<product-code>"));
                writer.AddChannels(new List<Channel>(source.Channels));
                writer.CreateThread(false);
                try
                {
                    // SpinUntil polls for up to 5000 ms; the first value arrives without any call
                    // from the test.
                    Assert.True(SpinWait.SpinUntil(() => voltage.LastRecordedValue != null, 5000));
                    Assert.Equal("230", voltage.LastRecordedValue.Value);
                    slave.Registers[5] = 231;
                    // Seeing the changed register proves the thread reads again and again, not
                    // just once.
                    Assert.True(SpinWait.SpinUntil(() => voltage.LastRecordedValue.Value == "231", 5000));
                    // Each value then goes to DbProxy's database buffer, which cannot open here
                    // (no EF model under Mono): the writer logs that and keeps reading.
                    Assert.True(writer.IsAlive);
                }
                finally
                {
                    // End is set before KillThread, and IsAlive is checked afterwards to confirm
                    // the thread has gone.
                    writer.End = true;
                    writer.KillThread();
                }
                Assert.False(writer.IsAlive);
            }
        }

        [Fact]
        public void PqdifHttpWalksTheListingDownToTheDatabaseCheck()
        {
            using (var server = new HttpPeer())
            {
                // The listing mixes letter case, quote styles, a parent link, a folder and a
                // non-.pqd file, so the walk's filtering and recursion are both exercised.
                server.Pages["/pqdif/"] = "<a href=\"../\">up</a> <a href=\"Day1/\">Day1</a> <A HREF='Meter.PQD'>x</A> <a href=\"meter.pqd\">meter.pqd</a> <a href=notes.txt>n</a>";
                server.Pages["/pqdif/day1/"] = "<a href=\"../\">up</a><a href=\"b.pqd\">b</a>";
                var source = new Source { Id = 9, Tag = "PQ9", Description = "PQ meter", Type = SourceType.PqdifHttp, PqdifHostname = "http://127.0.0.1:" + server.Port, PqdifPath = "/pqdif/", IsActive = true };
                var mediator = new PqdifHttpMediator(source);

                var files = new Dictionary<string, string>();
                typeof(PqdifHttpMediator).GetMethod("GetPqdifFileListing", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(mediator, new object[] { source.Host, source.Path, files });
                // Two hrefs differ only in case, yet a single "meter.pqd" entry remains, keyed by
                // file name with its path as the value. notes.txt and "../" are absent, and
                // "Day1/" is entered as "/pqdif/day1/".
                Assert.Equal(new Dictionary<string, string> { { "meter.pqd", "/pqdif/meter.pqd" }, { "b.pqd", "/pqdif/day1/b.pqd" } }, files);

                // Receive walks the same listing, then asks the database which files it already has:
                // no EF model here, so it logs that and reports failure before any download.
                Assert.False(mediator.Receive(null));
                // The peer records every requested path, so the missing file path shows no
                // download began.
                Assert.DoesNotContain("/pqdif/meter.pqd", server.Requests);
            }
        }

        [Fact]
        public void PqdifFtpWalksTheListingDownToTheDatabaseCheck()
        {
            using (var server = new FtpPeer())
            {
                // Listings are in Unix ls -l form; the leading d marks day1 as a directory to
                // enter.
                server.Listings["/pqdif"] = new[] { "drwxr-xr-x 1 pq pq 0 Jan 31 13:05 day1", "-rw-r--r-- 1 pq pq 9 Jan 31 13:05 meter.pqd", "-rw-r--r-- 1 pq pq 9 Jan 31 13:05 notes.txt" };
                // c.PQD is left out of the result, so the extension match on this path is
                // case-sensitive.
                server.Listings["/pqdif/day1"] = new[] { "-rw-r--r-- 1 pq pq 9 Jan 31 13:05 b.pqd", "-rw-r--r-- 1 pq pq 9 Jan 31 13:05 c.PQD" };
                var source = new Source { Id = 9, Tag = "PQ9", Description = "PQ meter", Type = SourceType.PqdifFtp, PqdifHostname = "127.0.0.1", PqdifPath = "/pqdif", Username = "pq", Password = "secret", IsActive = true };
                // The constructor and each Receive ping the host first.
                var mediator = new PqdifFtpMediator(source);

                // A separate passive-mode client, logged in with the source's credentials, is
                // handed to the private walk.
                var ftp = new System.Net.FtpClient.FtpClient { Host = source.Host, Credentials = new System.Net.NetworkCredential("pq", "secret"), DataConnectionType = System.Net.FtpClient.FtpDataConnectionType.PASV };
                ftp.Connect();
                var files = new List<string>();
                typeof(PqdifFtpMediator).GetMethod("GetPqdifFileListing", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(mediator, new object[] { ftp, files, source.Path });
                // The order follows the listing: day1 comes first and is walked before meter.pqd
                // is added, while notes.txt is dropped.
                Assert.Equal(new[] { "/pqdif/day1/b.pqd", "/pqdif/meter.pqd" }, files);

                // Receive logs in, walks the same tree, then asks the database which files it already
                // has: no EF model here, so it logs that and reports failure before any download.
                Assert.False(mediator.Receive(null));
                // The peer logs raw commands: PASS with the password shows Receive logged in, and
                // the absence of RETR shows nothing was fetched.
                Assert.Contains("PASS secret", server.Commands);
                Assert.DoesNotContain(server.Commands, c => c.StartsWith("RETR"));
            }
        }
    }
}
