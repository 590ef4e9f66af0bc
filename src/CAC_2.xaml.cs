/*
 * Code-behind for a page whose constructor only loads its XAML markup; the class adds no handlers,
 * fields or state.
 */
using zalvovik.Classes;
using zalvovik.Model;

using DevExpress.Xpf.Editors;
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;

using System.Windows;
using System.Windows.Controls;

namespace zalvovik
{
    /// <summary>
    /// Interaction logic for CAC_2.xaml
    /// </summary>
    public partial class CAC_2 : Page
    {
        public CAC_2()
        {
            InitializeComponent();
        }
    }
}
