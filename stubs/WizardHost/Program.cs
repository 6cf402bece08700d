// A stand-in for the security setup wizard host, which is not available here: it opens the
// plugin page in a window with a Next button, and does the host's part and no more.
namespace WizardHost
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using DPSecuritySetupApiLib;
    using SecuritySetupPlugin;

    /// <summary>
    /// Accepts only the password given on the command line.
    /// </summary>
    internal class Operation : IOperation
    {
        private readonly string password;

        public Operation(string password)
        {
            this.password = password;
        }

        public bool IsAuthenticated { get; private set; }

        public void Authenticate(string password)
        {
            if (password != this.password)
            {
                throw new UnauthorizedAccessException("The password is wrong.");
            }

            this.IsAuthenticated = true;
        }
    }

    /// <summary>
    /// Shows in the window that the wizard went on.
    /// </summary>
    internal class Wizard : IWizard
    {
        private readonly TextBlock status;

        public Wizard(TextBlock status)
        {
            this.status = status;
        }

        public void Next()
        {
            this.status.Text = "The wizard went on.";
        }
    }

    internal static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            var application = new Application();
            var page = new PluginPage(new Operation(args[0]));
            var status = new TextBlock();
            page.Wizard = new Wizard(status);
            var next = new Button { Content = "Next", Command = page.Commands.NextCommand };
            var panel = new DockPanel();
            DockPanel.SetDock(status, Dock.Bottom);
            DockPanel.SetDock(next, Dock.Bottom);
            panel.Children.Add(status);
            panel.Children.Add(next);
            panel.Children.Add(new Frame { Content = page.Page });
            application.Run(new Window { Title = page.Header.Title, Content = panel, Width = 400, Height = 250 });
        }
    }
}
