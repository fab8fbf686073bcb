using System.Windows;
using System.Windows.Controls;

namespace GeographicRepresentation.UILib.View
{
    /// <summary>
    /// Interaction logic for SelectedObjectView.xaml
    /// </summary>
    public partial class SelectedObjectView : Grid
    {
        /// <summary>
        /// Sets up the empty grid declared in its XAML.
        /// </summary>
        public SelectedObjectView()
        {
            // Required to initialize variables
            InitializeComponent();
        }
    }
}
