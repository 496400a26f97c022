/*
 * Code-behind for a launcher page; the constructor only loads its XAML, with no further logic.
 */
using System.Windows;
using System.Windows.Controls;
using SomniumConfig;

namespace SomniumConfig.Temporal
{
    /// <summary>
    /// Interaction logic for TemporalViewLauncher.xaml
    /// </summary>
    public partial class TemporalViewLauncher : Page
    {
        public TemporalViewLauncher()
        {
            InitializeComponent();
        }
    }

}
