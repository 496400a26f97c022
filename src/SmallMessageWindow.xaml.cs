using System.Windows;
using SomniumConfig.ViewModels;

namespace SomniumConfig
{
    /// <summary>
    /// A yes/no question. ShowDialog returns true for the first button and false for the second.
    /// </summary>
    public partial class SmallMessageWindow : Window
    {
        public SmallMessageWindow(string title, string desc, string buttonYes, string buttonNo)
        {
            InitializeComponent();
            DataContext = new ViewModelSmallMessageWindow
            {
                smw = this,
                MessageTitle = title,
                MessageDesc = desc,
                MessageButtonYes = buttonYes,
                MessageButtonNo = buttonNo
            };
        }
    }
}
