/*
 * Stores the YES/NO choice of this step as Page2_radioSelection (1 or 0) in FP_DataModel.Daily_log
 * and sets View3.P2_backflag, so the buttons are re-checked from that value when they load again.
 * While main.cRegistration_selected is set, the answer is forced to 0 and radioButt1 is disabled,
 * both in the constructor and on every Checked event.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using zalvovik.Model;

namespace zalvovik
{
    /// <summary>
    /// Interaction logic for fp_2.xaml
    /// </summary>
    public partial class View2 : Page
    {
        public View2()
        {
            InitializeComponent();
            // KeepAlive keeps this page instance in the navigation journal, so going back reuses
            // it instead of building a new one.
            KeepAlive = true;
            if(main.cRegistration_selected)
            {
                radioButt1.IsEnabled = false;
                FP_DataModel.Daily_log.Page2_radioSelection = 0;
                View3.P2_backflag = true;
            }

           
        }

        private void rad1_Checked(object sender, RoutedEventArgs e)
        {
            String radioName = (sender as RadioButton).Content.ToString();
            if(main.cRegistration_selected)
            {
                radioButt1.IsEnabled = false;
                FP_DataModel.Daily_log.Page2_radioSelection = 0;
                View3.P2_backflag = true;
            }
            else
            {
                switch (radioName)
                {
                    case "YES":
                        FP_DataModel.Daily_log.Page2_radioSelection = 1;
                        View3.P2_backflag = true;
                        break;
                    case "NO":
                        FP_DataModel.Daily_log.Page2_radioSelection = 0;
                        View3.P2_backflag = true;
                        break;
                }
            }
            
        }

        private void radioButt1_Loaded(object sender, RoutedEventArgs e)
        {
            // Only 0 and 1 are restored: 0 checks radioButt2 and 1 checks radioButt1; while the
            // flag is unset, the XAML defaults stay.
            if (View3.P2_backflag)
            {
                switch (FP_DataModel.Daily_log.Page2_radioSelection)
                {
                    case 0:
                        radioButt2.IsChecked = true;
                        break;
                    case 1:
                        radioButt1.IsChecked = true;
                        break;
                }
            }

        }
    }
}
