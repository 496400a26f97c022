/*
 * Code-behind for a graphics settings page that filters typed text down to digits and recomputes
 * the shared Apply state each time the page loads.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Automation;
using System.Text.RegularExpressions;

namespace SomniumConfig.Temporal
{
    /// <summary>
    /// Interaction logic for TempViewSettings_Graphics.xaml
    /// </summary>
    public partial class TempViewSettings_Graphics : Page
    {
        public TempViewSettings_Graphics()
        {
            InitializeComponent();
        }

        private void NumberValidationTextBox(object sender, TextCompositionEventArgs e)
        {
            // Handled becomes true when the typed text holds any non-digit, e.g. "4a" or "-"; "42"
            // leaves it false.
            Regex regex = new Regex("[^0-9]+");
            e.Handled = regex.IsMatch(e.Text);
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // Runs on every Loaded event, so the shared Apply state is recomputed each time this
            // page appears.
            SharedClass.UpdateApplyVisibility();
        }

    }
}
