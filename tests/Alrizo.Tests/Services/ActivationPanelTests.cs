using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Alrizo.Configuration;
using Alrizo.Studio.Licensing;
using Xunit;

namespace Alrizo.Tests.Services
{
    public class ActivationPanelTests
    {
        private static void SetText(object panel, string field, string text)
        {
            var box = (Control)panel.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(panel);
            box.Text = text;
        }

        /// <summary>Runs the web activation panel's check and returns the texts of the message boxes it showed.</summary>
        private static List<string> ValidateWebPanel(out bool valid)
        {
            bool result = true;
            var texts = new List<string>();
            Exception error = null;
            var thread = new Thread(() =>
            {
                // a box still closing when the next tick comes is closed again but noted once
                var noted = new HashSet<Form>();
                var timer = new System.Windows.Forms.Timer { Interval = 200 };
                timer.Tick += (s, e) =>
                {
                    foreach (var form in Application.OpenForms.Cast<Form>().ToList())
                    {
                        if (form.Modal && !form.InvokeRequired)
                        {
                            if (noted.Add(form)) texts.AddRange(form.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                                .Where(f => f.FieldType == typeof(string)).Select(f => (string)f.GetValue(form)).Where(t => t != null));
                            form.Close();
                        }
                    }
                };
                timer.Start();
                try
                {
                    var panel = new ActivationByWebServerWizardPanel(new ServiceContainer(), "services2-test", false);
                    SetText(panel, "orderTextBox", "order-1");
                    SetText(panel, "userTextBox", "user");
                    SetText(panel, "emailTextBox", "user@example.com");
                    result = panel.ValidatePanel();
                }
                catch (Exception ex)
                {
                    error = ex;
                }
                finally
                {
                    timer.Dispose();
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            Assert.True(thread.Join(TimeSpan.FromSeconds(60)));
            Assert.Null(error);
            valid = result;
            return texts;
        }

        /// <summary>
        /// Runs the panel in an application domain of its own whose configuration holds the given
        /// alrizo.licenser setting (the panel reads it through ConfigurationManager).
        /// </summary>
        public class PanelRunner : MarshalByRefObject
        {
            public bool Valid;
            public List<string> Texts;

            public void Run()
            {
                Texts = ValidateWebPanel(out Valid);
            }
        }

        private static PanelRunner RunWithEndpoint(string endpointSetting)
        {
            var dir = AppDomain.CurrentDomain.BaseDirectory;
            var configFile = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "services2-" + Guid.NewGuid().ToString("N") + ".config");
            System.IO.File.WriteAllText(configFile,
                "<?xml version=\"1.0\" encoding=\"utf-8\"?><configuration><appSettings>" +
                "<add key=\"alrizo.licenser\" value=\"" + System.Security.SecurityElement.Escape(endpointSetting) + "\" />" +
                "</appSettings></configuration>");
            var domain = AppDomain.CreateDomain("services2-panel", null, new AppDomainSetup { ApplicationBase = dir, ConfigurationFile = configFile });
            try
            {
                var runner = (PanelRunner)domain.CreateInstanceAndUnwrap(typeof(PanelRunner).Assembly.FullName, typeof(PanelRunner).FullName);
                runner.Run();
                return new PanelRunner { Valid = runner.Valid, Texts = new List<string>(runner.Texts) };
            }
            finally
            {
                AppDomain.Unload(domain);
                System.IO.File.Delete(configFile);
            }
        }

        [Fact]
        public void WebPanel_UnprotectsTheConfiguredEndpoint_AndTheServiceRefusesTheLease()
        {
            var endpoint = "http://localhost:8080/LicenseService.asmx";
            var protectedEndpoint = ConfigProtect.Protect(endpoint);
            Assert.NotEqual(endpoint, protectedEndpoint);
            Assert.Equal(endpoint, ConfigProtect.Unprotect(protectedEndpoint));

            var run = RunWithEndpoint(protectedEndpoint);
            Assert.False(run.Valid);
            // The endpoint was unprotected and the service asked: the licence server refuses to lease.
            Assert.Contains("Fail to lease license.", run.Texts);
        }

        [Fact]
        public void WebPanel_AnEndpointThatIsNotProtected_IsReportedAndNothingIsAsked()
        {
            var run = RunWithEndpoint("http://localhost:8080/plain");
            Assert.False(run.Valid);
            Assert.NotEmpty(run.Texts);
            Assert.DoesNotContain("Fail to lease license.", run.Texts);
        }
    }
}
