/*
 * Shows a list of methods read through SqliteHelper, with a fixed set of names filtered out, and
 * records the user's pick in the shared Daily_log record. The constructor and Grid_Loaded run the
 * same load-and-filter steps. Each run builds a fresh m_List from m_List2 and points DataContext
 * and the static llview at this page. When the selection changes, the chosen value goes into
 * Daily_log and the first selected item's text goes into selected_methodCheck. Both are static, so
 * other pages can read them after this one is gone.
 */
using MahApps.Metro.Controls;
using zalvovik.Classes;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace zalvovik
{
    /// <summary>
    /// Interaction logic for FP_4b.xaml
    /// </summary>
    public partial class FP_4b : Page
    {
        /// <summary>
        /// Static reference to this page's list view, reset in the constructor, on load and on
        /// every selection change, so it points at the list of the page that last did one of these.
        /// </summary>
        public static ListView llview { get; set; }

        public List<Model.FP_DataModel.MethodList> m_List2 { get; set; }

        public ObservableCollection<Model.FP_DataModel.MethodList> m_List { get; set; }

        public static bool P4b_backflag { get; set; }
        public static string selected_methodCheck { get; set; }

        SqliteHelper mySqliteHelper = new SqliteHelper();
        public FP_4b()
        {
            InitializeComponent();
            P4b_backflag = true;
            m_List2 = mySqliteHelper.get_MethodList();
            // Filtering is by case-sensitive substring, so a name that merely contains a fragment
            // is dropped; for example a name like "Implant Removal" goes out through "Removal".
            // Every mVcname must be non-null, since Contains is called on it.
            m_List2.RemoveAll(r => r.mVcname.Contains("Removal"));
            m_List2.RemoveAll(r => r.mVcname.Contains("Male Condom"));
            m_List2.RemoveAll(r => r.mVcname.Contains("Female Condom"));
            m_List2.RemoveAll(r => r.mVcname.Contains("Neo Sampoon"));
            m_List2.RemoveAll(r => r.mVcname.Contains("Lactational Ammenorhea Method(LAM)"));
            m_List2.RemoveAll(r => r.mVcname.Contains("Natural Family Planning"));
            m_List2.RemoveAll(r => r.mVcname.Contains("Bilteral Tubal Ligation(BTL)"));
            m_List2.RemoveAll(r => r.mVcname.Contains("Caesarean Section with BTL"));
            m_List2.RemoveAll(r => r.mVcname.Contains("Vasectomy"));
            m_List2.RemoveAll(r => r.mVcname.Contains("Vasectomy"));
            m_List2.RemoveAll(r => r.mVcname.Contains("Ovrette"));
            m_List2.RemoveAll(r => r.mVcname.Contains("Implanon - Insertion"));
            // The view binds to m_List, which holds its own copy of the filtered items, so later
            // changes to m_List2 do not reach it.
            m_List = new ObservableCollection<Model.FP_DataModel.MethodList>(m_List2);
            this.DataContext = this;
            llview = listView;
            


        }
        private void Grid_Loaded(object sender, RoutedEventArgs e)
        {
            // Repeats the constructor's steps so the list is read again from the database each
            // time the grid loads; both filter sets must be kept the same.
            m_List2 = mySqliteHelper.get_MethodList();
            m_List2.RemoveAll(r => r.mVcname.Contains("Removal"));
            m_List2.RemoveAll(r => r.mVcname.Contains("Male Condom"));
            m_List2.RemoveAll(r => r.mVcname.Contains("Female Condom"));
            m_List2.RemoveAll(r => r.mVcname.Contains("Neo Sampoon"));
            m_List2.RemoveAll(r => r.mVcname.Contains("Lactational Ammenorhea Method(LAM)"));
            m_List2.RemoveAll(r => r.mVcname.Contains("Natural Family Planning"));
            m_List2.RemoveAll(r => r.mVcname.Contains("Bilteral Tubal Ligation(BTL)"));
            m_List2.RemoveAll(r => r.mVcname.Contains("Caesarean Section with BTL"));
            m_List2.RemoveAll(r => r.mVcname.Contains("Vasectomy"));
            m_List2.RemoveAll(r => r.mVcname.Contains("Vasectomy"));
            m_List2.RemoveAll(r => r.mVcname.Contains("Ovrette"));
            m_List2.RemoveAll(r => r.mVcname.Contains("Implanon - Insertion"));
            m_List = new ObservableCollection<Model.FP_DataModel.MethodList>(m_List2);
            this.DataContext = this;
            llview = listView;

           
        }

        /// <summary>
        /// SelectedValue is the method's mPkid because the XAML sets SelectedValuePath to it;
        /// that code is what goes into the shared log record.
        /// </summary>
        private void listView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A cleared selection stores "", so Next asks for a method again.
            Model.FP_DataModel.Daily_log.Page4b_selectedMethod = Convert.ToString(listView.SelectedValue);
            llview = listView;
            // Only a non-empty selection updates selected_methodCheck, so clearing the selection
            // keeps the previous text here, unlike Page4b_selectedMethod.
            if (listView.SelectedItems.Count > 0)
                selected_methodCheck = listView.SelectedItems[0].ToString();
        }
    }
}
