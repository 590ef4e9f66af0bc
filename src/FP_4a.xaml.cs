/*
 * Lets the user choose a visit with or without commodity, writing both the main choice and the
 * sub-choice into the static Daily_log model, and re-checks the stored sub-choice when the grid
 * loads.
 */
using System.Windows;
using System.Windows.Controls;

namespace zalvovik
{
    public partial class FP_4a : System.Windows.Controls.Page
    {
        public static bool P4a_backFlag { get; set; }
        public FP_4a()
        {
            InitializeComponent();
            P4a_backFlag = true;
        }

        private void radioButton_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton rb = sender as RadioButton;
            string ButtonRadioValue = rb.Content.ToString();

            switch (ButtonRadioValue)
            {
                case "VISIT ( Commodity )":
                    Model.FP_DataModel.Daily_log.Page4_selectedValueText = "visiting";
                    // Both variants set the main value to "visiting" so FP_4 checks VISIT; only
                    // the sub-choice tells them apart.
                    Model.FP_DataModel.Daily_log.Page4a_selectedValueText = "visiting";
                    break;
                case "VISIT ( No Commodity )":
                    Model.FP_DataModel.Daily_log.Page4a_selectedValueText = "visiting no commodity";
                    Model.FP_DataModel.Daily_log.Page4_selectedValueText = "visiting";
                    break;
            }

        }

        private void Grid_Loaded(object sender, RoutedEventArgs e)
        {
            // Any other value, including the empty string FP_4 writes for non-visit choices,
            // leaves both buttons unchecked.
            switch (Model.FP_DataModel.Daily_log.Page4a_selectedValueText)
            {
                case "visiting":
                    this.vradiobutt1.IsChecked = true;
                    break;
                case "visiting no commodity":
                    this.vradiobutt2.IsChecked = true;
                    break;

            }
        }


    }
}
