/*
 * Second step: records the kind of stock movement by mapping the checked radio button's caption to
 * a code in Stock_Data.Page2_radioSelection, and restores that choice when the user comes back
 * from the next page.
 */
using System.Windows;
using System.Windows.Controls;

namespace zalvovik
{
    /// <summary>
    /// Interaction logic for FP_Stock_2.xaml
    /// </summary>
    public partial class FP_Stock_2 : Page
    {
        public FP_Stock_2()
        {
            InitializeComponent();
        }

        private void rad1_Checked(object sender, RoutedEventArgs e)
        {
            // One handler covers all five captions, e.g. DAMAGED stores "Damaged"; an unmatched
            // caption keeps the earlier value.
            string name = (sender as RadioButton).Content.ToString();
            switch(name)
            {
                case "RECEIVED" : Model.FP_DataModel.Stock_Data.Page2_radioSelection = "StockUpdate"; break;
                case "DAMAGED" : Model.FP_DataModel.Stock_Data.Page2_radioSelection = "Damaged"; break;
                case "DEMONSTRATION": Model.FP_DataModel.Stock_Data.Page2_radioSelection = "Demonstration"; break;
                case "EXPIRED": Model.FP_DataModel.Stock_Data.Page2_radioSelection = "Expired"; break;
                case "LOST": Model.FP_DataModel.Stock_Data.Page2_radioSelection = "Lost"; break;
            }
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // Only when FP_Stock_3.P3_backflag is set is the stored code mapped back to its radio
            // button.
            if (FP_Stock_3.P3_backflag)
            {
                switch (Model.FP_DataModel.Stock_Data.Page2_radioSelection)
                {
                    case "StockUpdate":  rad1.IsChecked = true; break;
                    case "Damaged": rad2.IsChecked = true; break;
                    case "Demonstration": rad3.IsChecked = true; break;
                    case "Expired": rad4.IsChecked = true; break;
                    case "Lost": rad5.IsChecked = true; break;
                }
            }
        }
    }
}
