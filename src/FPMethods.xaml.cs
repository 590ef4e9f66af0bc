/*
 * Code-behind for a sequence of pages that store their choices in the shared
 * FP_DataModel.Daily_log object: a facility location, a method category, a specific method and a
 * quantity. Each page writes its choice to Daily_log as soon as a control changes, and reads it
 * back when loaded, so earlier answers reappear on return. Pages read each other's state through
 * static members: FP_5 reads FP_6.P6_backflag and a flag on main, and FP_6 filters its method list
 * using the category code FP_5 stored. Constructors set the pages' back flags to true.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using zalvovik.Classes;
using zalvovik.Model;
using DevExpress.Xpf.Editors;

#endregion

namespace zalvovik
{
    /// <summary>
    ///     Interaction logic for FP_4e.xaml
    /// </summary>
    public partial class FP_4e : Page
    {
        /// <summary>
        /// Set to true by the constructor; nothing here sets it back to false.
        /// </summary>
        public static bool P4e_backflag { get; set; }

        public FP_4e()
        {
            InitializeComponent();
            P4e_backflag = true;
        }

        /// <summary>
        /// Matches the sender's Content text and stores that same text in Daily_log; content
        /// matching no case leaves the stored value unchanged. These strings must stay identical to
        /// the buttons' Content and to the cases in Grid_Loaded, or the choice is not restored on
        /// return.
        /// </summary>
        private void radioButton_Checked(object sender, RoutedEventArgs e)
        {
            // The handler must only be attached to RadioButtons, because the as-cast gives null
            // for anything else and reading Content would then throw.
            switch ((sender as RadioButton).Content.ToString())
            {
                case "This Facility":
                    {
                        FP_DataModel.Daily_log.Page4e_selectedValueText = "This Facility";
                        break;
                    }

                case "Another Facility Same District":
                    {
                        FP_DataModel.Daily_log.Page4e_selectedValueText = "Another Facility Same District";
                        break;
                    }

                case "Facility Outside District":
                    {
                        FP_DataModel.Daily_log.Page4e_selectedValueText = "Facility Outside District";
                        break;
                    }

                case "Other Region":
                    {
                        FP_DataModel.Daily_log.Page4e_selectedValueText = "Other Region";
                        break;
                    }
            }
        }

        /// <summary>
        /// Restores the earlier choice by checking the matching radio button. A null or unknown
        /// value falls through every case and checks none, so a first visit starts blank.
        /// </summary>
        private void Grid_Loaded(object sender, RoutedEventArgs e)
        {
            switch (FP_DataModel.Daily_log.Page4e_selectedValueText)
            {
                case "This Facility":
                    {
                        vradiobutt1.IsChecked = true;
                        break;
                    }

                case "Another Facility Same District":
                    {
                        vradiobutt2.IsChecked = true;
                        break;
                    }

                case "Facility Outside District":
                    {
                        vradiobutt3.IsChecked = true;
                        break;
                    }

                case "Other Region":
                    {
                        vradiobutt4.IsChecked = true;
                        break;
                    }
            }
        }
    }

    /// <summary>
    ///     Interaction logic for FP_5.xaml
    /// </summary>
    public partial class FP_5 : Page
    {
        public static bool P4_backflag { get; set; }

        public static bool P5_backFlag { get; set; }

        public FP_5()
        {
            InitializeComponent();
            P5_backFlag = true;

            // When main.cRegistration_selected is set, only rad2 and rad5 stay selectable, which
            // Page_Loaded maps to the long and permanent codes; otherwise all five buttons are
            // enabled.
            if (main.cRegistration_selected)
            {
                rad1.IsEnabled = false;
                rad2.IsEnabled = true;
                rad3.IsEnabled = false;
                rad4.IsEnabled = false;
                rad5.IsEnabled = true;
            }
            else
            {
                rad1.IsEnabled = true;
                rad2.IsEnabled = true;
                rad3.IsEnabled = true;
                rad4.IsEnabled = true;
                rad5.IsEnabled = true;
            }
        }

        /// <summary>
        /// Holds the raw Content text of the last checked category button, for example "LONG TERM",
        /// while Daily_log keeps the short code. The private setter means only this page changes
        /// it.
        /// </summary>
        public static string FP_5_selecteditem { get; private set; }

        /// <summary>
        /// Despite its name, it reads the category from whichever sender raised it and maps the
        /// button text to a lower-case code, so "LONG TERM" becomes "long", which FP_6 tests when
        /// building its list. Unmatched text still updates FP_5_selecteditem but leaves the stored
        /// code as it was.
        /// </summary>
        private void rad1_Checked(object sender, RoutedEventArgs e)
        {
            FP_5_selecteditem = (sender as RadioButton).Content.ToString();
            switch (FP_5_selecteditem)
            {
                case "SHORT TERM":
                    {
                        FP_DataModel.Daily_log.Page5_selectedValueText = "short";
                        break;
                    }

                case "LONG TERM":
                    {
                        FP_DataModel.Daily_log.Page5_selectedValueText = "long";
                        break;
                    }

                case "NATURAL":
                    {
                        FP_DataModel.Daily_log.Page5_selectedValueText = "natural";
                        break;
                    }

                case "EMERGENCY CONTRACEPTION"
                     :
                        {
                        FP_DataModel.Daily_log.Page5_selectedValueText = "emergency";
                        break;
                    }

                case "PERMANENT":
                    {
                        FP_DataModel.Daily_log.Page5_selectedValueText = "permanent";
                        break;
                    }
            }
        }

        /// <summary>
        /// Re-checks the button for the stored code: "short" checks rad1, "long" rad2, "natural"
        /// rad3, "emergency" rad4 and "permanent" rad5. Both branches of the P6_backflag test use
        /// the same mapping, so the result depends only on the code; a null or unknown code leaves
        /// every button unchecked.
        /// </summary>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            if (FP_6.P6_backflag)
            {
                switch (FP_DataModel.Daily_log.Page5_selectedValueText)
                {
                    case "short":
                        {
                            rad1.IsChecked = true;
                            break;
                        }

                    case "long":
                        {
                            rad2.IsChecked = true;
                            break;
                        }

                    case "natural":
                        {
                            rad3.IsChecked = true;
                            break;
                        }

                    case "emergency"
                         :
                            {
                            rad4.IsChecked = true;
                            break;
                        }

                    case "permanent":
                        {
                            rad5.IsChecked = true;
                            break;
                        }
                }
            }
            else
            {
                switch (FP_DataModel.Daily_log.Page5_selectedValueText)
                {
                    case "short":
                        {
                            rad1.IsChecked = true;
                            break;
                        }

                    case "long":
                        {
                            rad2.IsChecked = true;
                            break;
                        }

                    case "natural":
                        {
                            rad3.IsChecked = true;
                            break;
                        }

                    case "emergency"
                         :
                            {
                            rad4.IsChecked = true;
                            break;
                        }

                    case "permanent":
                        {
                            rad5.IsChecked = true;
                            break;
                        }
                }
            }
        }
    }

    /// <summary>
    ///     Interaction logic for FP_6.xaml
    /// </summary>
    public partial class FP_6 : Page
    {
        /// <summary>
        /// Method rows read from the database and filtered in place with RemoveAll; m_List is then
        /// built from the rows that remain.
        /// </summary>
        public List<FP_DataModel.MethodList> m_List2 { get; set; }
        public System.Collections.ObjectModel.ObservableCollection<FP_DataModel.MethodList> m_List { get; set; }

        public static bool P6_backflag { get; set; }

        /// <summary>
        /// String form of the first selected item, set on each selection change that has a non-null
        /// value.
        /// </summary>
        public static string selected_methodCheck { get; set; }

        /// <summary>
        /// The method list is read from this helper twice: once in the constructor and again in
        /// Grid_Loaded.
        /// </summary>
        private SqliteHelper mySqliteHelper = new SqliteHelper();
        
        public FP_6()
        {
            InitializeComponent();
            P6_backflag = true;
            m_List = new System.Collections.ObjectModel.ObservableCollection<FP_DataModel.MethodList>();
            m_List2 = mySqliteHelper.get_MethodList();

            // When Page2_radioSelection equals 1, every method whose name contains "Removal" is
            // dropped before the other filters run.
            if (FP_DataModel.Daily_log.Page2_radioSelection.Equals(1))
            {
               

                m_List2.RemoveAll(r => r.mVcname.Contains("Removal"));
            }
            if (FP_DataModel.Daily_log.Page5_selectedValueText == "long" && !main.FlagIsDaily_log)
            {
                // Where is lazy, so lgMeth is only enumerated when the ObservableCollection is
                // built below, after the two RemoveAll calls, and the Implanon rows are already
                // gone. For the names "X - Insertion", "Implanon - Insertion" and "Y - Removal",
                // only "X - Insertion" is shown.
                var lgMeth = m_List2.Where(x => x.mVcname.Contains("Insertion"));
                m_List2.RemoveAll(r => r.mVcname.Contains("Implanon - Insertion"));
                m_List2.RemoveAll(r => r.mVcname.Contains("Implanon - Removal"));
                m_List = new System.Collections.ObjectModel.ObservableCollection<FP_DataModel.MethodList>(lgMeth);
            }
            else
            {

                // Outside the long-category case, every remaining method except the two Implanon
                // rows is shown. This also applies to the long category when main.FlagIsDaily_log
                // is true.
                m_List2.RemoveAll(r => r.mVcname.Contains("Implanon - Insertion"));
                m_List2.RemoveAll(r => r.mVcname.Contains("Implanon - Removal"));
                m_List = new System.Collections.ObjectModel.ObservableCollection<FP_DataModel.MethodList>(m_List2);
            }


            // With the page itself as DataContext, bindings can resolve m_List and m_List2 by
            // property name.
            this.DataContext = this;

            // Publishes the list control through the static llview so code outside this page can
            // reach it.
            llview = listView;

        }

        /// <summary>
        /// Repeats the constructor's query and filters each time the grid loads, so a return to
        /// this page reflects the current Page2 and Page5 choices and the flag on main.
        /// </summary>
        private void Grid_Loaded(object sender, RoutedEventArgs e)
        {
            m_List = new System.Collections.ObjectModel.ObservableCollection<FP_DataModel.MethodList>();
            m_List2 = mySqliteHelper.get_MethodList();
            if (FP_DataModel.Daily_log.Page2_radioSelection.Equals(1))
            {
                m_List2.RemoveAll(r => r.mVcname.Contains("Removal"));
            }
            if (FP_DataModel.Daily_log.Page5_selectedValueText == "long" && !main.FlagIsDaily_log)
            {
                var lgMeth = m_List2.Where(x => x.mVcname.Contains("Insertion"));
                m_List2.RemoveAll(r => r.mVcname.Contains("Implanon - Insertion"));
                m_List2.RemoveAll(r => r.mVcname.Contains("Implanon - Removal"));
                 m_List = new System.Collections.ObjectModel.ObservableCollection<FP_DataModel.MethodList>(lgMeth);
            }
            else
            {

                m_List2.RemoveAll(r => r.mVcname.Contains("Implanon - Insertion"));
                m_List2.RemoveAll(r => r.mVcname.Contains("Implanon - Removal"));
                 m_List = new System.Collections.ObjectModel.ObservableCollection<FP_DataModel.MethodList>(m_List2);
            }

            this.DataContext = this;


            llview = listView;
        }

        /// <summary>
        /// Because it is static, it holds the control from whichever FP_6 instance last ran its
        /// constructor, Grid_Loaded or selection handler.
        /// </summary>
        public static ListView llview { get; set; }
        
        private void listView_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // SelectedValuePath is mPkid, so this stores the method's code, not its display name.
            // A cleared selection keeps the stored method; Next checks the selection itself.
            if (listView.SelectedValue == null) return;
            FP_DataModel.Daily_log.Page6_selectedMethod = listView.SelectedValue.ToString();
            llview = listView;
            // A non-null SelectedValue means at least one item is selected, so index 0 is in
            // range; with several selected, the first entry of SelectedItems is used.
            selected_methodCheck = listView.SelectedItems[0].ToString();
        }
    }

    /// <summary>
    ///     Interaction logic for FP_7.xaml
    /// </summary>
    public partial class FP_7 : Page
    {
        public FP_7()
        {
            InitializeComponent();

            
        }

        /// <summary>
        /// Copies the editor's text into Daily_log on each change as raw text, without parsing or a
        /// range check, so an empty or non-numeric entry is stored exactly as typed.
        /// </summary>
        private void TextEdit_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            FP_DataModel.Daily_log.Page7_quantity = QtyTxt.Text;
        }
    }
}
