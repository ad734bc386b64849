using System;
using System.Collections.Generic;
using System.Xml;
using Alrizo.Common;

namespace Alrizo.ServiceHosting
{
    /// <summary>
    /// Creates the services listed in the configuration file's &lt;services&gt; section, gives each its element, and
    /// starts it: an IService starts itself (and opens its own channel), an IServiceInternal or any other service gets a
    /// WCF host whose endpoints come from the file's system.serviceModel section.
    /// </summary>
    public class ServiceHost : IServiceHost
    {
        private readonly List<object> services = new List<object>();
        private readonly List<System.ServiceModel.ServiceHost> channels = new List<System.ServiceModel.ServiceHost>();

        public IList<object> Services => services;

        public void Start(string configFile)
        {
            var doc = new XmlDocument();
            doc.Load(configFile);
            foreach (XmlElement element in doc.SelectNodes("/configuration/services/service"))
            {
                var name = element.GetAttribute("name");
                try
                {
                    var service = Activator.CreateInstance(Type.GetType(element.GetAttribute("type"), true), true);
                    if (service is IConfigurable configurable)
                        configurable.Element = element;
                    if (service is IService hosted)
                    {
                        hosted.Host = this;
                        hosted.Name = name;
                        hosted.Start();
                    }
                    else
                    {
                        // A plain WCF service (OutFileService, LicenseService, DeployAgent) gets a host of its type.
                        var internalService = service as IServiceInternal;
                        internalService?.Start(this);
                        var channel = internalService != null ? new System.ServiceModel.ServiceHost(service) : new System.ServiceModel.ServiceHost(service.GetType());
                        try
                        {
                            channel.Open();
                        }
                        catch
                        {
                            internalService?.Stop();
                            throw;
                        }
                        channels.Add(channel);
                    }
                    services.Add(service);
                    Log(name + " started.");
                }
                catch (Exception ex)
                {
                    Log(name + " could not be started: " + (ex.InnerException ?? ex).Message);
                }
            }
        }

        public void Stop()
        {
            foreach (var service in services)
            {
                if (service is IService hosted && hosted.Status != ServiceControllerStatus.Stopped)
                    hosted.Stop();
                else if (service is IServiceInternal internalService)
                    internalService.Stop();
            }
            foreach (var channel in channels)
                channel.Close();
            services.Clear();
            channels.Clear();
        }

        public void Log(string message)
        {
            Console.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + message);
        }
    }
}
