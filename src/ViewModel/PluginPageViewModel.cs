namespace SecuritySetupPlugin.ViewModel
{
    using System;
    using System.Windows.Controls;
    using System.Windows.Input;
    using DPSecuritySetupApiLib;
    using SecuritySetupPlugin.Common;
    using SecuritySetupPlugin.Model;

    /// <summary>
    /// The view model of the plugin page, handed to the host as its header and commands.
    /// </summary>
    public class PluginPageViewModel : BindableBase, IPageHeader, IPageCommands
    {
        private string errorMessage;

        /// <summary>
        /// Initializes a new instance of the <see cref="PluginPageViewModel"/> class.
        /// </summary>
        /// <param name="model">The plugin model.</param>
        public PluginPageViewModel(PluginModel model)
        {
            this.Model = model;
            this.NextCommand = new RelayCommand(this.Next, this.CanNext, model);
        }

        /// <summary>
        /// Gets the plugin model.
        /// </summary>
        public PluginModel Model { get; private set; }

        /// <summary>
        /// Gets the title that the host shows.
        /// </summary>
        public string Title
        {
            get
            {
                return "Enter your password";
            }
        }

        /// <summary>
        /// Gets the command that authenticates, when needed, and moves the wizard on.
        /// The parameter is the password box.
        /// </summary>
        public ICommand NextCommand { get; private set; }

        /// <summary>
        /// Gets or sets the wizard.
        /// </summary>
        public IWizard Wizard { get; set; }

        /// <summary>
        /// Gets the message of the last failure.
        /// </summary>
        public string ErrorMessage
        {
            get
            {
                return this.errorMessage;
            }

            private set
            {
                this.SetProperty(ref this.errorMessage, value);
            }
        }

        /// <summary>
        /// Loads the model.
        /// </summary>
        public void Load()
        {
            this.Model.Load(() => { }, this.Fail);
        }

        private static string PasswordOf(object parameter)
        {
            var passwordBox = parameter as PasswordBox;
            return passwordBox != null ? passwordBox.Password : null;
        }

        private bool CanNext(object parameter)
        {
            return this.Model.IsAuthenticated || !string.IsNullOrEmpty(PasswordOf(parameter));
        }

        private void Next(object parameter)
        {
            if (this.Model.IsAuthenticated)
            {
                this.Wizard.Next();
            }
            else
            {
                this.Model.Authenticate(PasswordOf(parameter), () => RelayCommand.Invoke(this.Wizard.Next), this.Fail);
            }
        }

        private void Fail(Exception exception)
        {
            this.ErrorMessage = exception.Message;
        }
    }
}
