/*
 * Tests what SharedClass does across both pages. RestoreEverything drops unapplied edits, and
 * DefaultEverything changes only the view models until an apply. loadEverything rereads the files
 * into the pages.
 */
using System.IO;
using Xunit;
using static SomniumConfig.Tests.InstallationFolder;

namespace SomniumConfig.Tests
{
    /// <summary>
    /// What the two settings pages do together through SharedClass.
    /// </summary>
    public class SettingsTests
    {
        [Fact]
        public void BackWithoutApplyingRestoresTheValuesAndLeavesTheFiles()
        {
            using var folder = new InstallationFolder();

            // These edits raise the apply flag but touch no file.
            folder.Graphics.RadioButtonENBInt = 1;
            folder.Graphics.TBResolutionScale = "0.5";
            folder.OptionalMods.CBWildWasteland = true;
            Assert.True(SharedClass.ApplyVisible);
            SharedClass.RestoreEverything();

            // ENB 3 and scale 1.0 come from the seeded Medium preset and display tweaks, the
            // values loaded when the pages were built.
            Assert.Equal(3, folder.Graphics.RadioButtonENBInt);
            Assert.Equal("1.0", folder.Graphics.TBResolutionScale);
            Assert.False(folder.OptionalMods.CBWildWasteland);
            Assert.False(SharedClass.ApplyVisible);
            Assert.Equal(InitialModlist, Modlist());
            Assert.Equal(InitialDisplayTweaks, DisplayTweaks());
        }

        [Fact]
        public void RestoreDefaultsWritesNothingUntilApply()
        {
            using var folder = new InstallationFolder();
            folder.Graphics.RadioButtonENBInt = 1;
            folder.Graphics.RadioButtonVSyncInt = 2;
            folder.OptionalMods.CBAlternateFont = true;
            folder.OptionalMods.RadioButtonIntroInt = 3;
            // Applying first makes the files differ from the defaults, so the later check shows
            // that DefaultEverything wrote nothing.
            SharedClass.ApplyEverything();
            string modlist = Modlist();

            SharedClass.DefaultEverything();

            // The defaults here are ENB 3, vsync 1, font off and intro 1. The apply flag goes up
            // while the mod list stays as last applied.
            Assert.Equal(3, folder.Graphics.RadioButtonENBInt);
            Assert.Equal(1, folder.Graphics.RadioButtonVSyncInt);
            Assert.False(folder.OptionalMods.CBAlternateFont);
            Assert.Equal(1, folder.OptionalMods.RadioButtonIntroInt);
            Assert.True(SharedClass.ApplyVisible);
            Assert.Equal(modlist, Modlist());

            SharedClass.ApplyEverything();
            // Only this apply writes the defaults: the Medium preset, font off, the after-temple
            // skip off and vsync false.
            Assert.Contains("+Somnium ENB - Medium", Modlist());
            Assert.Contains("-Alternate Book Font", Modlist());
            Assert.Contains("-Skip Intro SE (after temple)", Modlist());
            Assert.Contains("EnableVSync=false", DisplayTweaks());
        }

        [Fact]
        public void ReloadReadsTheChangedFiles()
        {
            using var folder = new InstallationFolder();
            // As install.bat might leave them: no preset and no quality on, and other values.
            File.WriteAllText(SharedClass.modlistPath, Modlist()
                .Replace("+Somnium ENB - Medium", "-Somnium ENB - Medium")
                .Replace("+Somnium DynDOLOD Output - High", "-Somnium DynDOLOD Output - High")
                .Replace("-German Voice Files", "+German Voice Files")
                .Replace("+Better Third Person Selection - BTPS", "-Better Third Person Selection - BTPS"));
            // This file has no [Render] header, and the reload still reads its values.
            File.WriteAllText(SharedClass.SSEDisplayTweaksPath, "Resolution=3440x1440\nResolutionScale=0.75\nBorderless=false\nEnableVSync=true\n");
            File.WriteAllText(SharedClass.PapyrusTweaksPath, "bRunScriptsOnMainThreadOnly=true\n");

            SharedClass.loadEverything();

            // With no ENB preset on, the page reads 0, and with no DynDOLOD output on, it reads
            // -1. Borderless false maps to 1 and vsync true to 2.
            Assert.Equal(0, folder.Graphics.RadioButtonENBInt);
            Assert.Equal(-1, folder.Graphics.RadioButtonQualityInt);
            Assert.Equal(1, folder.Graphics.RadioButtonBorderlessInt);
            Assert.Equal(2, folder.Graphics.RadioButtonVSyncInt);
            Assert.Equal(3440, folder.Graphics.TBResolutionWidth);
            Assert.Equal(1440, folder.Graphics.TBResolutionHeight);
            Assert.Equal("0.75", folder.Graphics.TBResolutionScale);
            Assert.True(folder.OptionalMods.CBGermanVoices);
            // A disabled BTPS reads back as third person on, the inverse mapping, and the Papyrus
            // true sets Experimental.
            Assert.True(folder.OptionalMods.CBThirdPerson);
            Assert.True(folder.OptionalMods.CBExperimental);
            // Values just loaded from disk leave nothing to apply.
            Assert.False(SharedClass.ApplyVisible);
        }
    }
}
