namespace SecuritySetupPlugin.Model
{
    using System;
    using System.Threading.Tasks;
    using DPSecuritySetupApiLib;
    using SecuritySetupPlugin.Common;

    /// <summary>
    /// The plugin model: does its work through the host's operation off the UI thread.
    /// </summary>
    public class PluginModel : BindableBase, IPluginModel, IAsyncModel
    {
        private readonly IOperation operation;
        private bool isAuthenticated;
        private bool isBusy;

        /// <summary>
        /// Initializes a new instance of the <see cref="PluginModel"/> class.
        /// </summary>
        /// <param name="operation">The host's operation.</param>
        public PluginModel(IOperation operation)
        {
            this.operation = operation;
        }

        /// <summary>
        /// Gets a value indicating whether the user is authenticated.
        /// </summary>
        public bool IsAuthenticated
        {
            get
            {
                return this.isAuthenticated;
            }

            private set
            {
                this.SetProperty(ref this.isAuthenticated, value);
            }
        }

        /// <summary>
        /// Gets a value indicating whether the model is working.
        /// </summary>
        public bool IsBusy
        {
            get
            {
                return this.isBusy;
            }

            private set
            {
                this.SetProperty(ref this.isBusy, value);
            }
        }

        public void Load(Action succeededAction, Action<Exception> failedAction)
        {
            this.Run(() => { }, succeededAction, failedAction);
        }

        public void Authenticate(string password, Action succeededAction, Action<Exception> failedAction)
        {
            this.Run(() => this.operation.Authenticate(password), succeededAction, failedAction);
        }

        /// <summary>
        /// Runs the work in the background, then takes the operation's state and, no longer busy,
        /// calls the succeeded action or the failed one with the exception.
        /// </summary>
        private void Run(Action work, Action succeededAction, Action<Exception> failedAction)
        {
            this.IsBusy = true;
            Task.Run(() =>
            {
                Exception error = null;
                try
                {
                    work();
                    this.IsAuthenticated = this.operation.IsAuthenticated;
                }
                catch (Exception exception)
                {
                    error = exception;
                }

                this.IsBusy = false;
                if (error == null)
                {
                    succeededAction();
                }
                else
                {
                    failedAction(error);
                }
            });
        }
    }
}
