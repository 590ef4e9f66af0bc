// Stand-in for SoftArcs WPFSmartLibrary (login overlay): the library is not served here. Plain WPF
// fields and a button doing the same work; only the members this project uses.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;

namespace SoftArcs.WPFSmartLibrary.SmartUserControls
{
    /// <summary>
    /// Asks for a user name and a password; Submit executes Command with CommandParameter.
    /// Unlock hides the overlay.
    /// </summary>
    public class SmartLoginOverlay : UserControl
    {
        public static readonly DependencyProperty UserNameProperty = DependencyProperty.Register("UserName", typeof(string), typeof(SmartLoginOverlay),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty PasswordProperty = DependencyProperty.Register("Password", typeof(string), typeof(SmartLoginOverlay),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty CommandProperty = DependencyProperty.Register("Command", typeof(ICommand), typeof(SmartLoginOverlay));
        public static readonly DependencyProperty CommandParameterProperty = DependencyProperty.Register("CommandParameter", typeof(object), typeof(SmartLoginOverlay));

        readonly TextBlock message = new TextBlock { Foreground = Brushes.Red, Margin = new Thickness(0, 5, 0, 5) };

        public SmartLoginOverlay()
        {
            var name = new TextBox { Margin = new Thickness(0, 0, 0, 5) };
            name.SetBinding(TextBox.TextProperty, new Binding("UserName") { Source = this, Mode = BindingMode.TwoWay, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });
            var password = new PasswordBox();
            password.PasswordChanged += (s, e) => Password = password.Password;
            var submit = new Button { Content = "Submit", IsDefault = true, Margin = new Thickness(0, 5, 0, 0) };
            submit.SetBinding(Button.CommandProperty, new Binding("Command") { Source = this });
            submit.SetBinding(Button.CommandParameterProperty, new Binding("CommandParameter") { Source = this });
            var panel = new StackPanel { Width = 260, VerticalAlignment = VerticalAlignment.Center };
            panel.Children.Add(new TextBlock { Text = "User name" });
            panel.Children.Add(name);
            panel.Children.Add(new TextBlock { Text = "Password" });
            panel.Children.Add(password);
            panel.Children.Add(message);
            panel.Children.Add(submit);
            Content = panel;
        }

        public string UserName { get { return (string)GetValue(UserNameProperty); } set { SetValue(UserNameProperty, value); } }
        public string Password { get { return (string)GetValue(PasswordProperty); } set { SetValue(PasswordProperty, value); } }
        public ICommand Command { get { return (ICommand)GetValue(CommandProperty); } set { SetValue(CommandProperty, value); } }
        public object CommandParameter { get { return GetValue(CommandParameterProperty); } set { SetValue(CommandParameterProperty, value); } }

        public void Unlock()
        {
            message.Text = "";
            Visibility = Visibility.Collapsed;
        }

        public void ShowWrongCredentialsMessage() { message.Text = "Wrong user name or password."; }

        public void ShowNoCredentialsMessage() { message.Text = "Enter a user name and a password."; }
    }
}
