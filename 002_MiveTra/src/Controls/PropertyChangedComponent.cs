/*
 * Base of the observable model classes: it raises PropertyChanged for the name it is given, so
 * forms can bind to their properties.
 */
using System.ComponentModel;

namespace MiveTra.Controls
{
    public class PropertyChangedComponent : Component, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
