/*
 * Gives subclasses OnPropertyChanged, which raises PropertyChanged with the given property name
 * and does nothing when no handler is subscribed.
 */
using System;
using System.ComponentModel;

namespace ZaltaRen.AL
{
    public class ObservableProperty : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(String propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
