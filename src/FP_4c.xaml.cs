/*
 * Records one of six period answers, chosen by radio button, in
 * Daily_log.Page4c_selectedValueText, which outlives the page. radioButton_Checked writes the
 * clicked button's label there. Grid_Loaded reads it back to re-check the matching button when the
 * page is shown again.
 */
using System.Windows;
using System.Windows.Controls;

namespace zalvovik
{
    /// <summary>
    /// Interaction logic for FP_4c.xaml
    /// </summary>
    public partial class FP_4c : Page
    {
        /// <summary>
        /// Static flag set to true by every constructor call; nothing in this page resets it.
        /// </summary>
        public static bool P4c_backFlag { get; set; }

        public FP_4c()
        {
            InitializeComponent();
            P4c_backFlag = true;
        }

        private void radioButton_Checked(object sender, RoutedEventArgs e)
        {
            // Each case label must equal a RadioButton's Content text exactly, including "1 year"
            // in lower case; a label that matches no case leaves the stored value as it was.
            switch ((sender as RadioButton).Content.ToString())
            {
                case "1 Month":
                    Model.FP_DataModel.Daily_log.Page4c_selectedValueText = "1 Month";
                    break;
                case "3 Month":
                    Model.FP_DataModel.Daily_log.Page4c_selectedValueText = "3 Month";
                    break;
                case "6 Month":
                    Model.FP_DataModel.Daily_log.Page4c_selectedValueText = "6 Month";
                    break;
                case "1 year":
                    Model.FP_DataModel.Daily_log.Page4c_selectedValueText = "1 year";
                    break;
                case "More than a year":
                    Model.FP_DataModel.Daily_log.Page4c_selectedValueText = "More than a year";
                    break;
                case "Do not remember":
                    Model.FP_DataModel.Daily_log.Page4c_selectedValueText = "Do not remember";
                    break;
                default:
                    break;
            }
        }

        private void Grid_Loaded(object sender, RoutedEventArgs e)
        {
            // Checking a button here raises radioButton_Checked, which writes the same text back,
            // so restoring does not change the stored answer; a value that matches no case, such
            // as an empty one, checks no button.
            switch (zalvovik.Model.FP_DataModel.Daily_log.Page4c_selectedValueText)
            {
                case "1 Month":
                    vradiobutt1.IsChecked = true;
                    break;
                case "3 Month":
                    vradiobutt2.IsChecked = true;
                    break;
                case "6 Month":
                    vradiobutt3.IsChecked = true;
                    break;
                case "1 year":
                    vradiobutt4.IsChecked = true;
                    break;
                case "More than a year":
                    vradiobutt5.IsChecked = true;
                    break;
                case "Do not remember":
                    vradiobutt6.IsChecked = true;
                    break;
                default:
                    break;
            }
        }
    }
}
