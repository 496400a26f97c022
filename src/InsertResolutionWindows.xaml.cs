/*
 * Modal dialog that collects a width and a height from two text boxes and, on accept, joins them
 * into widthHeight, such as "2560" and "1440" giving "2560x1440", for the caller to read once
 * ShowDialog returns true.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows;

namespace SomniumConfig
{
    /// <summary>
    /// Logica di interazione per InsertResolutionWindows.xaml
    /// </summary>
    public partial class InsertResolutionWindows : Window
    {
        public string widthHeight = "";

        public InsertResolutionWindows()
        {
            InitializeComponent();
        }

        private void Button_Cancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }

        private void Button_Accept_Click(object sender, RoutedEventArgs e)
        {
            widthHeight = TBWidth.Text.Trim() + "x" + TBHeight.Text.Trim();

            this.DialogResult = true;
        }

        private void NumberValidationTextBox(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            Regex regex = new Regex("[^0-9]+");
            // Setting Handled rejects the typed text, so a non-digit such as "." never reaches the
            // box.
            e.Handled = regex.IsMatch(e.Text);
        }
    }
}
