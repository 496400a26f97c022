/*
 * Gives each test a fresh installation in a temporary directory and returns the process to its old
 * directory afterwards. A test builds one with using, then changes the view models or files. It
 * calls SharedClass and reads the files back through Modlist and DisplayTweaks.
 */
using System;
using System.IO;
using SomniumConfig.ViewModels;
using Xunit;

// The tests share the current directory and SharedClass, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SomniumConfig.Tests
{
    /// <summary>
    /// A temporary installation folder, made the current directory, holding the files at
    /// SharedClass's paths, with both settings pages loaded from it as the window loads them.
    /// </summary>
    public class InstallationFolder : IDisposable
    {
        /// <summary>
        /// A line starts with + when the mod is on and - when it is off. One ENB preset (Medium)
        /// and one DynDOLOD output (High) are on, which the settings tests read back as ENB 3.
        /// </summary>
        public const string InitialModlist =
            "-Somnium ENB - High\n+Somnium ENB - Medium\n-Somnium ENB - Low\n-Somnium ENB - Ultra-Low\n" +
            "-Somnium DynDOLOD Output - Medium\n+Somnium DynDOLOD Output - High\n-Somnium DynDOLOD Output - Ultra\n" +
            "-Somnium Menus - 21x9\n-Somnium Menus - 32x9\n" +
            "-Wild Wasteland\n-German Voice Files\n+English Dialogue Fixes\n+Better Third Person Selection - BTPS\n" +
            "-Alternate Book Font\n-Skip Intro SE (before temple)\n-Skip Intro SE (after temple)\n";
        public const string InitialDisplayTweaks = "[Render]\nResolution=1920x1080\nResolutionScale=1.0\nBorderless=true\nEnableVSync=false\n";

        readonly string previous = Directory.GetCurrentDirectory();
        readonly string folder = Directory.CreateTempSubdirectory("somnium").FullName;
        public readonly ViewModelSettings_Graphics Graphics;
        public readonly ViewModelSettings_OptionalMods OptionalMods;

        public InstallationFolder()
        {
            // The directory changes before any write, so paths relative to it land inside the
            // temporary folder.
            Directory.SetCurrentDirectory(folder);
            File.WriteAllText(SharedClass.modlistPath, InitialModlist);
            File.WriteAllText(SharedClass.SSEDisplayTweaksPath, InitialDisplayTweaks);
            File.WriteAllText(SharedClass.PapyrusTweaksPath, "bRunScriptsOnMainThreadOnly=false\n");
            File.WriteAllText(SharedClass.ENBSettingsPath, "[COLORCORRECTION]\nSkyBrightness=2\nBrightness=4\n");
            // Both pages are built only after all four files exist.
            Graphics = new ViewModelSettings_Graphics();
            OptionalMods = new ViewModelSettings_OptionalMods();
        }

        /// <summary>
        /// These read fresh on every call, so each assertion sees the latest write.
        /// </summary>
        public static string Modlist() => File.ReadAllText(SharedClass.modlistPath);
        public static string DisplayTweaks() => File.ReadAllText(SharedClass.SSEDisplayTweaksPath);

        public void Dispose()
        {
            // The old directory comes back first, so the folder is no longer current when it is
            // deleted with its contents.
            Directory.SetCurrentDirectory(previous);
            Directory.Delete(folder, true);
        }
    }
}
