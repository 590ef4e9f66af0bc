// Stand-in for SoftArcs WPFSmartLibrary (MVVM helpers): the library is not served here. Only the
// types and members this project uses.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Input;

namespace SoftArcs.WPFSmartLibrary.MVVMCore
{
    /// <summary>Keeps property values by name and raises PropertyChanged when one changes.</summary>
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public event PropertyChangedEventHandler PropertyChanged;

        protected T GetValue<T>(Expression<Func<T>> property)
        {
            object value;
            return values.TryGetValue(NameOf(property), out value) ? (T)value : default(T);
        }

        protected void SetValue<T>(Expression<Func<T>> property, T value)
        {
            var name = NameOf(property);
            if (Equals(GetValue(property), value))
                return;
            values[name] = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        static string NameOf<T>(Expression<Func<T>> property)
        {
            return ((MemberExpression)property.Body).Member.Name;
        }
    }

    public static class ViewModelHelper
    {
        public static bool IsInDesignModeStatic => DesignerProperties.GetIsInDesignMode(new DependencyObject());
    }
}

namespace SoftArcs.WPFSmartLibrary.MVVMCommands
{
    public class ActionCommand : ICommand
    {
        readonly Action<object> execute;
        readonly Predicate<object> canExecute;

        public ActionCommand(Action<object> execute, Predicate<object> canExecute)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter) => canExecute == null || canExecute(parameter);

        public void Execute(object parameter) => execute(parameter);
    }
}
