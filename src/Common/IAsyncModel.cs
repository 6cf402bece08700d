namespace SecuritySetupPlugin.Common
{
    using System.ComponentModel;

    /// <summary>
    /// Interface for a model that works in the background.
    /// </summary>
    public interface IAsyncModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Gets a value indicating whether the model is working.
        /// </summary>
        bool IsBusy { get; }
    }
}
