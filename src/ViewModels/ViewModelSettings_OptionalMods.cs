/*
 * Settings model for optional mods and the intro choice. It reads the mod list and Papyrus tweaks
 * files on construction and keeps each value twice: once as a bound property and once as an old*
 * snapshot. Property setters raise change notification and ask SharedClass to refresh the Apply
 * button, exposed here through showApply and gameplayPristine. gameplayApplied writes the current
 * choices back to the files and moves the snapshot forward, gameplayRestore copies the snapshot
 * into the properties, and gameplayDefaults clears them. The Back and Apply commands call
 * SharedClass.RestoreEverything and ApplyEverything rather than these methods directly.
 */
using System;
using System.Linq;

using System.Windows;
using System.Windows.Controls;

using System.Windows.Threading;
using SomniumConfig.Base;
using System.Xml.Serialization;
using System.IO;

namespace SomniumConfig.ViewModels
{
 /////////////////////////////////////////////////////////////////////

    public class ViewModelSettings_OptionalMods : ViewModelBase
    {
        /// <summary>
        /// Snapshot of the values last read from or written to the files; gameplayPristine is true
        /// only while every property still equals its snapshot.
        /// </summary>
        bool oldWildWasteland;
        bool oldGermanVoices;
        bool oldThirdPerson;
        bool oldAlternateFont;
        bool oldExperimental;
        int oldRadioButtonIntroInt;

        /// <summary>
        /// Registers itself in SharedClass.gameplayPage before loading, so it is already reachable
        /// there when the setters inside loadGameplay call SharedClass.UpdateApplyVisibility.
        /// </summary>
        public ViewModelSettings_OptionalMods()
        {
            SharedClass.gameplayPage = this;

            loadGameplay();
        }

        ///////////////////

        public bool gameplayPristine => oldWildWasteland == CBWildWasteland && oldGermanVoices == CBGermanVoices && oldThirdPerson == CBThirdPerson && oldAlternateFont == CBAlternateFont && oldExperimental == CBExperimental && oldRadioButtonIntroInt == RadioButtonIntroInt;
        /// <summary>
        /// Read live from SharedClass on each get; updateApplyVisibility raises its change so
        /// bindings re-read it.
        /// </summary>
        public bool showApply => SharedClass.ApplyVisible;

        ///////////////////

        bool _CBWildWasteland = false;
        /// <summary>
        /// Every bound property follows this pattern: assigning an equal value does nothing, while
        /// a change raises PropertyChanged and then refreshes the shared Apply state.
        /// </summary>
        public bool CBWildWasteland
        {
            get { return _CBWildWasteland; }
            set
            {
                if (_CBWildWasteland != value)
                {
                    _CBWildWasteland = value;
                    OnPropertyChanged();
                    SharedClass.UpdateApplyVisibility();
                }
            }
        }
        /// <summary>
        /// Starts true, but loadGameplay overwrites it from the mod list during construction, as it
        /// does for the other initial values.
        /// </summary>
        bool _CBGermanVoices = true;
        public bool CBGermanVoices
        {
            get { return _CBGermanVoices; }
            set
            {
                if (_CBGermanVoices != value)
                {
                    _CBGermanVoices = value;
                    OnPropertyChanged();
                    SharedClass.UpdateApplyVisibility();
                }
            }
        }        
        bool _CBThirdPerson = true;
        public bool CBThirdPerson
        {
            get { return _CBThirdPerson; }
            set
            {
                if (_CBThirdPerson != value)
                {
                    _CBThirdPerson = value;
                    OnPropertyChanged();
                    SharedClass.UpdateApplyVisibility();
                }
            }
        }
        bool _CBAlternateFont = true;
        public bool CBAlternateFont
        {
            get { return _CBAlternateFont; }
            set
            {
                if (_CBAlternateFont != value)
                {
                    _CBAlternateFont = value;
                    OnPropertyChanged();
                    SharedClass.UpdateApplyVisibility();
                }
            }
        }
        bool _CBExperimental = true;
        public bool CBExperimental
        {
            get { return _CBExperimental; }
            set
            {
                if (_CBExperimental != value)
                {
                    _CBExperimental = value;
                    OnPropertyChanged();
                    SharedClass.UpdateApplyVisibility();
                }
            }
        }
        /// <summary>
        /// Intro choice 1, 2 or 3: gameplayApplied writes 1 as both skip-intro mods off, 2 as the
        /// before-temple one on, and 3 as the after-temple one on.
        /// </summary>
        int _RadioButtonIntroInt = 1;
        public int RadioButtonIntroInt
        {
            get { return _RadioButtonIntroInt; }
            set
            {
                if (_RadioButtonIntroInt != value)
                {
                    _RadioButtonIntroInt = value;
                    OnPropertyChanged();
                    SharedClass.UpdateApplyVisibility();
                }
            }
        }

        ///////////////////

        public Command comGraphicsPage
        {
            // Each get builds a new Command; this one passes 2 to NavigateTo, while the Back
            // command passes 1.
            get
            {
                return new Command(
                    (parameter) =>
                    {
                        SharedClass.thisWindow.NavigateTo(2);
                    });
            }
        }
        public Command comRadioShowIntro
        {
            get
            {
                return new Command(
                    (parameter) =>
                    {
                        // Called before the assignment, so it receives the previous selection
                        // alongside the clicked parameter.
                        funcPlayClickSound(parameter, RadioButtonIntroInt);
                        // The parameter must be a digit string: "3" sets 3, and text that is not a
                        // number throws FormatException.
                        RadioButtonIntroInt = int.Parse((string)parameter);
                    });
            }
        }
        /// <summary>
        /// Each toggle command plays the click sound and then flips its flag through the setter, so
        /// notification and the Apply refresh follow.
        /// </summary>
        public Command comWildWastelandToggle
        {
            get
            {
                return new Command(
                    (parameter) =>
                    {
                        funcPlayClickSound();
                        CBWildWasteland = !CBWildWasteland;
                    });
            }
        }
        public Command comGermanVoicesToggle
        {
            get
            {
                return new Command(
                    (parameter) =>
                    {
                        funcPlayClickSound();
                        CBGermanVoices = !CBGermanVoices;
                    });
            }
        }
        public Command comThirdPersonToggle
        {
            get
            {
                return new Command(
                    (parameter) =>
                    {
                        funcPlayClickSound();
                        CBThirdPerson = !CBThirdPerson;
                    });
            }
        }
        public Command comAlternateFontToggle
        {
            get
            {
                return new Command(
                    (parameter) =>
                    {
                        funcPlayClickSound();
                        CBAlternateFont = !CBAlternateFont;
                    });
            }
        }
        public Command comExperimentalToggle
        {
            get
            {
                return new Command(
                    (parameter) =>
                    {
                        funcPlayClickSound();
                        CBExperimental = !CBExperimental;
                    });
            }
        }



        public Command comTestOnOffCBWildWasteland
        {
            get
            {
                return new Command(
                    (parameter) =>
                    {
                        funcPlayClickSound();
                        CBWildWasteland = !CBWildWasteland;
                    });
            }
        }

        public Command comButtonBack
        {
            get
            {
                return new Command(
                    (parameter) =>
                    {
                        // When pending changes are shown, the user is asked before leaving;
                        // otherwise it navigates straight back.
                        if (showApply)
                        {
                            SmallMessageWindow smw = new SmallMessageWindow("Restore Settings", "Return without applying settings?", "Stay", "Return");
                            // A false result, which also covers the dialog being closed without a
                            // DialogResult, restores the snapshot values through SharedClass and
                            // leaves; true keeps the user here.
                            if (!smw.ShowDialog().Value)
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
                return new Command(
                    (parameter) =>
                    {
                        funcPlayClickSound();
                        // Applies through SharedClass rather than calling gameplayApplied
                        // directly.
                        SharedClass.ApplyEverything();
                    });
            }
        }

        ///////////////////

        public void loadGameplay()
        {
            // Both files are read whole on every load; a missing file throws, and here that
            // happens inside the constructor.
            String UserModlist = System.IO.File.ReadAllText(SharedClass.modlistPath);
            String PapyrusTweaks = System.IO.File.ReadAllText(SharedClass.PapyrusTweaksPath);

            // Each chained assignment sets the property and the snapshot to the same value. Third
            // Person is true when the mod list holds the '-' entry, matching the inverted write in
            // gameplayApplied.
            oldWildWasteland = CBWildWasteland = UserModlist.Contains("+Wild Wasteland");
            oldGermanVoices = CBGermanVoices = UserModlist.Contains("+German Voice Files");
            oldThirdPerson = CBThirdPerson = UserModlist.Contains("-Better Third Person Selection - BTPS");
            oldAlternateFont = CBAlternateFont = UserModlist.Contains("+Alternate Book Font");


            // Both '-' entries give 1, and only the before-temple '-' gives 3. Without the
            // before-temple '-' the result is 2, whatever the after-temple entry says. These
            // values match the writes in gameplayApplied.
            if (UserModlist.Contains("-Skip Intro SE (before temple)"))
                if (UserModlist.Contains("-Skip Intro SE (after temple)"))
                    oldRadioButtonIntroInt = RadioButtonIntroInt = 1;
                else
                    oldRadioButtonIntroInt = RadioButtonIntroInt = 3;
            else
                oldRadioButtonIntroInt = RadioButtonIntroInt = 2;

            // Exact lowercase match, so "=True" or spaces around '=' read as false.
            oldExperimental = CBExperimental = PapyrusTweaks.Contains("bRunScriptsOnMainThreadOnly=true");


            initialized = true;
        }
        public void updateApplyVisibility()
        {
            OnPropertyChanged("showApply");
        }
        /// <summary>
        /// Writes the current choices to the files and then moves the snapshot forward, so
        /// gameplayPristine becomes true.
        /// </summary>
        public void gameplayApplied()
        {

            // Any value other than 1 or 2 falls to the last branch and is written as choice 3.
            if (RadioButtonIntroInt == 1)
            {
                funcToggleMod(false, "Skip Intro SE (before temple)");
                funcToggleMod(false, "Skip Intro SE (after temple)");
            }
            else if (RadioButtonIntroInt == 2)
            {
                funcToggleMod(true, "Skip Intro SE (before temple)");
                funcToggleMod(false, "Skip Intro SE (after temple)");
            }
            else
            {
                funcToggleMod(false, "Skip Intro SE (before temple)");
                funcToggleMod(true, "Skip Intro SE (after temple)");

            }

            oldRadioButtonIntroInt = RadioButtonIntroInt;

            
            funcToggleMod(CBWildWasteland, "Wild Wasteland");
            funcToggleMod(CBGermanVoices, "German Voice Files");
            // German voices and English dialogue fixes are written as opposites: CBGermanVoices
            // true enables the first and disables the second.
            funcToggleMod(!CBGermanVoices, "English Dialogue Fixes");
            // Inverted, like the read in loadGameplay: CBThirdPerson true turns this mod off.
            funcToggleMod(!CBThirdPerson, "Better Third Person Selection - BTPS");
            funcToggleMod(CBAlternateFont, "Alternate Book Font");
            

            // Replaces the text for the old value with the text for the new one; e.g. old false
            // and new true turns "bRunScriptsOnMainThreadOnly=false" into
            // "bRunScriptsOnMainThreadOnly=true". This must run before oldExperimental is updated,
            // because the old value forms the search text.
            SharedClass.replaceText(SharedClass.PapyrusTweaksPath, "bRunScriptsOnMainThreadOnly=" + oldExperimental.ToString().ToLower(), "bRunScriptsOnMainThreadOnly=" + CBExperimental.ToString().ToLower());

            // The snapshot catches up only after all writes, so gameplayPristine reports no
            // pending changes afterwards.
            oldWildWasteland = CBWildWasteland;
            oldGermanVoices = CBGermanVoices;
            oldThirdPerson = CBThirdPerson;
            oldAlternateFont = CBAlternateFont;
            oldExperimental = CBExperimental;
        }
        /// <summary>
        /// Assigns through the setters and leaves the snapshot alone, so any value that differs
        /// shows up as a pending change until it is applied or restored.
        /// </summary>
        public void gameplayDefaults()
        {
            CBWildWasteland = false;
            CBGermanVoices = false;
            CBThirdPerson = false;
            CBAlternateFont = false;
            CBExperimental = false;

            RadioButtonIntroInt = 1;
        }

        /// <summary>
        /// Copies the snapshot back through the setters; only the properties that actually change
        /// raise notifications and refresh Apply.
        /// </summary>
        public void gameplayRestore()
        {
            CBWildWasteland = oldWildWasteland;
            CBGermanVoices = oldGermanVoices;
            CBThirdPerson = oldThirdPerson;
            CBAlternateFont = oldAlternateFont;
            CBExperimental = oldExperimental;

            RadioButtonIntroInt = oldRadioButtonIntroInt;
        }


        ////////////////////


    }

}
