/*
 * Stores the Content text of whichever RadioButton raises rad1_Checked in a static property
 * readable by any code but set only here; each new check overwrites it.
 */
using System.Windows;
using System.Windows.Controls;

namespace zalvovik
{
    /// <summary>
    /// Interaction logic for CAC_4.xaml
    /// </summary>
    public partial class CAC_4 : Page
    {
        public static string CAC_4_selecteditem
        {
            get;
            private set;
        }
        public CAC_4()
        {
            InitializeComponent();
        }

        private void rad1_Checked(object sender, RoutedEventArgs e)
        {
            CAC_4_selecteditem = (sender as RadioButton).Content.ToString();
        }
    }
}
