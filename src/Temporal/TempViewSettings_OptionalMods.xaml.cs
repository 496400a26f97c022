/*
 * Code-behind for the optional-mods page; besides loading its XAML, it only asks SharedClass to
 * recompute Apply visibility.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Automation;

namespace SomniumConfig.Temporal
{
    /// <summary>
    /// Interaction logic for TempViewSettings_OptionalMods.xaml
    /// </summary>
    public partial class TempViewSettings_OptionalMods : Page
    {
        public TempViewSettings_OptionalMods()
        {
            InitializeComponent();
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded fires each time the page enters the visual tree, not only the first time.
            SharedClass.UpdateApplyVisibility();
        }
    }
}
