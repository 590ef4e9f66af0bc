/*
 * Records the answers of this STI step in the static STI_DataModel as the user edits them: a
 * free-text other-service field and a set of condition check boxes, each stored as a "1" or "0"
 * string. The static sti_p3_backflag lives here so that STI_1 can read it when it loads and decide
 * whether to refill its controls. Checking and unchecking a box go through two parallel switches,
 * which must list the same labels mapped to the same fields.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using zalvovik.Model;
namespace zalvovik
{
    /// <summary>
    /// Interaction logic for STI_2.xaml
    /// </summary>
    public partial class STI_2 : Page
    {
        /// <summary>
        /// It is static, so its value is shared across page instances and survives navigation;
        /// STI_1.Page_Loaded restores its controls only while it is true.
        /// </summary>
        public static bool sti_p3_backflag { get; set; }
        public STI_2()
        {
            InitializeComponent();
        }

        private void TextEdit_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            STI_DataModel.Page3_otherName = other_ser.Text;
            // Every edit rewrites both fields: typing "x" gives Page3_otherName "x" and the flag
            // "1", and clearing the box back to "" gives the flag "0".
            STI_DataModel.Page3_vcother_service = other_ser.Text == "" ? "0" : "1";
        }

        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            // The case labels have to equal the CheckBox Content text character for character; a
            // box whose label matches no case changes no field.
            String radioName = (sender as CheckBox).Content.ToString();

            switch (radioName)
            {
                case "GENITAL ULCER VESICULAR":
                    STI_DataModel.Page3_GenitalUlcerVesicular = "1";
                    break;
                case "GENITAL ULCER NON-VESICULAR":
                    STI_DataModel.Page3_GenitalUlcerNonVesicular = "1";
                    break;
                case "SCOTAL SWELLING":
                    STI_DataModel.Page3_ScrotalSwelling = "1";
                    break;
                case "NEONATAL CONJUCTIVITIS":
                    STI_DataModel.Page3_NeonatalConjuctivis = "1";
                    break;
                case "GONORRHOEA":
                    STI_DataModel.Page3_Gonorrhoea = "1";
                    break;
                case "HIV/AIDS":
                    STI_DataModel.Page3_HIVAIDS = "1";
                    break;
                case "SYPHILIS":
                    STI_DataModel.Page3_Syphilis = "1";
                    break;
                case "HERPES":
                    STI_DataModel.Page3_Herpes = "1";
                    break;
                case "HEPATASIS B":
                    STI_DataModel.Page3_HepatitisB = "1";
                    break;
            }
        }

        private void radbut1_Unchecked(object sender, RoutedEventArgs e)
        {
            // This handles unchecking, so the sender must be a CheckBox; each case clears the same
            // field that its twin case in CheckBox_Checked sets.
            String radioName = (sender as CheckBox).Content.ToString();

            switch (radioName)
            {
                case "GENITAL ULCER VESICULAR":
                    STI_DataModel.Page3_GenitalUlcerVesicular = "0";
                    break;
                case "GENITAL ULCER NON-VESICULAR":
                    STI_DataModel.Page3_GenitalUlcerNonVesicular = "0";
                    break;
                case "SCOTAL SWELLING":
                    STI_DataModel.Page3_ScrotalSwelling = "0";
                    break;
                case "NEONATAL CONJUCTIVITIS":
                    STI_DataModel.Page3_NeonatalConjuctivis = "0";
                    break;
                case "GONORRHOEA":
                    STI_DataModel.Page3_Gonorrhoea = "0";
                    break;
                case "HIV/AIDS":
                    STI_DataModel.Page3_HIVAIDS = "0";
                    break;
                case "SYPHILIS":
                    STI_DataModel.Page3_Syphilis = "0";
                    break;
                case "HERPES":
                    STI_DataModel.Page3_Herpes = "0";
                    break;
                case "HEPATASIS B":
                    STI_DataModel.Page3_HepatitisB = "0";
                    break;
            }
        }
    }
}
