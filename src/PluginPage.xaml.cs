/*
 * WPF page implementing IPage, whose Header, Commands and Wizard members all read from the
 * DataContext. The constructor taking an IOperation sets a PluginPageViewModel over a PluginModel
 * as that context; the parameterless one sets none in code. Page loading triggers the view model's
 * Load, and password edits make the Next command re-evaluate its availability.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DPSecuritySetupApiLib;
using System.Diagnostics.CodeAnalysis;

using SecuritySetupPlugin.Model;
using SecuritySetupPlugin.ViewModel;

namespace SecuritySetupPlugin
{
    public partial class PluginPage : Page, IPage
    {
        public PluginPage()
        {
            InitializeComponent();
        }

        public PluginPage(IOperation operation)
        {
            InitializeComponent();

            this.DataContext = new PluginPageViewModel(new PluginModel(operation));
        }
 
        /// <summary>
        /// Gets the Header object that exposes header properties.
        /// </summary>
        public IPageHeader Header
        {
            get
            {
                // The "as" cast yields null when there is no data context or it does not implement
                // IPageHeader, so callers must accept null.
                return this.DataContext as IPageHeader;
            }
        }

        /// <summary>
        /// Gets the Page object that exposes page properties and all managed
        /// content in the user interface of the plugin.
        /// </summary>
        public System.Windows.Controls.Page Page
        {
            get
            {
                return this;
            }
        }

        /// <summary>
        /// Gets output commands.
        /// </summary>
        public IPageCommands Commands
        {
            get
            {
                return this.DataContext as IPageCommands;
            }
        }

        /// <summary>
        /// Gets or sets the Wizard on the page.
        /// </summary>
        public IWizard Wizard
        {
            get
            {
                // Without a PluginPageViewModel as data context the getter returns null and the
                // setter discards the value.
                PluginPageViewModel viewModel = this.DataContext as PluginPageViewModel;
                if (viewModel != null)
                {
                    return viewModel.Wizard;
                }
                else
                {
                    return null;
                }
            }

            set
            {
                PluginPageViewModel viewModel = this.DataContext as PluginPageViewModel;
                if (viewModel != null)
                {
                    viewModel.Wizard = value;
                }
            }
        }

        private void ThisPage_Loaded(object sender, RoutedEventArgs e)
        {
            PluginPageViewModel viewModel = this.DataContext as PluginPageViewModel;
            if (viewModel != null)
            {
                // Loaded can fire again if the page re-enters a visual tree, so Load may run more
                // than once.
                viewModel.Load();
            }
        }

        private void PasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            // Call the Next commands CanExecuteChanged Action
            PluginPageViewModel viewModel = this.DataContext as PluginPageViewModel;
            if (viewModel != null)
            {
                if (viewModel.NextCommand != null)
                {
                    // Only a RelayCommand exposes RaiseCanExecuteChanged; any other ICommand type
                    // is skipped without notification.
                    Common.RelayCommand relayCommand = viewModel.NextCommand as Common.RelayCommand;
                    if (relayCommand != null) 
                    {
                        relayCommand.RaiseCanExecuteChanged();
                    }
                }
            }
        }

        private void AuthenticatePasswordPasswordBox_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var uielement = sender as UIElement;
            // IsVisibleChanged fires on hiding too; focus is taken only when the box becomes
            // visible, so it is ready for typing.
            if (uielement != null && uielement.IsVisible)
            {
                Keyboard.Focus(uielement);
            }
        }
    }
}
