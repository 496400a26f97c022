/*
 * Code-behind for an install page; the constructor only loads its XAML, with no logic of its own.
 */
using System.Windows;
using System.Windows.Controls;
using SomniumConfig;

namespace SomniumConfig.Temporal
{
    /// <summary>
    /// Interaction logic for TemporalViewInstall.xaml
    /// </summary>
    public partial class TemporalViewInstall : Page
    {
        public TemporalViewInstall()
        {
            InitializeComponent();
        }
    }

}
