// A stand-in for the wizard host's API library, which is not available here: only the members
// that the plugin and the stand-in host call.
using System.Windows.Controls;
using System.Windows.Input;

namespace DPSecuritySetupApiLib
{
    /// <summary>
    /// A wizard page that the host shows.
    /// </summary>
    public interface IPage
    {
        IPageHeader Header { get; }

        Page Page { get; }

        IPageCommands Commands { get; }

        IWizard Wizard { get; set; }
    }

    /// <summary>
    /// The header that the host shows above a page.
    /// </summary>
    public interface IPageHeader
    {
        string Title { get; }
    }

    /// <summary>
    /// The commands that the host binds its buttons to.
    /// </summary>
    public interface IPageCommands
    {
        ICommand NextCommand { get; }
    }

    /// <summary>
    /// The wizard; Next moves it on.
    /// </summary>
    public interface IWizard
    {
        void Next();
    }

    /// <summary>
    /// The host's security operation that a page works through.
    /// </summary>
    public interface IOperation
    {
        bool IsAuthenticated { get; }

        /// <summary>
        /// Throws when the password is refused.
        /// </summary>
        void Authenticate(string password);
    }
}
