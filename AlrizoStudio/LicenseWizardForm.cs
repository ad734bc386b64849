using System;
using System.ComponentModel.Design;
using System.Windows.Forms;
using Alrizo.Studio.Licensing;
using Alrizo.Studio.UIComponents;

namespace AlrizoStudio
{
    /// <summary>
    /// The licence wizard: Welcome, Option, the page of the chosen option, Finish. Leaving a page asks the page
    /// (ValidatePanel); Finish is offered where the page allows it (FinishEnabled).
    /// </summary>
    public class LicenseWizardForm : Form
    {
        private readonly IServiceProvider services = new ServiceContainer();
        private readonly string product;
        private readonly Panel pagePanel = new Panel { Dock = DockStyle.Fill, Name = "pagePanel" };
        private readonly WelcomeWizardPanel welcome;
        private readonly OptionWizardPanel option;
        private readonly FinishWizardPanel finish;
        private WizardPanel chosen;

        public LicenseWizardForm(string product)
        {
            this.product = product;
            Text = "AlrizoStudio - Product Activation";
            Width = 560;
            Height = 480;

            BackButton = new Button { Text = "< Back", Name = "backButton", Width = 80 };
            NextButton = new Button { Text = "Next >", Name = "nextButton", Width = 80 };
            FinishButton = new Button { Text = "Finish", Name = "finishButton", Width = 80 };
            var cancel = new Button { Text = "Cancel", Name = "cancelButton", Width = 80, DialogResult = DialogResult.Cancel };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            buttons.Controls.AddRange(new Control[] { cancel, FinishButton, NextButton, BackButton });
            Controls.Add(pagePanel);
            Controls.Add(buttons);
            CancelButton = cancel;
            BackButton.Click += (s, e) => Back();
            NextButton.Click += (s, e) => Next();
            FinishButton.Click += (s, e) => Finish();
            cancel.Click += (s, e) => Close();

            welcome = new WelcomeWizardPanel(services, product);
            option = new OptionWizardPanel(services);
            finish = new FinishWizardPanel(services);
            ShowPage(welcome);
        }

        public Button BackButton { get; }
        public Button NextButton { get; }
        public Button FinishButton { get; }

        public WizardPanel Page { get; private set; }

        private void ShowPage(WizardPanel page)
        {
            Page = page;
            pagePanel.Controls.Clear();
            page.Dock = DockStyle.Fill;
            pagePanel.Controls.Add(page);
            Text = "AlrizoStudio - " + page.Caption;
            BackButton.Enabled = page != welcome;
            NextButton.Enabled = page != finish;
            FinishButton.Enabled = page.FinishEnabled;
        }

        /// <summary>
        /// The page of the option chosen on the option page; an option without a page of its own has none.
        /// </summary>
        private WizardPanel PageOf(int action)
        {
            switch ((LicenseAction)action)
            {
                case LicenseAction.REQUEST_WEB: return new RequestAutoWizardPanel(services);
                case LicenseAction.REQUEST_EMAIL: return new RequestManualWizardPanel(services, product);
                case LicenseAction.ACTIVATE_LOCAL_SERVER: return new ActivationByLocalServerWizardPanel(services, product, false);
                case LicenseAction.ACTIVATE_WEB_PRODUCT_KEY: return new ActivationByWebServerWizardPanel(services, product, true);
                default: return null;
            }
        }

        private void Next()
        {
            if (!Page.ValidatePanel())
                return;
            if (Page == welcome && !option.Skip)
            {
                ShowPage(option);
                return;
            }
            if (Page == welcome || Page == option)
            {
                if (option.CheckedOption == 0)
                {
                    MessageBox.Show(this, "Choose an option.", Text);
                    return;
                }
                chosen = PageOf(option.CheckedOption);
                if (chosen != null)
                {
                    ShowPage(chosen);
                    return;
                }
                finish.SetResult("This option has no page here: nothing was done.");
                ShowPage(finish);
                return;
            }
            finish.SetResult(Page.Caption + ": done.");
            ShowPage(finish);
        }

        private void Back()
        {
            if (Page == finish && chosen != null)
                ShowPage(chosen);
            else if (Page == welcome)
                return;
            else if (Page == option || option.Skip)
                ShowPage(welcome);
            else
                ShowPage(option);
        }

        private void Finish()
        {
            if (!Page.FinishEnabled || !Page.ValidatePanel())
                return;
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
