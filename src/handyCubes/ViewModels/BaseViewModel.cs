/*
 * Base for bindable view models: it raises PropertyChanged by name so Forms bindings refresh.
 * IsBusy raises it on every set, even when the value is unchanged.
 */
using System.ComponentModel;

namespace handyCubes.ViewModels
{
    public class BaseViewModel : INotifyPropertyChanged
    {
        bool isBusy;
        public bool IsBusy
        {
            get => isBusy;
            set
            {
                isBusy = value;
                OnPropertyChanged("IsBusy");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
