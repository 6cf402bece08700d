/*
 * Gives view models change notification: setters call SetProperty, which stores the value and
 * raises PropertyChanged only when it differs.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace SecuritySetupPlugin.Common
{
    public abstract class BindableBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected bool SetProperty<T>(ref T storage, T value, [CallerMemberName] String propertyName = null)
        {
            // object.Equals counts two nulls as equal and uses the type's Equals override, so
            // assigning an equal value returns false silently.
            if (object.Equals(storage, value))
            {
                return false;
            }

            storage = value;
            OnPropertyChanged(propertyName);
            return true;
        }

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // The local copy stops a concurrent unsubscribe from nulling the handler between check
            // and call.
            var eventHandler = this.PropertyChanged;
            if (eventHandler != null)
            {
                eventHandler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
