/*
 * Backs the graphics settings page. On construction it registers itself as
 * SharedClass.graphicsPage, then reads the mod list and the SSE Display Tweaks file into bound
 * properties. Each value it loads is also kept in an "old" field. The setters notify and call
 * SharedClass.UpdateApplyVisibility. graphicsApplied writes changes back by replacing text built
 * from the old values, toggles mods, and then copies the current values into the old fields.
 * graphicsRestore copies the old values back. The old fields must match the file text for the
 * replacements to find anything.
 */
using System;
using System.IO;
using System.Windows;
using SomniumConfig.Base;

namespace SomniumConfig.ViewModels
{
    public class ViewModelSettings_Graphics : ViewModelBase
    {
        public ViewModelSettings_Graphics()
        {
            // Assigned before loadGraphics, because the setters it runs already call
            // SharedClass.UpdateApplyVisibility.
            SharedClass.graphicsPage = this;
            loadGraphics();
        }

        /// <summary>
        /// These hold the last loaded or applied values. graphicsApplied also uses them as the
        /// search text in the display file.
        /// </summary>
        int oldENBInt;
        int oldQualityInt;
        int oldVSyncInt;
        int oldBorderlessInt;
        int oldResolutionWidth;
        int oldResolutionHeight;
        string oldResScale;

        /// <summary>
        /// True only when all seven pairs match. If no ResolutionScale line was found, oldResScale
        /// stays null while TBResolutionScale is "", so this is false.
        /// </summary>
        public bool graphicsPristine
        {
            get
            {
                return (oldENBInt == RadioButtonENBInt) && (oldQualityInt == RadioButtonQualityInt) && (oldBorderlessInt == RadioButtonBorderlessInt) && (oldVSyncInt == RadioButtonVSyncInt) && (oldResolutionWidth == TBResolutionWidth) && (oldResolutionHeight == TBResolutionHeight) && (oldResScale == TBResolutionScale);
            }
        }

        /// <summary>
        /// Reads a flag kept in SharedClass. updateApplyVisibility is how the page learns it has
        /// changed.
        /// </summary>
        public bool showApply
        {
            get
            {
                return SharedClass.ApplyVisible;
            }
        }

        int _TBResolutionWidth = 0;
        public int TBResolutionWidth
        {
            get { return _TBResolutionWidth; }
            set
            {
                // Assigning the same value raises nothing, and neither does it call
                // UpdateApplyVisibility. All the setters below follow this rule.
                if (_TBResolutionWidth != value)
                {
                    _TBResolutionWidth = value;
                    OnPropertyChanged("TBResolutionWidth");
                    SharedClass.UpdateApplyVisibility();
                }
            }
        }

        int _TBResolutionHeight = 0;
        public int TBResolutionHeight
        {
            get { return _TBResolutionHeight; }
            set
            {
                if (_TBResolutionHeight != value)
                {
                    _TBResolutionHeight = value;
                    OnPropertyChanged("TBResolutionHeight");
                    SharedClass.UpdateApplyVisibility();
                }
            }
        }

        string _TBResolutionScale = "";
        public string TBResolutionScale
        {
            get { return _TBResolutionScale; }
            set
            {
                if (_TBResolutionScale != value)
                {
                    _TBResolutionScale = value;
                    OnPropertyChanged("TBResolutionScale");
                    SharedClass.UpdateApplyVisibility();
                }
            }
        }

        /// <summary>
        /// These starting values of 1 are replaced by loadGraphics in the constructor.
        /// </summary>
        int _RadioButtonENBInt = 1;
        public int RadioButtonENBInt
        {
            get { return _RadioButtonENBInt; }
            set
            {
                if (_RadioButtonENBInt != value)
                {
                    _RadioButtonENBInt = value;
                    OnPropertyChanged("RadioButtonENBInt");
                    SharedClass.UpdateApplyVisibility();
                }
            }
        }

        int _RadioButtonQualityInt = 1;
        public int RadioButtonQualityInt
        {
            get { return _RadioButtonQualityInt; }
            set
            {
                if (_RadioButtonQualityInt != value)
                {
                    _RadioButtonQualityInt = value;
                    OnPropertyChanged("RadioButtonQualityInt");
                    SharedClass.UpdateApplyVisibility();
                }
            }
        }

        int _RadioButtonBorderlessInt = 1;
        public int RadioButtonBorderlessInt
        {
            get { return _RadioButtonBorderlessInt; }
            set
            {
                if (_RadioButtonBorderlessInt != value)
                {
                    _RadioButtonBorderlessInt = value;
                    OnPropertyChanged("RadioButtonBorderlessInt");
                    SharedClass.UpdateApplyVisibility();
                }
            }
        }

        int _RadioButtonVSyncInt = 1;
        public int RadioButtonVSyncInt
        {
            get { return _RadioButtonVSyncInt; }
            set
            {
                if (_RadioButtonVSyncInt != value)
                {
                    _RadioButtonVSyncInt = value;
                    OnPropertyChanged("RadioButtonVSyncInt");
                    SharedClass.UpdateApplyVisibility();
                }
            }
        }

        public Command comGameplayPage
        {
            get
            {
                return new Command(parameter =>
                {
                    SharedClass.thisWindow.NavigateTo(3);
                });
            }
        }

        public Command comResScale
        {
            get
            {
                return new Command(parameter =>
                {
                    try
                    {
                        // The scale is parsed with "." as separator and moves in 0.05 steps, never
                        // below 0.05. For example, "1.0" Up gives 1.05, and "0.03" or "0.08" Down
                        // gives 0.05.
                        decimal tempnum = decimal.Parse(TBResolutionScale, System.Globalization.CultureInfo.InvariantCulture);
                        if (parameter.ToString() == "Up")
                        {
                            funcPlayClickSound();
                            tempnum += 0.05m;
                        }
                        else
                        {
                            // Here the clamp branch plays no sound, so pressing Down at the floor
                            // is silent.
                            if (tempnum - 0.05m < 0.05m)
                            {
                                tempnum = 0.05m;
                            }
                            else
                            {
                                funcPlayClickSound();
                                tempnum -= 0.05m;
                            }
                        }
                        
                        // decimal.ToString uses the current culture and can print "1,05". The
                        // Replace turns it back into "1.05", so the invariant parse above reads it
                        // next time.
                        TBResolutionScale = tempnum.ToString();
                        TBResolutionScale = TBResolutionScale.Replace(",", ".");
                    }
                    catch
                    {
                        // A parse failure, such as an empty scale when no line was loaded, leaves
                        // the value unchanged.
                        MessageBox.Show("What!");
                    }
                });
            }
        }

        public Command comENBPreset
        {
            get
            {
                return new Command(parameter =>
                {

                    // Called before the assignment, so it receives the value that is still
                    // selected along with the new parameter.
                    funcPlayClickSound(parameter, RadioButtonENBInt);
                    // The parameter must be an integer string. The same holds for the three radio
                    // commands below.
                    RadioButtonENBInt = Int32.Parse((string)parameter);

                });
            }
        }

        public Command comQuality
        {
            get
            {
                return new Command(parameter =>
                {
                    funcPlayClickSound(parameter, RadioButtonQualityInt);
                    RadioButtonQualityInt = Int32.Parse((string)parameter);
                });
            }
        }
        public Command comBorderless
        {
            get
            {
                return new Command(parameter =>
                {
                    funcPlayClickSound(parameter, RadioButtonBorderlessInt);
                    RadioButtonBorderlessInt = Int32.Parse((string)parameter);
                });
            }
        }
        public Command comVSync
        {
            get
            {
                return new Command(parameter =>
                {
                    funcPlayClickSound(parameter, RadioButtonVSyncInt);
                    RadioButtonVSyncInt = Int32.Parse((string)parameter);

                });
            }
        }

        public Command comCalibrateBrightness
        {
            get
            {
                return new Command(parameter =>
                {
                    funcPlayClickSound();
                    FullScreenWindow window = new FullScreenWindow();
                    // The dialog's result is not used here.
                    window.ShowDialog();
                });
            }
        }

      

        public Command comButtonBack
        {
            get
            {
                return new Command(parameter =>
                {
                    // showApply serves as the unsaved-changes signal for the confirmation below.
                    if (showApply)
                    {
                        SmallMessageWindow window = new SmallMessageWindow("Restore Settings", "Return without applying settings?", "Stay", "Return");
                        // The cast to bool throws on a null result. On false, everything is
                        // restored and the page leaves to page 1. On true, the user stays on this
                        // page.
                        if (!(bool)window.ShowDialog())
                        {
                            SharedClass.RestoreEverything();
                            SharedClass.thisWindow.NavigateTo(1);
                        }
                    }
                    else
                    {
                        SharedClass.thisWindow.NavigateTo(1);
                    }
                });
            }
        }

        
        public Command comButtonApply
        {
            get
            {
                return new Command(parameter =>
                {
                    funcPlayClickSound();
                    SharedClass.ApplyEverything();
                });
            }
        }
        public void loadGraphics()
        {
            // Either read throws if its file is missing, and here that happens inside the
            // constructor.
            string tempModFile = File.ReadAllText(SharedClass.modlistPath);
            string tempFile = File.ReadAllText(SharedClass.SSEDisplayTweaksPath);

            //ENB Presets
            if (tempModFile.Contains("+Somnium ENB - High"))
            {
                oldENBInt = RadioButtonENBInt = 4;
            }
            else if (tempModFile.Contains("+Somnium ENB - Medium"))
            {
                oldENBInt = RadioButtonENBInt = 3;
            }
            else if (tempModFile.Contains("+Somnium ENB - Low"))
            {
                oldENBInt = RadioButtonENBInt = 2;
            }
            else if (tempModFile.Contains("+Somnium ENB - Ultra-Low"))
            {
                oldENBInt = RadioButtonENBInt = 1;
            }
            else
            {
                oldENBInt = RadioButtonENBInt = 0;
            }

            //Quality
            if (tempModFile.Contains("+Somnium DynDOLOD Output - High"))
            {
                oldQualityInt = RadioButtonQualityInt = 2;

            }
            else if (tempModFile.Contains("+Somnium DynDOLOD Output - Medium"))
            {
                oldQualityInt = RadioButtonQualityInt = 1;
            }
            else if (tempModFile.Contains("+Somnium DynDOLOD Output - Ultra"))
            {
                oldQualityInt = RadioButtonQualityInt = 3;
            }
            else
            {
                oldQualityInt = RadioButtonQualityInt = -1;
            }

            foreach (string line in File.ReadAllLines(SharedClass.SSEDisplayTweaksPath))
            {
                if (line.StartsWith("Resolution="))
                {
                    // Removes the 11 characters of "Resolution=", so "1920x1080" becomes 1920 and
                    // 1080. A malformed value sets both to 0.
                    string tempChangingString = line.Remove(0, 11);
                    try
                    {
                        oldResolutionWidth = TBResolutionWidth = Int32.Parse(tempChangingString.Split("x")[0]);
                        oldResolutionHeight = TBResolutionHeight = Int32.Parse(tempChangingString.Split("x")[1]);
                    }
                    catch
                    {
                        oldResolutionHeight = TBResolutionHeight = 0;
                        oldResolutionWidth = TBResolutionWidth = 0;
                    }
                }
                else if (line.StartsWith("ResolutionScale="))
                {
                    // Removes the 16 characters of "ResolutionScale=". A later duplicate line
                    // overwrites an earlier one.
                    oldResScale = line.Remove(0, 16);
                    TBResolutionScale = oldResScale;
                }

            }

            // Checks the whole file text: 2 means the flag is true, and 1 covers every other case.
            oldBorderlessInt = RadioButtonBorderlessInt = tempFile.Contains("Borderless=true") ? 2 : 1;
            oldVSyncInt = RadioButtonVSyncInt = tempFile.Contains("EnableVSync=true") ? 2 : 1;

        }

        public void updateApplyVisibility()
        {
            OnPropertyChanged("showApply");
        }

        public void graphicsApplied()
        {
            // Replaces the exact old "Resolution=WxH" text, so 1920x1080 applied as 2560x1080
            // swaps that one string. The old values are then updated to match.
            SharedClass.replaceText(SharedClass.SSEDisplayTweaksPath, "Resolution=" + oldResolutionWidth + "x" + oldResolutionHeight, "Resolution=" + TBResolutionWidth + "x" + TBResolutionHeight);
            oldResolutionWidth = TBResolutionWidth;
            oldResolutionHeight = TBResolutionHeight;
            // Uses the new width and height, so 2560x1080 picks the 21x9 menus.
            graphicsAspectRatio();
            SharedClass.replaceText(SharedClass.SSEDisplayTweaksPath, "ResolutionScale=" + oldResScale, "ResolutionScale=" + TBResolutionScale);
            oldResScale = TBResolutionScale;

            //ENB Presets
            funcToggleMod(false, "Somnium ENB - High");
            funcToggleMod(false, "Somnium ENB - Medium");
            funcToggleMod(false, "Somnium ENB - Low");
            funcToggleMod(false, "Somnium ENB - Ultra-Low");

            // 4..1 map to High..Ultra-Low. Value 0 builds the name "Somnium ENB - NONE".
            string tempString = (RadioButtonENBInt == 4 ? "High" : (RadioButtonENBInt == 3 ? "Medium" : (RadioButtonENBInt == 2 ? "Low" : (RadioButtonENBInt == 1 ? "Ultra-Low" : "NONE"))));
            funcToggleMod(true, "Somnium ENB - " + tempString);

            oldENBInt = RadioButtonENBInt;


            //Quality
            switch (RadioButtonQualityInt)
            {
                case 1:
                    funcToggleMod(true, "Somnium DynDOLOD Output - Medium");
                    funcToggleMod(false, "Somnium DynDOLOD Output - High");
                    funcToggleMod(false, "Somnium DynDOLOD Output - Ultra");
                    break;
                case 2:
                    funcToggleMod(false, "Somnium DynDOLOD Output - Medium");
                    funcToggleMod(true, "Somnium DynDOLOD Output - High");
                    funcToggleMod(false, "Somnium DynDOLOD Output - Ultra");
                    break;
                case 3:
                    funcToggleMod(false, "Somnium DynDOLOD Output - Medium");
                    funcToggleMod(false, "Somnium DynDOLOD Output - High");
                    funcToggleMod(true, "Somnium DynDOLOD Output - Ultra");
                    break;
            }
            oldQualityInt = RadioButtonQualityInt;

            // Only 1 and 2 act, each replacing the opposite literal. When the file already holds
            // the wanted value, nothing matches.
            switch (RadioButtonBorderlessInt)
            {
                case 1:
                    SharedClass.replaceText(SharedClass.SSEDisplayTweaksPath, "Borderless=true", "Borderless=false");
                    break;
                case 2:
                    SharedClass.replaceText(SharedClass.SSEDisplayTweaksPath, "Borderless=false", "Borderless=true");
                    break;

            }
            oldBorderlessInt = RadioButtonBorderlessInt;

            // Same rule as Borderless: 1 writes false, 2 writes true.
            switch (RadioButtonVSyncInt)
            {
                case 1:
                    SharedClass.replaceText(SharedClass.SSEDisplayTweaksPath, "EnableVSync=true", "EnableVSync=false");
                    break;
                case 2:
                    SharedClass.replaceText(SharedClass.SSEDisplayTweaksPath, "EnableVSync=false", "EnableVSync=true");
                    break;

            }
            oldVSyncInt = RadioButtonVSyncInt;

        }
        /// <summary>
        /// Sets only the bound values and leaves resolution width and height alone. Nothing is
        /// written until graphicsApplied runs.
        /// </summary>
        public void graphicsDefaults()
        {

            RadioButtonBorderlessInt = 2;
            RadioButtonENBInt = 3; //Medium
            RadioButtonQualityInt = 2; //High
            RadioButtonVSyncInt = 1;
            TBResolutionScale = "1.0";
            
        }

        /// <summary>
        /// When no ResolutionScale line was loaded, oldResScale is null and the scale becomes null.
        /// </summary>
        public void graphicsRestore()
        {

            RadioButtonBorderlessInt = oldBorderlessInt;
            RadioButtonENBInt = oldENBInt;
            RadioButtonQualityInt = oldQualityInt;
            RadioButtonVSyncInt = oldVSyncInt;
            TBResolutionWidth = oldResolutionWidth;
            TBResolutionHeight = oldResolutionHeight;
            TBResolutionScale = oldResScale;
        }

        public void graphicsAspectRatio()
        {
            double tempD = 0;
            try
            {
                // Double division never throws. 1920/0 is infinity and takes the 32x9 branch,
                // while 0/0 is NaN and falls to the last branch. Only a width of 0 with a nonzero
                // height returns early.
                tempD = (double)TBResolutionWidth / TBResolutionHeight;
            }
            catch
            {
                tempD = 0;
            }

            if (tempD == 0)
            {
                return;
            }


            // Ratios above 2.5, such as 5120/1440 ≈ 3.56, pick 32x9. Ratios in (2, 2.5], such as
            // 2560/1080 ≈ 2.37, pick 21x9.
            if (tempD > 2.5)
            {
                funcToggleMod(false, "Somnium Menus - 21x9");
                funcToggleMod(true, "Somnium Menus - 32x9");
            }
            else if (tempD > 2)
            {
                funcToggleMod(true, "Somnium Menus - 21x9");
                funcToggleMod(false, "Somnium Menus - 32x9");
            }
            else
            {
                // Ratios of 2 or less, such as 1920/1080 ≈ 1.78, turn both menu variants off.
                funcToggleMod(false, "Somnium Menus - 21x9");
                funcToggleMod(false, "Somnium Menus - 32x9");
            }
        }
    }
}
