/*
 * Keeps the content of whichever control raises rad1_Checked in a static property that any code
 * can read but only this page sets.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace zalvovik
{
    /// <summary>
    /// Interaction logic for CAC_3.xaml
    /// </summary>
    public partial class CAC_3 : Page
    {
        public CAC_3()
        {
            InitializeComponent();            
        }
        public static string CAC_3_selecteditem
        {
            get;
            private set;
        }

        private void rad1_Checked(object sender, RoutedEventArgs e)
        {
            // Convert.ToString turns null Content into an empty string; each later check
            // overwrites the shared value.
            CAC_3_selecteditem = Convert.ToString((sender as ContentControl).Content);
        }
    }
}
