using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Alrizo.Licensing;
using Alrizo.Studio.Licensing;
using Xunit;

namespace Alrizo.Tests.AnalysisView
{
    public class LicenseWizardTests
    {
        private static void SetText(object panel, string field, string text)
        {
            var box = (Control)panel.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(panel);
            box.Text = text;
        }

        [Fact]
        public void LocalServerPanel_RefusedLease_StaysOnThePanelWithoutALicense()
        {
            var licenseBefore = LicenseHelper.License;
            bool valid = true;
            var boxes = new List<string>();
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
                            if (noted.Add(form)) boxes.Add(form.Text);
                            form.Close();
                        }
                    }
                };
                timer.Start();
                try
                {
                    var panel = new ActivationByLocalServerWizardPanel(new ServiceContainer(), "analysis-test", false);
                    SetText(panel, "userTextBox", "user");
                    SetText(panel, "serverTextBox", "http://localhost:1");
                    SetText(panel, "emailTextBox", "user@example.com");
                    valid = panel.ValidatePanel();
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
            Assert.False(valid);
            // One message box: the lease was refused.
            Assert.Single(boxes);
            Assert.Same(licenseBefore, LicenseHelper.License);
            Assert.Null(LicenseUtility.GetLicenseServerInfo("analysis-test"));
        }

        [Fact]
        public void VerifyLicenseKey_RejectsAKeyThatIsNotALicense()
        {
            Assert.False(LicenseUtility.VerifyLicense("ide", "not a licence"));
            Assert.False(LicenseUtility.IsValidEmailAddress("user at example"));
        }
    }
}
