/*
 * Code-behind for a page that does nothing beyond loading its XAML markup in the constructor.
 */
using DevExpress.Xpf.Grid;
using System.Media;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Resources;

namespace zalvovik
{
    /// <summary>
    /// Interaction logic for CAC_6.xaml
    /// </summary>
    public partial class CAC_6 : Page
    {
        public CAC_6()
        {
            InitializeComponent();
        }
    }
}
