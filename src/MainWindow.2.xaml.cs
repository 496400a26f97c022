// SomniumConfig/MainWindow.xaml.cs
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Diagnostics;
using System.Windows.Input;

namespace SomniumConfig
{
    /// <summary>
    /// Logica di interazione per MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Stays false while the constructor fills the controls from the files; the radio-button,
        /// checkbox and scale-apply handlers check it, so programmatic changes such as setting
        /// IsChecked, which raise Checked events, do not write back to the files.
        /// </summary>
        bool initialized = false;
        /// <summary>
        /// ResolutionScale value as currently written in the ini, kept so the exact text
        /// "ResolutionScale=&lt;value&gt;" can be found and replaced on apply.
        /// </summary>
        string oldResScale = "";
        /// <summary>
        /// Both paths are relative, so they resolve against the process working directory; the
        /// constructor reads both files there and throws if either is missing.
        /// </summary>
        string modlistPath = "files\\profiles\\Somnium\\modlist.txt";
        string SSEDisplayTweaksPath = "files\\mods\\DisplayTweaks-SomniumConfig\\SKSE\\Plugins\\SSEDisplayTweaks.ini";

        public MainWindow()
        {
            InitializeComponent();

            // Any running process with this name stops the window from loading its state: a
            // message is shown, Close is called and the else branch is skipped.
            string processName = "ModOrganizer";
            Process[] p = Process.GetProcessesByName(processName);
            if (p.Length != 0)
            {
                MessageBox.Show("You must close all instances of Mod Organizer 2 before you can proceed.", "Somnium Config App - By EVDEFEN");
                this.Close();
            }
            else
            {
                // Determining the current ENB preset
                string fileText = File.ReadAllText(modlistPath);
                // The mod list is read as text where a leading + marks an entry as selected and -
                // as not; the first matching preset picks the index, and 4 means none of the four
                // is selected.
                if (fileText.Contains("+Somnium ENB - High"))
                {
                    CBENBPreset.SelectedIndex = 0;
                }
                else if (fileText.Contains("+Somnium ENB - Medium"))
                {
                    CBENBPreset.SelectedIndex = 1;
                }
                else if (fileText.Contains("+Somnium ENB - Low"))
                {
                    CBENBPreset.SelectedIndex = 2;
                }
                else if (fileText.Contains("+Somnium ENB - Ultra-Low"))
                {
                    CBENBPreset.SelectedIndex = 3;
                }
                else
                {
                    CBENBPreset.SelectedIndex = 4;
                }

                // Determining the current ENB brightness
                if (fileText.Contains("+Very Bright Lighting"))
                {
                    CBENBBrightness.SelectedIndex = 0;
                }
                else if (fileText.Contains("+Brighter Lighting"))
                {
                    CBENBBrightness.SelectedIndex = 1;
                }
                else
                {
                    // Neither brightness entry selected maps to index 2, the same case that
                    // disables both in ComboBox_ENBBrightness_SelectionChanged.
                    CBENBBrightness.SelectedIndex = 2;
                }

                // Determining the current Distant View quality
                if (fileText.Contains("+Somnium DynDOLOD Output - High"))
                {
                    // If neither distant view entry is selected, no index is set here and the
                    // combo box keeps its default.
                    CBDistantViewQuality.SelectedIndex = 0;
                }
                else if (fileText.Contains("+Somnium DynDOLOD Output - Medium"))
                {
                    CBDistantViewQuality.SelectedIndex = 1;
                }

                // Determining the state of the Wild Wasteland
                CBWildWasteland.IsChecked = fileText.Contains("+Wild Wasteland");

                // Determining if you're using the German voice files
                CBGermanVoiceFiles.IsChecked = fileText.Contains("+German Voice Files");

                //Determining the value of the third person option
                CBThirdPerson.IsChecked = fileText.Contains("-Better Third Person Selection - BTPS");

                // Determining the current intro settings
                if (fileText.Contains("-Skip Intro SE (before temple)"))
                {
                    // Three states from two entries: both disabled selects the full intro; only
                    // the before-temple entry disabled selects skipping the second scene; a
                    // before-temple entry not in - form selects skipping the first scene, whatever
                    // the after-temple entry says.
                    if (fileText.Contains("-Skip Intro SE (after temple)"))
                    {
                        this.RBShowIntro.IsChecked = true;
                    }
                    else
                    {
                        this.RBSkipSecondScene.IsChecked = true;
                    }
                }
                else
                {
                    this.RBSkipFirstScene.IsChecked = true;
                }

                //Determining the alternate font setting
                CBAlternateFont.IsChecked = fileText.Contains("+Alternate Book Font");

                // Finding out resolution for SSEDisplayTweaks.ini
                string iniText = File.ReadAllText(SSEDisplayTweaksPath);

                // Scans line by line; "Resolution=" is tested first but cannot match a
                // "ResolutionScale=" line because the eleventh character differs, and if a key
                // repeats, the last line wins.
                var file = File.ReadAllLines(SSEDisplayTweaksPath);
                foreach (string fileLine in file)
                {
                    if (fileLine.StartsWith("Resolution="))
                    {
                        // Drops the 11 characters of "Resolution=", so "Resolution=1920x1080"
                        // leaves "1920x1080".
                        TBResolution.Text = fileLine.Remove(0, 11);
                    }
                    else if (fileLine.StartsWith("ResolutionScale="))
                    {
                        // Drops the 16 characters of "ResolutionScale=" and remembers the value as
                        // the text to search for on the next apply.
                        oldResScale = fileLine.Remove(0, 16);
                        TBResolutionScale.Text = oldResScale;
                    }
                }

                // Finding out V-Sync For SSEDisplayTweaks.ini
                if (iniText.Contains("EnableVSync=true"))
                {
                    // Any occurrence of "EnableVSync=true" in the file selects index 0; everything
                    // else, including a missing key, selects 1.
                    CBVSync.SelectedIndex = 0;
                }
                else
                {
                    CBVSync.SelectedIndex = 1;
                }

                // Set last, after every control has been populated, so only later user changes
                // write to the files.
                initialized = true;
            }
        }

        private void Button_MenuSettings_Click(object sender, RoutedEventArgs e)
        {
            // Swaps the main button grid for the settings grids; Button_MenuBack_Click reverses
            // exactly these three visibilities.
            GridButtonMenu.Visibility = Visibility.Hidden;
            GridBottomRight.Visibility = Visibility.Visible;
            GridSettingsMenu.Visibility = Visibility.Visible;
        }

        private void Button_MenuBack_Click(object sender, RoutedEventArgs e)
        {
            GridButtonMenu.Visibility = Visibility.Visible;
            GridBottomRight.Visibility = Visibility.Hidden;
            GridSettingsMenu.Visibility = Visibility.Hidden;
        }

        private void RadioButton_ShowIntro_Checked(object sender, RoutedEventArgs e)
        {
            if (initialized == true)
            {
                // Each intro handler writes both entries, so the file ends in the state the
                // constructor maps back to that button whatever the prior state was.
                replaceText(modlistPath, "+Skip Intro SE (before temple)", "-Skip Intro SE (before temple)");
                replaceText(modlistPath, "+Skip Intro SE (after temple)", "-Skip Intro SE (after temple)");
            }
        }

        private void RadioButton_SkipFirstScene_Checked(object sender, RoutedEventArgs e)
        {
            if (initialized == true)
            {
                replaceText(modlistPath, "-Skip Intro SE (before temple)", "+Skip Intro SE (before temple)");
                replaceText(modlistPath, "+Skip Intro SE (after temple)", "-Skip Intro SE (after temple)");
            }
        }

        private void RadioButton_SkipSecondScene_Checked(object sender, RoutedEventArgs e)
        {
            if (initialized == true)
            {
                replaceText(modlistPath, "+Skip Intro SE (before temple)", "-Skip Intro SE (before temple)");
                replaceText(modlistPath, "-Skip Intro SE (after temple)", "+Skip Intro SE (after temple)");
            }
        }

        private void CheckBox_WildWasteland_Clicked(object sender, RoutedEventArgs e)
        {
            if (initialized == true)
            {
                // IsChecked already holds the new value when Click fires, so checked turns the -
                // entry into + and unchecked the reverse.
                if ((sender as CheckBox).IsChecked == true)
                {
                    replaceText(modlistPath, "-Wild Wasteland", "+Wild Wasteland");
                }
                else
                {
                    replaceText(modlistPath, "+Wild Wasteland", "-Wild Wasteland");
                }
            }
        }

        private void CheckBox_GermanVoiceFiles_Clicked(object sender, RoutedEventArgs e)
        {
            if (initialized == true)
            {
                if ((sender as CheckBox).IsChecked == true)
                {
                    replaceText(modlistPath, "-German Voice Files", "+German Voice Files");
                }
                else
                {
                    replaceText(modlistPath, "+German Voice Files", "-German Voice Files");
                }
            }
        }

        private void CheckBox_ThirdPerson_Clicked(object sender, RoutedEventArgs e)
        {
            if (initialized == true)
            {
                if ((sender as CheckBox).IsChecked == true)
                {
                    // Inverted mapping: checking the box disables this entry with - and unchecking
                    // enables it, matching the constructor, which checks the box when the - form
                    // is present.
                    replaceText(modlistPath, "+Better Third Person Selection - BTPS", "-Better Third Person Selection - BTPS");
                }
                else
                {
                    replaceText(modlistPath, "-Better Third Person Selection - BTPS", "+Better Third Person Selection - BTPS");
                }
            }
        }

        private void CheckBox_AlternateFont_Clicked(object sender, RoutedEventArgs e)
        {
            if (initialized == true)
            {
                if ((sender as CheckBox).IsChecked == true)
                {
                    replaceText(modlistPath, "-Alternate Book Font", "+Alternate Book Font");
                }
                else
                {
                    replaceText(modlistPath, "+Alternate Book Font", "-Alternate Book Font");
                }
            }
        }

        private void Button_ChangeResolution_Click(object sender, RoutedEventArgs e)
        {
            InsertResolutionWindows dialog = new InsertResolutionWindows();
            // ShowDialog yields true only after the accept handler sets DialogResult; cancel or
            // closing the dialog yields false and nothing is written.
            bool result = (bool)dialog.ShowDialog();

            if (result == true)
            {
                string newResolution = dialog.widthHeight;
                // Matches the whole current line text, e.g. "Resolution=1920x1080" becomes
                // "Resolution=2560x1440"; TBResolution is updated afterwards so the next change
                // searches for the new value.
                replaceText(SSEDisplayTweaksPath, "Resolution=" + TBResolution.Text, "Resolution=" + newResolution);
                TBResolution.Text = newResolution;
            }
        }

        private void Button_ResolutionScaleApply_Click(object sender, RoutedEventArgs e)
        {
            if (initialized == true)
            {
                // The search key is built from oldResScale, not the box, because the box already
                // holds the new value; oldResScale is then advanced so a second apply finds the
                // line again.
                replaceText(SSEDisplayTweaksPath, "ResolutionScale=" + oldResScale, "ResolutionScale=" + TBResolutionScale.Text);
                oldResScale = TBResolutionScale.Text;
                // Stays disabled until the up or down buttons change the value again.
                ButResScale.IsEnabled = false;
            }
        }

        private void Button_ResScaleUp_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Invariant culture keeps "." as the decimal separator in both parse and output
                // whatever the system culture; decimal keeps two places, so 0.75 becomes "0.80".
                decimal input = decimal.Parse(TBResolutionScale.Text, CultureInfo.InvariantCulture);

                input += 0.05M;

                TBResolutionScale.Text = input.ToString(CultureInfo.InvariantCulture);

                this.ButResScale.IsEnabled = true;
            }
            catch
            {
                // Unparsable text is reset to 0.75 without enabling the apply button, so the reset
                // is not written unless the value is stepped again.
                this.TBResolutionScale.Text = "0.75";
            }
        }

        private void Button_ResScaleDn_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                decimal input = decimal.Parse(TBResolutionScale.Text, CultureInfo.InvariantCulture);

                input -= 0.05M;

                // Floors the value at 0.05, e.g. 0.08 - 0.05 = 0.03 is raised to 0.05, so the
                // scale never reaches zero or below.
                if (input <= 0.05M)
                {
                    input = 0.05M;
                }

                TBResolutionScale.Text = input.ToString(CultureInfo.InvariantCulture);

                this.ButResScale.IsEnabled = true;
            }
            catch
            {
                // Same reset as the up button, again leaving the apply button as it was.
                this.TBResolutionScale.Text = "0.75";
            }
        }

        private void Button_Close_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void Button_Launch_Click(object sender, RoutedEventArgs e)
        {
            Process p = new Process();
            // Starts the executable by relative path with a shortcut argument and then closes this
            // window; with UseShellExecute off, CreateNoWindow keeps a console window from
            // appearing.
            p.StartInfo.FileName = "files\\ModOrganizer.exe";
            p.StartInfo.Arguments = "moshortcut://:Somnium";
            p.StartInfo.RedirectStandardOutput = true;
            p.StartInfo.UseShellExecute = false;
            p.StartInfo.CreateNoWindow = true;
            p.Start();

            this.Close();
        }

        private void ComboBox_ENBPreset_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // All four preset entries are disabled first, then only the selected one is enabled,
            // so at most one stays selected; index 4 leaves all four disabled.
            replaceText(modlistPath, "+Somnium ENB - High", "-Somnium ENB - High");
            replaceText(modlistPath, "+Somnium ENB - Medium", "-Somnium ENB - Medium");
            replaceText(modlistPath, "+Somnium ENB - Low", "-Somnium ENB - Low");
            replaceText(modlistPath, "+Somnium ENB - Ultra-Low", "-Somnium ENB - Ultra-Low");

            switch ((sender as ComboBox).SelectedIndex)
            {
                case 0:
                    replaceText(modlistPath, "-Somnium ENB - High", "+Somnium ENB - High");
                    break;
                case 1:
                    replaceText(modlistPath, "-Somnium ENB - Medium", "+Somnium ENB - Medium");
                    break;
                case 2:
                    replaceText(modlistPath, "-Somnium ENB - Low", "+Somnium ENB - Low");
                    break;
                case 3:
                    replaceText(modlistPath, "-Somnium ENB - Ultra-Low", "+Somnium ENB - Ultra-Low");
                    break;
                case 4:
                    // Turn off
                    break;
            }
        }

        private void ComboBox_ENBBrightness_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The two brightness entries are mutually exclusive: index 0 and 1 each enable one and
            // disable the other, index 2 disables both.
            switch ((sender as ComboBox).SelectedIndex)
            {
                case 0:
                    replaceText(modlistPath, "-Very Bright Lighting", "+Very Bright Lighting");
                    replaceText(modlistPath, "+Brighter Lighting", "-Brighter Lighting");
                    break;
                case 1:
                    replaceText(modlistPath, "+Very Bright Lighting", "-Very Bright Lighting");
                    replaceText(modlistPath, "-Brighter Lighting", "+Brighter Lighting");
                    break;
                case 2:
                    replaceText(modlistPath, "+Very Bright Lighting", "-Very Bright Lighting");
                    replaceText(modlistPath, "+Brighter Lighting", "-Brighter Lighting");
                    break;
            }
        }

        private void ComboBox_ViewDistanceQuality_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Index 0 enables the high output and disables medium, index 1 the reverse; any other
            // index writes nothing.
            switch ((sender as ComboBox).SelectedIndex)
            {
                case 0:
                    replaceText(modlistPath, "-Somnium DynDOLOD Output - High", "+Somnium DynDOLOD Output - High");
                    replaceText(modlistPath, "+Somnium DynDOLOD Output - Medium", "-Somnium DynDOLOD Output - Medium");
                    break;
                case 1:
                    replaceText(modlistPath, "+Somnium DynDOLOD Output - High", "-Somnium DynDOLOD Output - High");
                    replaceText(modlistPath, "-Somnium DynDOLOD Output - Medium", "+Somnium DynDOLOD Output - Medium");
                    break;
            }
        }

        private void ComboBox_VSync_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Swaps the flag text in the ini; if the opposite form is not present, the file
            // content stays the same.
            switch ((sender as ComboBox).SelectedIndex)
            {
                case 0:
                    replaceText(SSEDisplayTweaksPath, "EnableVSync=false", "EnableVSync=true");
                    break;
                case 1:
                    replaceText(SSEDisplayTweaksPath, "EnableVSync=true", "EnableVSync=false");
                    break;
            }
        }

        private void Button_HyperlinkOnTag_Click(object sender, RoutedEventArgs e)
        {
            Button button = sender as Button;

            // The button's Tag holds the target; UseShellExecute hands it to the shell, which
            // opens it with its associated program, such as a browser for a web address.
            if (button != null && !String.IsNullOrEmpty(button.Tag.ToString()))
            {
                Process p = new Process();
                p.StartInfo.FileName = button.Tag.ToString();
                p.StartInfo.UseShellExecute = true;
                p.Start();
                e.Handled = true;
            }
        }

        private bool replaceText(string strPath, string oldText, string newText)
        {
            try
            {
                // Reads the whole file, replaces every occurrence of oldText anywhere in it and
                // writes it back; it returns true even when oldText is absent, any exception
                // yields false, and callers here ignore the result.
                string fileText = File.ReadAllText(strPath);
                fileText = fileText.Replace(oldText, newText);
                File.WriteAllText(strPath, fileText);
                return true;
            }
            catch
            {
                return false;
            }
        }

        private void NumberValidationTextBox(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            // Same digits-only filter as the resolution dialog: setting Handled rejects typed text
            // containing a non-digit.
            Regex regex = new Regex("[^0-9]+");
            e.Handled = regex.IsMatch(e.Text);
        }
    }
}
