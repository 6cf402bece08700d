/*
 * Wraps a delegate as a WPF ICommand whose availability combines an optional predicate with an
 * optional async model's IsBusy flag. Whenever that model raises PropertyChanged,
 * CanExecuteChanged is re-raised through the application dispatcher so bound controls re-query
 * CanExecute.
 */
using System;
using System.Windows.Input;
using System.Windows;

namespace SecuritySetupPlugin.Common
{
    public class RelayCommand : BindableBase, ICommand
    {
        private Action<object> _execute;
        private Predicate<object> _canExecute;
        private IAsyncModel _asyncModel;

        public RelayCommand(Action<object> execute)
        {
            Init(execute, null, null);
        }

        public RelayCommand(Action<object> execute, IAsyncModel asyncModel)
        {
            Init(execute, null, asyncModel);
        }

        public RelayCommand(Action<object> execute, Predicate<object> canExecute)
        {
            Init(execute, canExecute, null);
        }

        public RelayCommand(Action<object> execute, Predicate<object> canExecute, IAsyncModel asyncModel)
        {
            Init(execute, canExecute, asyncModel);
        }

        public bool CanExecute(object parameter)
        {
            // Missing model or predicate counts as passing, so a command built with only an action
            // is always executable; a busy model disables it regardless of the predicate.
            var asyncModelIdle = (_asyncModel == null) || !_asyncModel.IsBusy;
            var canExecute = (_canExecute == null) || _canExecute(parameter);
            return asyncModelIdle && canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public void Execute(object parameter)
        {
            _execute(parameter);
        }

        public void RaiseCanExecuteChanged()
        {
            if (CanExecuteChanged != null)
            {
                CanExecuteChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Runs inline when no dispatcher exists or the caller is already on its thread; otherwise
        /// Dispatcher.Invoke marshals the action synchronously, blocking the caller until it
        /// finishes.
        /// </summary>
        public static void Invoke(Action action)
        {
            var dispatcher = Application.Current.Dispatcher;
            if (dispatcher == null || dispatcher.CheckAccess())
            {
                action();
            }
            else
            {
                dispatcher.Invoke(action);
            }
        }

        private void Init(Action<object> execute, Predicate<object> canExecute, IAsyncModel asyncModel)
        {
            // Execute calls the delegate unchecked, so a null action is rejected here at
            // construction.
            if (execute == null)
            {
                throw new ArgumentException();
            }

            _execute = execute;
            _canExecute = canExecute;
            _asyncModel = asyncModel;

            if (_asyncModel != null)
            {
                // Going through Invoke keeps CanExecuteChanged on the dispatcher thread even when
                // the model raises PropertyChanged from another thread.
                _asyncModel.PropertyChanged +=
                    (sender, e) => Invoke(() => RaiseCanExecuteChanged());
            }
        }
    }
}
