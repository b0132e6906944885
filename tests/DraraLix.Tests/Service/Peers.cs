using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace DraraLix.Tests.Service
{
    /// <summary>A Modbus TCP slave on 127.0.0.1: coils and registers, functions 1, 3, 4, 5, 6 and 16.</summary>
    internal sealed class ModbusSlave : IDisposable
    {
        /// <summary>
        /// Port 0 lets the system pick a free port; Port reads it back.
        /// </summary>
        private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        /// <summary>
        /// Register addresses used by tests must stay below 3100 and coil addresses below 100.
        /// </summary>
        public readonly ushort[] Registers = new ushort[3100];
        public readonly bool[] Coils = new bool[100];
        private readonly List<TcpClient> clients = new List<TcpClient>();
        /// <summary>The data of the slave's Report Slave ID answer (function 17).</summary>
        public byte[] SlaveId = new byte[0];

        public ModbusSlave()
        {
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

        private void Serve()
        {
            try
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    // Connections are kept so that Dispose can close them. That is what makes an
                    // existing mediator's next read fail.
                    lock (clients) clients.Add(client);
                    new Thread(() => Answer(client)) { IsBackground = true }.Start();
                }
            }
            catch (Exception e) when (e is SocketException || e is InvalidOperationException)
            {
                // Dispose ends a waiting Accept with a SocketException, the next one with an InvalidOperationException.
            }
        }

        private void Answer(TcpClient client)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                try
                {
                    while (true)
                    {
                        // MBAP header: transaction id, protocol id, length (bytes 4-5), unit id.
                        // The length counts the unit id plus the PDU, hence the -1. A read request
                        // with length 6 carries a 5-byte PDU.
                        byte[] header = Read(stream, 7);
                        byte[] pdu = Read(stream, (header[4] << 8 | header[5]) - 1);
                        byte[] reply = Reply(pdu);
                        // The request header is echoed with only its length rewritten for the
                        // reply.
                        byte[] frame = new byte[7 + reply.Length];
                        Array.Copy(header, frame, 7);
                        frame[4] = (byte)((reply.Length + 1) >> 8);
                        frame[5] = (byte)(reply.Length + 1);
                        Array.Copy(reply, 0, frame, 7, reply.Length);
                        stream.Write(frame, 0, frame.Length);
                    }
                }
                catch (Exception e) when (e is IOException || e is ObjectDisposedException)
                {
                }
            }
        }

        private byte[] Reply(byte[] pdu)
        {
            if (pdu[0] == 17)
            {
                // Report Slave ID: the request is the function code alone.
                var id = new List<byte> { 17, (byte)SlaveId.Length };
                id.AddRange(SlaveId);
                return id.ToArray();
            }
            // For functions 5 and 6 the second field is the value, not a count.
            int address = pdu[1] << 8 | pdu[2], count = pdu[3] << 8 | pdu[4];
            lock (Registers)
            {
                switch (pdu[0])
                {
                    case 1:
                        // Coils are packed low bit first: count 3 needs one data byte, count 9
                        // needs two.
                        var bits = new byte[2 + (count + 7) / 8];
                        bits[0] = 1;
                        bits[1] = (byte)(bits.Length - 2);
                        for (int i = 0; i < count; i++)
                            if (Coils[address + i]) bits[2 + i / 8] |= (byte)(1 << (i % 8));
                        return bits;
                    case 3:
                    case 4:
                        var words = new List<byte> { pdu[0], (byte)(count * 2) };
                        for (int i = 0; i < count; i++)
                            words.AddRange(new[] { (byte)(Registers[address + i] >> 8), (byte)Registers[address + i] });
                        return words.ToArray();
                    case 5:
                        // Only the high byte is checked: 0xFF00 turns the coil on, anything else
                        // turns it off.
                        Coils[address] = pdu[3] == 0xFF;
                        return pdu;
                    case 6:
                        // count holds the value written here, see above.
                        Registers[address] = (ushort)count;
                        return pdu;
                    case 16:
                        for (int i = 0; i < count; i++)
                            Registers[address + i] = (ushort)(pdu[6 + 2 * i] << 8 | pdu[7 + 2 * i]);
                        // The reply echoes function, address and count.
                        return new[] { pdu[0], pdu[1], pdu[2], pdu[3], pdu[4] };
                    default:
                        // Exception reply with code 1 for any other function.
                        return new byte[] { (byte)(pdu[0] | 0x80), 1 };
                }
            }
        }

        private static byte[] Read(Stream stream, int count)
        {
            var buffer = new byte[count];
            // Stream.Read may return fewer bytes than asked, so it loops. A 0 means the peer
            // closed, which ends Answer through IOException.
            for (int read = 0, n; read < count; read += n)
                if ((n = stream.Read(buffer, read, count - read)) == 0) throw new IOException("closed");
            return buffer;
        }

        /// <summary>The slave goes away: no new connections, the open ones are closed.</summary>
        public void Dispose()
        {
            listener.Stop();
            lock (clients) clients.ForEach(c => c.Close());
        }
    }

    /// <summary>
    /// An SMTP sink on 127.0.0.1 that keeps the DATA of each mail it accepts. One for the test run, on
    /// the port of the service's e-mail settings (tests' App.config).
    /// </summary>
    internal sealed class SmtpSink
    {
        /// <summary>
        /// The port comes from EmailSMTPPort in App.config. The static field binds that fixed port
        /// once per run, which is why every test uses this one instance.
        /// </summary>
        public static readonly SmtpSink Shared = new SmtpSink(int.Parse(System.Configuration.ConfigurationManager.AppSettings["EmailSMTPPort"]));
        private readonly TcpListener listener;
        public readonly List<string> Mails = new List<string>();

        private SmtpSink(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        private void Serve()
        {
            try
            {
                while (true)
                {
                    // Clients are served one at a time on this thread.
                    using (TcpClient client = listener.AcceptTcpClient())
                    using (var reader = new StreamReader(client.GetStream(), Encoding.ASCII))
                    using (var writer = new StreamWriter(client.GetStream(), Encoding.ASCII) { AutoFlush = true, NewLine = "\r\n" })
                    {
                        writer.WriteLine("220 sink");
                        string line;
                        while ((line = reader.ReadLine()) != null && !line.StartsWith("QUIT"))
                        {
                            if (line.StartsWith("DATA"))
                            {
                                writer.WriteLine("354 go");
                                var data = new StringBuilder();
                                // The line "." ends DATA; the lines before it are kept as sent.
                                while ((line = reader.ReadLine()) != ".")
                                    data.AppendLine(line);
                                lock (Mails) Mails.Add(data.ToString());
                            }
                            // After DATA, line holds ".", so the mail is acknowledged with "250
                            // ok".
                            writer.WriteLine(line.StartsWith("EHLO") ? "250 sink" : "250 ok");
                        }
                        writer.WriteLine("221 bye");
                    }
                }
            }
            catch (Exception e) when (e is SocketException || e is IOException || e is ObjectDisposedException)
            {
            }
        }
    }

    /// <summary>An HTTP server on 127.0.0.1 answering GETs by path from a table.</summary>
    internal sealed class HttpPeer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        public readonly Dictionary<string, string> Pages = new Dictionary<string, string>();
        public readonly List<string> Requests = new List<string>();

        public HttpPeer()
        {
            // HttpListener needs a concrete port in its prefix. A TcpListener on port 0 finds a
            // free one, which is released just before HttpListener takes it.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            listener.Prefixes.Add("http://127.0.0.1:" + Port + "/");
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public int Port { get; private set; }

        private void Serve()
        {
            try
            {
                while (true)
                {
                    HttpListenerContext context = listener.GetContext();
                    string page;
                    // Every path is recorded before lookup, unknown ones too, so tests can assert
                    // what was or was not asked for.
                    lock (Requests) Requests.Add(context.Request.Url.AbsolutePath);
                    bool found = Pages.TryGetValue(context.Request.Url.AbsolutePath, out page);
                    context.Response.StatusCode = found ? 200 : 404;
                    // A missing page gives a 404 with an empty body.
                    byte[] body = Encoding.UTF8.GetBytes(page ?? "");
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
            }
            catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException || e is InvalidOperationException)
            {
            }
        }

        public void Dispose()
        {
            listener.Close();
        }
    }

    /// <summary>
    /// An FTP server on 127.0.0.1:21 (the port the PQDIF FTP mediator connects to) with the commands the
    /// FTP client sends for a directory walk: listings in the Unix LIST form from a table, over passive
    /// data connections; anything else (FEAT, SYST, ...) is refused. It keeps each command.
    /// </summary>
    internal sealed class FtpPeer : IDisposable
    {
        /// <summary>
        /// Fixed port 21, so only one FtpPeer can exist at a time.
        /// </summary>
        private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 21);
        public readonly Dictionary<string, string[]> Listings = new Dictionary<string, string[]>();
        public readonly List<string> Commands = new List<string>();

        public FtpPeer()
        {
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        private void Serve()
        {
            try
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    new Thread(() => Answer(client)) { IsBackground = true }.Start();
                }
            }
            catch (Exception e) when (e is SocketException || e is InvalidOperationException)
            {
            }
        }

        private void Answer(TcpClient client)
        {
            TcpListener data = null;
            using (client)
            using (var reader = new StreamReader(client.GetStream(), Encoding.ASCII))
            using (var writer = new StreamWriter(client.GetStream(), Encoding.ASCII) { AutoFlush = true, NewLine = "\r\n" })
            {
                try
                {
                    writer.WriteLine("220 peer");
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        lock (Commands) Commands.Add(line);
                        // arg is everything after the first space: the path for CWD and LIST.
                        string verb = line.Split(' ')[0].ToUpperInvariant(), arg = line.Length > verb.Length ? line.Substring(verb.Length + 1) : "";
                        switch (verb)
                        {
                            case "USER": writer.WriteLine("331 password"); break;
                            case "PASS": writer.WriteLine("230 in"); break;
                            case "TYPE": writer.WriteLine("200 ok"); break;
                            // Only directories with a listing exist; any other CWD is refused.
                            case "CWD": writer.WriteLine(Listings.ContainsKey(arg) ? "250 ok" : "550 no such directory"); break;
                            case "PASV":
                                // Each PASV opens a new data listener. LIST uses the latest one
                                // and stops it afterwards.
                                data = new TcpListener(IPAddress.Loopback, 0);
                                data.Start();
                                int port = ((IPEndPoint)data.LocalEndpoint).Port;
                                // The port is sent as high and low byte: 50000 becomes 195,80.
                                writer.WriteLine("227 passive (127,0,0,1," + (port >> 8) + "," + (port & 255) + ")");
                                break;
                            case "LIST":
                                writer.WriteLine("150 listing");
                                // Disposing the writer flushes the entries before the data
                                // connection closes, and the client reads to that close.
                                using (TcpClient connection = data.AcceptTcpClient())
                                using (var list = new StreamWriter(connection.GetStream(), Encoding.ASCII) { NewLine = "\r\n" })
                                    foreach (string entry in Listings[arg])
                                        list.WriteLine(entry);
                                data.Stop();
                                writer.WriteLine("226 done");
                                break;
                            default: writer.WriteLine("502 not here"); break;
                        }
                    }
                }
                catch (Exception e) when (e is IOException || e is ObjectDisposedException)
                {
                }
            }
        }

        public void Dispose()
        {
            listener.Stop();
        }
    }
}

