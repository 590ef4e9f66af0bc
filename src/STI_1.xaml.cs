/*
 * Keeps the static STI_DataModel fields for this step in step with its editors: each handler
 * copies a control's text or the clicked radio button's label into the model as the user edits.
 * When the page loads with STI_2.sti_p3_backflag set, Page_Loaded writes the stored values back
 * into the same controls, so returning to this page shows what was entered before.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using zalvovik.Model;

namespace zalvovik
{
    /// <summary>
    /// Interaction logic for STI_1.xaml
    /// </summary>
    public partial class STI_1 : Page
    {
        public STI_1()
        {
            InitializeComponent();
        }
        private void Date_PopupClosed(object sender, DevExpress.Xpf.Editors.ClosePopupEventArgs e)
        {
            // The date is copied only when the picker popup closes, and it takes whatever text the
            // editor shows at that moment.
            STI_DataModel.Page2_vcDate = sDate.Text;
        }
        private void p3_age_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            STI_DataModel.Page2_vcAge = P2_age.Text;
        }

        private void rad1_Checked(object sender, RoutedEventArgs e)
        {

        }

        private void p2_Clientid_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            STI_DataModel.Page2_vcPatientID = p2_Clientid.Text;
        }

        private void radioButt1_Click(object sender, RoutedEventArgs e)
        {
            // The sender must be a RadioButton, and only the labels MALE and FEMALE are stored;
            // any other label leaves the previous value in place.
            String radioName = (sender as RadioButton).Content.ToString();
            switch (radioName)
            {
                case "MALE":
                    STI_DataModel.Page2_vcsex = radioName;
                    break;
                case "FEMALE":
                    STI_DataModel.Page2_vcsex = radioName;
                    break;
            }
        }

        private void radioButt2_Click(object sender, RoutedEventArgs e)
        {
            // The same rule as in radioButt1_Click applies; the two handlers differ only in which
            // button raises them.
            String radioName = (sender as RadioButton).Content.ToString();
            switch (radioName)
            {
                case "MALE":
                    STI_DataModel.Page2_vcsex = radioName;
                    break;
                case "FEMALE":
                    STI_DataModel.Page2_vcsex = radioName;
                    break;
            }
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            if (STI_2.sti_p3_backflag)
            {
                sDate.Text = STI_DataModel.Page2_vcDate;
                P2_age.Text = STI_DataModel.Page2_vcAge;
                p2_Clientid.Text = STI_DataModel.Page2_vcPatientID;
                string Sex = STI_DataModel.Page2_vcsex;
                // A stored value other than MALE or FEMALE, including null before any click,
                // checks neither button.
                switch (Sex)
                {
                    case "MALE":
                        radioButt1.IsChecked = true;
                        break;
                    case "FEMALE":
                        radioButt2.IsChecked = true;
                        break;
                }
            }
        }

       
    }
}
