/*
 * A property setter passes its backing field by ref to SetProperty, which fills in the setter's
 * name through CallerMemberName.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace GALNONIX.Core {
    /// <summary>
    /// INotifyPropertyChanged base: SetProperty stores a changed value and raises PropertyChanged.
    /// </summary>
    public abstract class BindableBase : INotifyPropertyChanged {
        public event PropertyChangedEventHandler PropertyChanged;

        protected bool SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = null) {
            // Equal values, judged by the type's default comparer, leave the field alone, raise
            // nothing and return false.
            if (EqualityComparer<T>.Default.Equals(field, value)) return false;
            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            return true;
        }
    }
}
