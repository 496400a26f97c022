/*
 * Tests the graphics page. ApplyEverything turns its radio buttons and resolution fields into
 * mod-list and display-tweak lines and clears the apply flag. applyAspectRatio picks the wide-menu
 * mod from the width and height.
 */
using Xunit;
using static SomniumConfig.Tests.InstallationFolder;

namespace SomniumConfig.Tests
{
    public class GraphicsTests
    {
        [Fact]
        public void ApplyWritesEveryChangedSetting()
        {
            using var folder = new InstallationFolder();
            var graphics = folder.Graphics;

            // From the seeded state, ENB 4 enables High and drops Medium, and quality 3 enables
            // the Ultra DynDOLOD output. Borderless 1 writes false and vsync 2 writes true.
            graphics.RadioButtonENBInt = 4;
            graphics.RadioButtonQualityInt = 3;
            graphics.RadioButtonBorderlessInt = 1;
            graphics.RadioButtonVSyncInt = 2;
            graphics.TBResolutionWidth = 2560;
            graphics.TBResolutionHeight = 1440;
            graphics.TBResolutionScale = "0.95";
            Assert.True(SharedClass.ApplyVisible);
            SharedClass.ApplyEverything();

            Assert.Contains("+Somnium ENB - High", Modlist());
            Assert.DoesNotContain("+Somnium ENB - Medium", Modlist());
            Assert.Contains("+Somnium DynDOLOD Output - Ultra", Modlist());
            Assert.DoesNotContain("+Somnium DynDOLOD Output - High", Modlist());
            // The [Render] header and the key order survive; only the values change.
            Assert.Equal("[Render]\nResolution=2560x1440\nResolutionScale=0.95\nBorderless=false\nEnableVSync=true\n", DisplayTweaks());
            Assert.False(SharedClass.ApplyVisible);

            // None (Custom) turns every preset off.
            graphics.RadioButtonENBInt = 0;
            SharedClass.ApplyEverything();
            Assert.DoesNotContain("+Somnium ENB", Modlist());
        }

        [Fact]
        public void AspectRatioPicksTheWideMenus()
        {
            using var folder = new InstallationFolder();

            // Height is still 1080 from the seeded file. So this is 2560x1080, about 2.37:1, which
            // enables only 21x9.
            folder.Graphics.TBResolutionWidth = 2560;
            SharedClass.applyAspectRatio();
            Assert.Contains("+Somnium Menus - 21x9", Modlist());
            Assert.Contains("-Somnium Menus - 32x9", Modlist());

            // At 5120x1440, about 3.56:1, 32x9 is enabled and 21x9 is turned back off.
            folder.Graphics.TBResolutionWidth = 5120;
            folder.Graphics.TBResolutionHeight = 1440;
            SharedClass.applyAspectRatio();
            Assert.Contains("-Somnium Menus - 21x9", Modlist());
            Assert.Contains("+Somnium Menus - 32x9", Modlist());

            // At 1920x1080, which is 16:9, both wide-menu mods are off.
            folder.Graphics.TBResolutionWidth = 1920;
            folder.Graphics.TBResolutionHeight = 1080;
            SharedClass.applyAspectRatio();
            Assert.Contains("-Somnium Menus - 21x9", Modlist());
            Assert.Contains("-Somnium Menus - 32x9", Modlist());
        }
    }
}
