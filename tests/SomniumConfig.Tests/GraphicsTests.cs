using System.IO;
using SomniumConfig.ViewModels;
using Xunit;

namespace SomniumConfig.Tests
{
    public class GraphicsTests
    {
        [Fact]
        public void ApplyWritesTheChangedPresetAndVSync()
        {
            using var folder = new InstallationFolder();
            var graphics = new ViewModelSettings_Graphics();
            new ViewModelSettings_OptionalMods();

            graphics.RadioButtonENBInt = 4;
            graphics.RadioButtonVSyncInt = 2;
            SharedClass.ApplyEverything();

            string modlist = File.ReadAllText(SharedClass.modlistPath);
            Assert.Contains("+Somnium ENB - High", modlist);
            Assert.Contains("-Somnium ENB - Medium", modlist);
            Assert.Contains("EnableVSync=true", File.ReadAllText(SharedClass.SSEDisplayTweaksPath));
        }
    }
}
