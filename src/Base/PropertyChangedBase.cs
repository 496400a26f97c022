/*
 * Base for bindable objects: OnPropertyChanged raises PropertyChanged, naming the calling member
 * unless a name is passed, and SetProperty stores a value only when it differs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace SomniumConfig.Base
{
    public class PropertyChangedBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged([CallerMemberName] string PropertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(PropertyName));
        }
        protected virtual bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string PropertyName = null) // return true if value changed
        {
            // Uses the default comparer, so equal ints or equal strings return false here; this
            // method raises no PropertyChanged, even when it stores a change.
            if (EqualityComparer<T>.Default.Equals(storage, value)) return false;
            storage = value;
            return true;
        }
    }

}
