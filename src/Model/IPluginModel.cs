namespace SecuritySetupPlugin.Model
{
    using System;
    using System.ComponentModel;

    /// <summary>
    /// Interface for plugin model.
    /// </summary>
    public interface IPluginModel : INotifyPropertyChanged
    {
        /// <summary>
        /// The property to check whether the model is authenticated.
        /// </summary>
        /// <value><c>true</c> if model is authenticated, otherwise <c>false</c>.</value>
        bool IsAuthenticated { get; }

        /// <summary>
        /// Loads the plugin.
        /// </summary>
        /// <param name="succeededAction">An action invoked when succeeded.</param>
        /// <param name="failedAction">An action invoked when failed.</param>
        void Load(Action succeededAction, Action<Exception> failedAction);

        /// <summary>
        /// Authenticates the specified password.
        /// </summary>
        /// <param name="password">The password.</param>
        /// <param name="succeededAction">An action invoked when succeeded.</param>
        /// <param name="failedAction">An action invoked when failed.</param>
        void Authenticate(string password, Action succeededAction, Action<Exception> failedAction);
    }
}
