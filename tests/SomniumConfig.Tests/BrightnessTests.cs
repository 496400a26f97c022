/*
 * Tests brightness. The level that updateENBSetting writes is kept and written again by applyENB,
 * and the gray-scale steps stop at 16 and -3.
 */
using System.IO;
using SomniumConfig.ViewModels;
using Xunit;

namespace SomniumConfig.Tests
{
    public class BrightnessTests
    {
        [Fact]
        public void CalibrationWritesTheKeptLevel()
        {
            using var folder = new InstallationFolder();

            // Only the Brightness value changes. The other line and the \n endings stay as seeded.
            SharedClass.updateENBSetting(9);
            Assert.Equal("[COLORCORRECTION]\nSkyBrightness=2\nBrightness=9\n", File.ReadAllText(SharedClass.ENBSettingsPath));

            // The install flow writes the kept level again after install.bat.
            File.WriteAllText(SharedClass.ENBSettingsPath, "Brightness=4\r\nSkyBrightness=2\r\n");
            // The file now says 4 with \r\n endings. applyENB writes back 9 and keeps those
            // endings and the line order.
            SharedClass.applyENB();
            Assert.Equal("Brightness=9\r\nSkyBrightness=2\r\n", File.ReadAllText(SharedClass.ENBSettingsPath));
        }

        [Fact]
        public void GrayScaleStepsStopAtTheirLimits()
        {
            var brightness = new ViewModelSettings_Brightness();

            // The value goes in as a string. At either limit, only the opposite step stays
            // enabled.
            brightness.comSetGrayScale.Execute("16");
            Assert.False(brightness.comGrayScaleUp.CanExecute(null));
            Assert.True(brightness.comGrayScaleDn.CanExecute(null));

            brightness.comSetGrayScale.Execute("-3");
            Assert.False(brightness.comGrayScaleDn.CanExecute(null));
            Assert.True(brightness.comGrayScaleUp.CanExecute(null));
        }
    }
}
