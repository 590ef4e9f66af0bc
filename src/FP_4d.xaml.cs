/*
 * Records a reason in Daily_log.Page4d_selectedvalueText, either one of eight radio buttons or
 * free text in otherSpecify. The value is kept statically so Grid_Loaded can restore it when the
 * page is shown again. Choosing a button clears the text box, and typing unchecks the buttons, so
 * the stored value follows the most recent input. Grid_Loaded re-checks the button whose label
 * equals the stored text and puts any other text into the box as a typed answer.
 */
using System.Windows;
using System.Windows.Controls;

namespace zalvovik
{
    /// <summary>
    /// Interaction logic for FP_4d.xaml
    /// </summary>
    public partial class FP_4d : Page
    {
        /// <summary>
        /// Static flag, set to true by every constructor call.
        /// </summary>
        public static bool P4d_backflag { get; set; }

        public FP_4d()
        {
            InitializeComponent();
            P4d_backflag = true;
        }

        private void radioButton_Checked(object sender, RoutedEventArgs e)
        {
            // Clearing the box raises otherSpecify_TextChanged at once, which blanks the stored
            // value and unchecks all eight buttons, including the one just clicked.
            if (otherSpecify.Text.Length > 0)
            {
                otherSpecify.Text = "";
                zalvovik.Model.FP_DataModel.Daily_log.Page4d_selectedvalueText = "";
            }
            // Because of that side effect, each case sets IsChecked back to true on its own button
            // after storing its label; without those lines a click would be undone whenever the
            // box held text. Re-checking raises this handler again, but the box is now empty and
            // the label is the same, so it settles.
            switch ((sender as RadioButton).Content.ToString())
            {
                case "Became Pregnant":
                    zalvovik.Model.FP_DataModel.Daily_log.Page4d_selectedvalueText = "Became Pregnant";
                    vradiobutt1.IsChecked = true;
                    break;
                case "Wanted Children":
                    zalvovik.Model.FP_DataModel.Daily_log.Page4d_selectedvalueText = "Wanted Children";
                    vradiobutt2.IsChecked = true;
                    break;
                case "Partner Disproved":
                    zalvovik.Model.FP_DataModel.Daily_log.Page4d_selectedvalueText = "Partner Disproved";
                    vradiobutt3.IsChecked = true;
                    break;
                case "Lost Partner/ Partner Away/ Infrequent Sex":
                    zalvovik.Model.FP_DataModel.Daily_log.Page4d_selectedvalueText = "Lost Partner/ Partner Away/ Infrequent Sex";
                    vradiobutt4.IsChecked = true;
                    break;
                case "Side Effects":
                    zalvovik.Model.FP_DataModel.Daily_log.Page4d_selectedvalueText = "Side Effects";
                    vradiobutt5.IsChecked = true;
                    break;
                case "Afraid of Becoming Infertile":
                    zalvovik.Model.FP_DataModel.Daily_log.Page4d_selectedvalueText = "Afraid of Becoming Infertile";
                    vradiobutt6.IsChecked = true;
                    break;
                case "Relocation":
                    zalvovik.Model.FP_DataModel.Daily_log.Page4d_selectedvalueText = "Relocation";
                    vradiobutt7.IsChecked = true;
                    break;
                case "Cost": 
                    zalvovik.Model.FP_DataModel.Daily_log.Page4d_selectedvalueText = "Cost";
                    vradiobutt8.IsChecked = true;
                    break;
                default:
                    break;
            }
        }

        private void Grid_Loaded(object sender, RoutedEventArgs e)
        {
            // Case labels must match the buttons' Content text exactly for a saved answer to
            // restore its button; the assignment in each case writes back the value already held.
            switch (zalvovik.Model.FP_DataModel.Daily_log.Page4d_selectedvalueText)
            {
                case "Became Pregnant":
                    zalvovik.Model.FP_DataModel.Daily_log.Page4d_selectedvalueText = "Became Pregnant";
                    vradiobutt1.IsChecked = true;
                    break;
                case "Wanted Children":
                    zalvovik.Model.FP_DataModel.Daily_log.Page4d_selectedvalueText = "Wanted Children";
                    vradiobutt2.IsChecked = true;
                    break;
                case "Partner Disproved":
                    zalvovik.Model.FP_DataModel.Daily_log.Page4d_selectedvalueText = "Partner Disproved";
                    vradiobutt3.IsChecked = true;
                    break;
                case "Lost Partner/ Partner Away/ Infrequent Sex":
                    zalvovik.Model.FP_DataModel.Daily_log.Page4d_selectedvalueText = "Lost Partner/ Partner Away/ Infrequent Sex";
                    vradiobutt4.IsChecked = true;
                    break;
                case "Side Effects":
                    zalvovik.Model.FP_DataModel.Daily_log.Page4d_selectedvalueText = "Side Effects";
                    vradiobutt5.IsChecked = true;
                    break;
                case "Afraid of Becoming Infertile":
                    zalvovik.Model.FP_DataModel.Daily_log.Page4d_selectedvalueText = "Afraid of Becoming Infertile";
                    vradiobutt6.IsChecked = true;
                    break;
                case "Relocation":
                    zalvovik.Model.FP_DataModel.Daily_log.Page4d_selectedvalueText = "Relocation";
                    vradiobutt7.IsChecked = true;
                    break;
                case "Cost":
                    zalvovik.Model.FP_DataModel.Daily_log.Page4d_selectedvalueText = "Cost";
                    vradiobutt8.IsChecked = true;
                    break;
                // Stored text that is none of the eight labels is treated as a typed answer: for
                // example "Moved away" goes into the box, and the TextChanged it raises stores the
                // same text and unchecks the buttons.
                default:
                    otherSpecify.Text = zalvovik.Model.FP_DataModel.Daily_log.Page4d_selectedvalueText;
                    break;
            }
        }

        /// <summary>
        /// Each edit overwrites the stored reason with the box text and unchecks all buttons, so
        /// typed text replaces an earlier radio choice; erasing it leaves an empty answer with no
        /// button checked. Unchecking does not raise Checked, so this does not call back into
        /// radioButton_Checked.
        /// </summary>
        private void otherSpecify_TextChanged(object sender, TextChangedEventArgs e)
        {
            Model.FP_DataModel.Daily_log.Page4d_selectedvalueText = otherSpecify.Text;
            vradiobutt1.IsChecked = false;
            vradiobutt2.IsChecked = false;
            vradiobutt3.IsChecked = false;
            vradiobutt4.IsChecked = false;
            vradiobutt5.IsChecked = false;
            vradiobutt6.IsChecked = false;
            vradiobutt7.IsChecked = false;
            vradiobutt8.IsChecked = false;
        }
    }
}
