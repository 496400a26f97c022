/*
 * Backs the launcher page. The constructor hooks a message box to MediaFailed on two players held
 * statically on SharedClass, and sets the page player's volume. Launch plays a sound and starts a
 * command shell with redirected input. It then types commands that change into the files folder
 * and start modorganizer.exe with a shortcut argument. After that it waits for the shell to exit
 * and closes the application. Settings navigates to page 2.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Media;
using SomniumConfig.Base;

namespace SomniumConfig.ViewModels
{
    public class ViewModelLauncher : ViewModelBase
    {
        public ViewModelLauncher()
        {
            // The players belong to SharedClass and not to this view model, so these handlers stay
            // attached to shared objects.
            SharedClass.pagePlayer.MediaFailed += new EventHandler<ExceptionEventArgs>((object o, ExceptionEventArgs args) => { System.Windows.MessageBox.Show("Media Failed!!"); });
            SharedClass.pagePlayer.Volume = 0.25;
            SharedClass.clickPlayer.MediaFailed += new EventHandler<ExceptionEventArgs>((object o, ExceptionEventArgs args) => { System.Windows.MessageBox.Show("Media Failed!!"); });
        }

        public Command comButtonLaunch
        {
            get
            {
                return new Command(parameter =>
                {
                    SharedClass.PlaySound(soundEnum.launch);
                    SharedClass.sharedSleep(1);
                    Process process = new Process();
                    try
                    {
                        // The shell reads the lines written below from its redirected input, and
                        // the final "exit" makes it end so WaitForExit can return.
                        process.StartInfo.FileName = "cmd";
                        process.StartInfo.UseShellExecute = false;
                        process.StartInfo.RedirectStandardInput = true;

                        process.Start();
                        process.StandardInput.WriteLine("cd files");
                        process.StandardInput.WriteLine("modorganizer.exe moshortcut://:Somnium");
                        process.StandardInput.WriteLine("exit");
                        process.WaitForExit();
                        // Reached only after the shell has exited, and only if nothing above
                        // threw.
                        SharedClass.StaticCloseApplication();

                    }
                    catch
                    {
                        // WorkingDirectory is never set here, so the text shows only "cmd". Any
                        // exception in the block lands here, not only a missing file.
                        MessageBox.Show($"File not found:\n{process.StartInfo.WorkingDirectory + process.StartInfo.FileName}", "File not found");
                    }
                });
            }
        }

        public Command comButtonSettings
        {
            get
            {
                return new Command(parameter =>
                {
                    SharedClass.thisWindow.NavigateTo(2);
                });
            }
        }
    }
}
