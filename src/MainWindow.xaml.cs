/*
 * Code-behind for the main window, which shows four pages as frames in one horizontal stack panel
 * and moves between them by animating the panel's left margin. NavigateTo disables clicks on every
 * frame, slides the panel, and re-enables only the target frame when the slide completes. The
 * constructor sets the thread cultures, stores the window in SharedClass, and stops with a message
 * if Mod Organizer 2 is running. Buttons whose Tag holds a path or link open it through the shell.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace SomniumConfig
{
	public partial class MainWindow : Window
	{
		/// <summary>
		/// Index of the last page reached; it changes only when a slide completes, so the page
		/// sound plays whenever pageToGo differs from it.
		/// </summary>
		private int actualPage = 0;

		public void NavigateTo(int pageToGo)
		{
            // Clicks stay blocked until the slide ends; a pageToGo outside 0 to 3 leaves every
            // frame disabled.
            InstallFrame.IsHitTestVisible = false;
            LauncherFrame.IsHitTestVisible = false;
			SettingsGraphicsFrame.IsHitTestVisible = false;
			SettingsOptionalModsFrame.IsHitTestVisible = false;
            if (actualPage != pageToGo)
                SharedClass.PlaySound(soundEnum.page);
            EventHandler handler = (s, a) =>
			{
				switch (pageToGo)
				{
					case 0: InstallFrame.IsHitTestVisible = true; break;
                    case 1: LauncherFrame.IsHitTestVisible = true; break;
					case 2: SettingsGraphicsFrame.IsHitTestVisible = true; break;
					case 3: SettingsOptionalModsFrame.IsHitTestVisible = true; break;
                }
				actualPage = pageToGo;
			};

            // Each frame is 637 wide, so page N sits at a left margin of -N*637: page 2 is at -1274.
            // The target does not depend on where a slide that is still running has got to.
            int targetMargin = -pageToGo * 637;

			// Starting from the panel's current margin lets an interrupted slide continue from
			// wherever it stopped.
			ThicknessAnimation animation = CreateThicknessAnimation(animatedStackPanel.Margin,
				new Thickness(targetMargin, 0, 0, 0), handler);
	
			animatedStackPanel.BeginAnimation(FrameworkElement.MarginProperty, animation);
		}

		private readonly Duration _animationDuration = new Duration(TimeSpan.FromSeconds(0.9));

		public MainWindow()
		{
			InitializeComponent();
            // Interface resources resolve in English, while number and date formatting follow
            // Spanish conventions, such as a decimal comma.
            Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en");
            Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("es");
            SharedClass.thisWindow = this;
            Process[] mo2Instances = Process.GetProcessesByName("ModOrganizer");
			if (mo2Instances.Length > 0)
			{
				MessageBox.Show(
                    "You must close all instances of Mod Organizer 2 before you can proceed.", 
                    "Somnium Config App - By QX");
				// Closing here would make the Show that follows the constructor throw, so the
				// close runs once the window is shown. Returning skips the install check.
				Dispatcher.BeginInvoke(new Action(Close));
				return;
			}
            SharedClass.CheckInstalled();
        }

		private ThicknessAnimation CreateThicknessAnimation(Thickness from, Thickness to,
			EventHandler completedEventHandler)
		{
			// Of the 0.9 s slide, the first 0.27 s speeds up and the last 0.63 s slows down.
			var animation = new ThicknessAnimation(from, to, _animationDuration)
			{
				AccelerationRatio = 0.3,
				DecelerationRatio = 0.7
			};

			if (completedEventHandler != null)
				animation.Completed += completedEventHandler;

			return animation;
		}

        private void Button_HyperlinkOnTag_Click(object sender, RoutedEventArgs e)
        {
            var hyperlink = sender as Button;
            // Nothing happens, and the click stays unhandled, when the Tag is missing or empty.
            if (hyperlink != null && hyperlink.Tag != null && !String.IsNullOrEmpty(hyperlink.Tag.ToString()))
            {
                using Process process = new Process();
                process.StartInfo.FileName = hyperlink.Tag.ToString();
                // Shell execution opens a link or file with its default handler rather than as an
                // executable.
                process.StartInfo.UseShellExecute = true;
                process.Start();
                e.Handled = true;
            }
        }
    }
}
