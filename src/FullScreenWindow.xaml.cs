using System.Windows;
using SomniumConfig.ViewModels;

namespace SomniumConfig
{
    /// <summary>
    /// Full-screen brightness calibration. ShowDialog returns true after Apply and false after
    /// Back.
    /// </summary>
    public partial class FullScreenWindow : Window
    {
        public FullScreenWindow()
        {
            InitializeComponent();
            DataContext = new ViewModelSettings_Brightness { fullScreenWindow = this };
        }
    }
}
