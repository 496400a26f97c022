/*
 * Runs the first-time install. The install command opens a full-screen dialog, and only when that
 * dialog returns true does it apply ENB, run a batch script from launcher-dat and wait for it, put
 * Credits.txt in place, and then reload settings and recheck the install state through
 * SharedClass. The installing flag is shared by both commands. It stays set for the whole run, and
 * after a success. It is cleared only when the dialog is cancelled or the install throws.
 */
using SomniumConfig.Base;
using System;
using System.Diagnostics;
using System.IO;
using System.Windows;

namespace SomniumConfig.ViewModels
{
    public class ViewModelInstall : ViewModelBase
    {
        bool installing = false;

        public ViewModelInstall()
        {

        }

        public Command comButtonInstallSomnium
        {
            get
            {
                // Each get returns a new Command, but the flag lives on the view model, so the
                // guard works across all of them.
                return new Command(parameter =>
                {
                    if (installing)
                    {
                        return;
                    }

                    installing = true;
                    funcPlayClickSound();
                    FullScreenWindow window = new FullScreenWindow();

                    // ShowDialog returns bool?, so a false or null result both count as cancel and
                    // go to the else branch.
                    if (window.ShowDialog() == true)
                    {
                        
                        SharedClass.applyENB();
                        Process process = new Process();
                        try
                        {
                            process.StartInfo.FileName = @"launcher-dat\install.bat";

                            // Redirecting standard input needs UseShellExecute off. The Credits
                            // paths below are relative, so they resolve against the current
                            // directory.
                            process.StartInfo.UseShellExecute = false;
                            process.StartInfo.RedirectStandardInput = true;

                            process.Start();
                            // This blocks the UI thread until the script ends, so the file steps
                            // and reloads below see what the script left.
                            process.WaitForExit();

                            // Copies the packaged credits file if there is one, over one that an
                            // earlier attempt left; otherwise an empty Credits.txt is created.
                            if (File.Exists(@"launcher-dat\Credits.txt"))
                            {
                                File.Copy(@"launcher-dat\Credits.txt", @"Credits.txt", true);
                            }
                            else
                            {
                                File.Create(@"Credits.txt").Dispose();
                            }
                            
                            SharedClass.sharedSleep(1);
                            SharedClass.loadEverything();
                            SharedClass.applyAspectRatio();
                            SharedClass.CheckInstalled();
                        }
                        catch (Exception ex)
                        {
                            // Any exception in the block ends up here, so its own message is shown.
                            MessageBox.Show(ex.Message, "Install failed");
                            // Clearing the flag only here lets the user retry after a failure.
                            installing = false;
                        }  
                    }
                    else
                    {
                        installing = false;
                    }
                });
            }
        }

        public override Command comButtonExit
        {
            get
            {
                return new Command(parameter =>
                {
                    // While the flag is set, exit does nothing, including after a successful
                    // install.
                    if (installing)
                    {
                        return;
                    }
                    funcPlayClickSound();
                    SharedClass.sharedSleep(1);
                    SharedClass.StaticCloseApplication();
                });
            }
        }

    }
}
