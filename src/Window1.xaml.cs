/*
 * Switches between the views held in the ViewSource CollectionViewSource. Each page button calls
 * MoveView with a fixed index, and MoveView walks the current item there one position at a time,
 * playing a slide storyboard on the viewer for every step.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media.Animation;
namespace zalvovik
{
    public partial class Window1
    {
        public Window1()
        {
            InitializeComponent();
        }

        private void btnThirdPage_Click(object sender, RoutedEventArgs e)
        {
            MoveView( 2);
        }

        private void btnSecondPage_Click(object sender, RoutedEventArgs e)
        {
            MoveView(1);
        }

        private void btnFirstPage_Click(object sender, RoutedEventArgs e)
        {
            MoveView( 0);
        }

        /// <summary>
        /// Going from position 0 to 2 starts slideLeftToRight twice and calls MoveCurrentToNext
        /// twice; going from 2 to 0 does the same with slideRightToLeft and MoveCurrentToPrevious.
        /// When the target equals the current position, neither loop runs and nothing moves.
        /// </summary>
        private void MoveView(int TargetViewIndex)
        {
            var collectionViewSource = (CollectionViewSource) Resources["ViewSource"];
            // The first slide starts from where the view stands; each further slide of the same
            // move is composed onto it, so the offsets add up instead of replacing each other.
            var handoff = HandoffBehavior.SnapshotAndReplace;
            if (collectionViewSource.View.CurrentPosition > TargetViewIndex)
            {
                // The loop counter only counts the steps; the view itself is moved by
                // MoveCurrentToPrevious on each pass.
                for (var i = collectionViewSource.View.CurrentPosition; i > TargetViewIndex; i--)
                {
                    viewer.BeginStoryboard((Storyboard) Resources["slideRightToLeft"], handoff);
                    handoff = HandoffBehavior.Compose;
                    collectionViewSource.View.MoveCurrentToPrevious();
                }
            }
            else
            {
                for (var i = collectionViewSource.View.CurrentPosition; i < TargetViewIndex; i++)
                {
                    viewer.BeginStoryboard((Storyboard) Resources["slideLeftToRight"], handoff);
                    handoff = HandoffBehavior.Compose;
                    collectionViewSource.View.MoveCurrentToNext();
                }
            }
        }
        
    }
}
