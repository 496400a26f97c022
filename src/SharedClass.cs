using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows;
using System.Windows.Media;
using SomniumConfig.ViewModels;

namespace SomniumConfig
{
    /// <summary>
    /// State and file logic shared by the window and the pages. The paths are relative, so they
    /// resolve against the installation folder that the program is started from.
    /// </summary>
    public static class SharedClass
    {
        public static string modlistPath = "files\\profiles\\Somnium\\modlist.txt";
        public static string SSEDisplayTweaksPath = "files\\mods\\DisplayTweaks-SomniumConfig\\SKSE\\Plugins\\SSEDisplayTweaks.ini";
        public static string PapyrusTweaksPath = "files\\mods\\PapyrusTweaks-SomniumConfig\\SKSE\\Plugins\\PapyrusTweaks.ini";
        public static string ENBSettingsPath = "files\\mods\\ENB-SomniumConfig\\Root\\enbseries.ini";

        public static MainWindow thisWindow;
        /// <summary>
        /// Set by the page view models' constructors; either may still be null while the other
        /// loads.
        /// </summary>
        public static ViewModelSettings_Graphics graphicsPage;
        public static ViewModelSettings_OptionalMods gameplayPage;

        /// <summary>
        /// The level that the brightness calibration chose, kept for applyENB.
        /// </summary>
        static int ENBBrightness;

        static MediaPlayer _pagePlayer;
        static MediaPlayer _clickPlayer;
        // Created on first use, so the file logic runs without a media player.
        public static MediaPlayer pagePlayer => _pagePlayer ??= new MediaPlayer();
        public static MediaPlayer clickPlayer => _clickPlayer ??= new MediaPlayer();

        /// <summary>
        /// True when either settings page differs from its snapshot.
        /// </summary>
        public static bool ApplyVisible => !(graphicsPage?.graphicsPristine ?? true) || !(gameplayPage?.gameplayPristine ?? true);

        public static void UpdateApplyVisibility()
        {
            graphicsPage?.updateApplyVisibility();
            gameplayPage?.updateApplyVisibility();
        }

        public static void ApplyEverything()
        {
            graphicsPage.graphicsApplied();
            gameplayPage.gameplayApplied();
            UpdateApplyVisibility();
        }

        public static void RestoreEverything()
        {
            graphicsPage.graphicsRestore();
            gameplayPage.gameplayRestore();
            UpdateApplyVisibility();
        }

        public static void DefaultEverything()
        {
            graphicsPage.graphicsDefaults();
            gameplayPage.gameplayDefaults();
            UpdateApplyVisibility();
        }

        public static void loadEverything()
        {
            graphicsPage.loadGraphics();
            gameplayPage.loadGameplay();
            UpdateApplyVisibility();
        }

        public static void applyAspectRatio()
        {
            graphicsPage.graphicsAspectRatio();
        }

        /// <summary>
        /// The install flow leaves Credits.txt behind, so its presence means installed.
        /// </summary>
        public static void CheckInstalled()
        {
            thisWindow.NavigateTo(File.Exists("Credits.txt") ? 1 : 0);
        }

        public static void updateENBSetting(int level)
        {
            ENBBrightness = level;
            applyENB();
        }

        /// <summary>
        /// Writes the kept level into the line that starts with "Brightness=", leaving keys such
        /// as "SkyBrightness=" alone.
        /// </summary>
        public static void applyENB()
        {
            string fileText = File.ReadAllText(ENBSettingsPath);
            File.WriteAllText(ENBSettingsPath, Regex.Replace(fileText, "(?m)^Brightness=[^\r\n]*", "Brightness=" + ENBBrightness));
        }

        /// <summary>
        /// Blocks so that a sound can finish before a close or a navigation.
        /// </summary>
        public static void sharedSleep(int seconds)
        {
            Thread.Sleep(seconds * 1000);
        }

        public static void StaticCloseApplication()
        {
            Application.Current.Shutdown();
        }

        public static void PlaySound(soundEnum sound)
        {
            MediaPlayer player = sound == soundEnum.page ? pagePlayer : clickPlayer;
            player.Open(new Uri(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sounds", sound + ".wav")));
            player.Play();
        }

        /// <summary>
        /// Replaces every occurrence in the whole file; if oldText is absent, the file is rewritten
        /// unchanged. Any exception returns false, and no caller here reads the result.
        /// </summary>
        public static bool replaceText(string strPath, string oldText, string newText)
        {
            try
            {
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
    }
}
