using System;
using System.Configuration;
using System.IO;
using System.ServiceModel;
using Alrizo.Deployment;
using Alrizo.JobScheduler;
using Alrizo.Studio.TaskDeploy;
using Alrizo.Task.DeployManagement;

namespace Alrizo.Task.Analyzer.Service
{
    /// <summary>
    /// The services the analyzer works with, as the process's settings (appSettings) name them, all on this machine by
    /// default: the job scheduler (remoting, "jobSchedulerUrl", else tcp://localhost:&lt;#channelPort&gt;/JobScheduler), the
    /// deploy management service (its folder "deployManagementDirectory", else DeployManagement in the working
    /// directory), the deploy agent ("deployAgentUrl") and the analyzer service itself ("analyzerServiceUrl", else
    /// http://localhost:8011/AnalyzerService, basicHttpBinding as AlrizoServiceHost opens it).
    /// </summary>
    public class ServiceHelper
    {
        private IJobScheduler jobScheduler;
        private IDeployManagementService deployManagementService;
        private IDeployAgent deployAgent;
        private IAnalyzerService analyzerService;

        private static string Setting(string key, string defaultValue)
        {
            var value = ConfigurationManager.AppSettings[key];
            return string.IsNullOrEmpty(value) ? defaultValue : value;
        }

        public IJobScheduler GetJobScheduler()
        {
            if (jobScheduler == null)
            {
                var url = Setting("jobSchedulerUrl", "tcp://localhost:" + Setting("#channelPort", "8010") + "/JobScheduler");
                jobScheduler = (IJobScheduler)Activator.GetObject(typeof(IJobScheduler), url);
            }
            return jobScheduler;
        }

        public IDeployManagementService GetDeployManagementService()
        {
            if (deployManagementService == null)
            {
                var workingDirectory = Setting("workingDirectory", AppDomain.CurrentDomain.BaseDirectory);
                deployManagementService = new DeployManagementService(Setting("deployManagementDirectory", Path.Combine(workingDirectory, "DeployManagement")));
            }
            return deployManagementService;
        }

        public IDeployAgent GetDeployAgent()
        {
            if (deployAgent == null)
                deployAgent = new WsDeployAgent(Setting("deployAgentUrl", "http://localhost:8013/DeployAgent"));
            return deployAgent;
        }

        public IAnalyzerService GetAnalyzerService()
        {
            if (analyzerService == null)
            {
                var factory = new ChannelFactory<IAnalyzerService>(new BasicHttpBinding(), Setting("analyzerServiceUrl", "http://localhost:8011/AnalyzerService"));
                analyzerService = factory.CreateChannel();
            }
            return analyzerService;
        }
    }
}
