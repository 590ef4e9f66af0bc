// Stand-in for MahApps.Metro: the library is not served here. Plain WPF windows and controls
// doing the same work; only the types and members this project uses.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://metro.mahapps.com/winfx/xaml/controls", "MahApps.Metro.Controls")]

namespace MahApps.Metro.Controls
{
    public class MetroWindow : Window
    {
    }

    /// <summary>A busy indicator: an endless progress bar while IsActive.</summary>
    public class ProgressRing : ProgressBar
    {
        public static readonly DependencyProperty IsActiveProperty = DependencyProperty.Register(
            "IsActive", typeof(bool), typeof(ProgressRing), new PropertyMetadata(true, (d, e) => ((ProgressRing)d).IsIndeterminate = (bool)e.NewValue));

        public ProgressRing() { IsIndeterminate = true; Height = 6; }

        public bool IsActive
        {
            get { return (bool)GetValue(IsActiveProperty); }
            set { SetValue(IsActiveProperty, value); }
        }
    }
}
