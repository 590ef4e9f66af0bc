/*
 * Copies the cmt editor's text into the static STI_DataModel.Page3_vcremarks on every edit-value
 * change, so the model value follows each edit.
 */
using System.Windows;
using System.Windows.Controls;

namespace zalvovik
{
    /// <summary>
    /// Interaction logic for CAC_5.xaml
    /// </summary>
    public partial class CAC_5 : Page
    {
        public CAC_5()
        {
            InitializeComponent();
        }

        private void cmt_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            Model.STI_DataModel.Page3_vcremarks = cmt.Text;
        }
    }
}
