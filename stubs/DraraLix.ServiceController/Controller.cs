// Stand-in for the service controller program, which is not part of the source: answers 010's IController for
// the services it is told about, keeping each one's status (the service manager's status names) in memory
// instead of starting and stopping Windows services. Service names arrive encrypted as the client sends them
// (AES, key and IV from the HashString and HashSalt settings, "yyyyMMddHHmmssffff-" before the name).
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Security.Cryptography;
using System.ServiceModel;
using System.ServiceProcess;
using System.Text;
using DraraLix.ServiceController.Interfaces;

namespace DraraLix.ServiceController
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class Controller : IController
    {
        private readonly Dictionary<string, ServiceControllerStatus> _services = new Dictionary<string, ServiceControllerStatus>();

        /// <param name="services">The installed services; each starts stopped.</param>
        public Controller(params string[] services)
        {
            foreach (var service in services)
                _services[service] = ServiceControllerStatus.Stopped;
        }

        public bool ServiceInstalled(string service)
        {
            lock (_services)
                return _services.ContainsKey(Decrypt(service));
        }

        public string GetStatus(string service)
        {
            lock (_services)
                return _services[Decrypt(service)].ToString();
        }

        public bool Start(string service)
        {
            return SetStatus(Decrypt(service), ServiceControllerStatus.Running);
        }

        public bool Stop(string service)
        {
            return SetStatus(Decrypt(service), ServiceControllerStatus.Stopped);
        }

        public bool Restart(string service)
        {
            var name = Decrypt(service);
            return SetStatus(name, ServiceControllerStatus.Stopped) && SetStatus(name, ServiceControllerStatus.Running);
        }

        private bool SetStatus(string name, ServiceControllerStatus status)
        {
            lock (_services)
            {
                if (!_services.ContainsKey(name))
                    return false;
                _services[name] = status;
                return true;
            }
        }

        private static string Decrypt(string encrypted)
        {
            var salt = Encoding.UTF8.GetBytes(ConfigurationManager.AppSettings["HashSalt"]);
            var key = new Rfc2898DeriveBytes(ConfigurationManager.AppSettings["HashString"], salt).GetBytes(16);
            using (var aes = new AesManaged { Key = key, IV = key })
            using (var input = new MemoryStream(Convert.FromBase64String(encrypted)))
            using (var decryptor = new CryptoStream(input, aes.CreateDecryptor(), CryptoStreamMode.Read))
            using (var reader = new StreamReader(decryptor, Encoding.UTF8))
            {
                var text = reader.ReadToEnd();
                return text.Substring(text.IndexOf('-') + 1);
            }
        }
    }
}
