using System;
using Alrizo.Deployment;

namespace Alrizo.Studio.Licensing
{
    /// <summary>
    /// Client-side proxy for the licence server's LicenseService (ILicenseService), on 036's ServiceClient: every call
    /// goes to the service, so its answers and faults come from the server.
    /// </summary>
    public class WsLicenseService : ILicenseService, IDisposable
    {
        ServiceClient<ILicenseService> _client;
        ILicenseService _svc;

        public WsLicenseService(string uri)
        {
            _client = new ServiceClient<ILicenseService>(uri);
            _svc = _client.Service;
        }

        public void Dispose()
        {
            if (_client != null)
            {
                _client.Close();
            }
            _client = null;
            _svc = null;
        }

        public string RequestLicense(string machine, string name, string product)
        {
            return _svc.RequestLicense(machine, name, product);
        }

        public string RequestLicense2(string machine, string name, string product, string email)
        {
            return _svc.RequestLicense2(machine, name, product, email);
        }

        public string RequestFloatingLicense(string machine)
        {
            return _svc.RequestFloatingLicense(machine);
        }

        public string GetUserName()
        {
            return _svc.GetUserName();
        }

        public DateTime GetExpirationDate()
        {
            return _svc.GetExpirationDate();
        }

        public string GetHistory(int index)
        {
            return _svc.GetHistory(index);
        }
    }
}
