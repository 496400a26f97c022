/*
 * Tests how ApplyEverything writes the optional-mods page. The intro radio choice sets two Skip
 * Intro lines, and the checkboxes set the mod list and the Papyrus tweaks file.
 */
using System.IO;
using Xunit;
using static SomniumConfig.Tests.InstallationFolder;

namespace SomniumConfig.Tests
{
    public class OptionalModsTests
    {
        [Fact]
        public void ApplyWritesEachIntroChoice()
        {
            using var folder = new InstallationFolder();

            // In this order each choice changes a line that the one before it wrote.
            foreach (var (choice, before, after) in new[] { (2, "+", "-"), (3, "-", "+"), (1, "-", "-") })
            {
                // Choice 2 enables only the before-temple skip, 3 only the after-temple one, and 1
                // neither.
                folder.OptionalMods.RadioButtonIntroInt = choice;
                SharedClass.ApplyEverything();

                // Each mod name occurs once in the list, so a Contains with its prefix pins that
                // line's state.
                Assert.Contains(before + "Skip Intro SE (before temple)", Modlist());
                Assert.Contains(after + "Skip Intro SE (after temple)", Modlist());
            }
        }

        [Fact]
        public void ApplyWritesTheToggles()
        {
            using var folder = new InstallationFolder();
            var mods = folder.OptionalMods;

            // One German checkbox drives two lines: it enables the German voices and disables the
            // English dialogue fixes.
            mods.CBGermanVoices = true;
            mods.CBThirdPerson = true;
            mods.CBAlternateFont = true;
            mods.CBWildWasteland = true;
            mods.CBExperimental = true;
            SharedClass.ApplyEverything();

            Assert.Contains("+German Voice Files", Modlist());
            Assert.Contains("-English Dialogue Fixes", Modlist());
            // Third person is inverted: on disables BTPS.
            Assert.Contains("-Better Third Person Selection - BTPS", Modlist());
            Assert.Contains("+Alternate Book Font", Modlist());
            Assert.Contains("+Wild Wasteland", Modlist());
            // Experimental sets the one Papyrus line to true, and the file holds nothing else.
            Assert.Equal("bRunScriptsOnMainThreadOnly=true\n", File.ReadAllText(SharedClass.PapyrusTweaksPath));

            // The font and Wild Wasteland toggles stay on. The three cleared toggles each flip
            // their lines back.
            mods.CBGermanVoices = false;
            mods.CBThirdPerson = false;
            mods.CBExperimental = false;
            SharedClass.ApplyEverything();

            Assert.Contains("-German Voice Files", Modlist());
            Assert.Contains("+English Dialogue Fixes", Modlist());
            Assert.Contains("+Better Third Person Selection - BTPS", Modlist());
            Assert.Equal("bRunScriptsOnMainThreadOnly=false\n", File.ReadAllText(SharedClass.PapyrusTweaksPath));
        }
    }
}
