/*
 * Backs a settings page that reads the current game setup from three text files and writes option
 * changes back into them. The constructor scans the mod list for "+Name" (enabled) and "-Name"
 * (disabled) entries and the two tweak files for key=value text, then sets each bound property
 * from what it finds. After a setter sees a changed value, it raises change notification and calls
 * a handler, which enables or disables mods through funcToggleMod or swaps key text through
 * SharedClass.replaceText. Commands reset options to defaults, edit the resolution, and step and
 * apply the resolution scale. Replacements search for text built from the last known value, so the
 * resolution and oldResScale are updated after each write.
 */
using System;
using System.IO;
using System.Windows;
using MessageBox = System.Windows.MessageBox;

namespace SomniumConfig.ViewModels
{
   public class ViewModelSettings : Base.ViewModelBase
   {
      /// <summary>
      /// If any of the three files cannot be read, File.ReadAllText throws out of the constructor
      /// before initialized is set.
      /// </summary>
      public ViewModelSettings()
      {
         //checks current toggled options by reading modlist.txt and setting items
         String modList = File.ReadAllText(SharedClass.modlistPath);
         String SSEDisplayTweaks = File.ReadAllText(SharedClass.SSEDisplayTweaksPath);
         String PapyrusTweaks = File.ReadAllText(SharedClass.PapyrusTweaksPath);


         // The checks run from High down, so if more than one preset is marked enabled, the first
         // match wins. With none enabled the index is 4, which already equals the field default,
         // so the setter does nothing.
         if (modList.Contains("+Somnium ENB - High"))
            CBENBPreset = 0;
         else if (modList.Contains("+Somnium ENB - Medium"))
            CBENBPreset = 1;
         else if (modList.Contains("+Somnium ENB - Low"))
            CBENBPreset = 2;
         else if (modList.Contains("+Somnium ENB - Ultra-Low"))
            CBENBPreset = 3;
         else
            CBENBPreset = 4;

         // Index 2 means neither lighting mod is enabled, which matches case 2 of
         // funcENBBrightness, where both are turned off.
         if (modList.Contains("+Very Bright Lighting"))
            CBENBBrightness = 0;
         else if (modList.Contains("+Brighter Lighting"))
            CBENBBrightness = 1;
         else
            CBENBBrightness = 2;

         // -1 is used when neither DynDOLOD output is enabled. funcViewDistanceQuality has no case
         // for it, so that value never writes anything.
         if (modList.Contains("+Somnium DynDOLOD Output - High"))
            CBDistantViewQuality = 0;
         else if (modList.Contains("+Somnium DynDOLOD Output - Medium"))
            CBDistantViewQuality = 1;
         else
            CBDistantViewQuality = -1;


         if (modList.Contains("+Wild Wasteland"))
            CBWildWasteland = true;
         else
            CBWildWasteland = false;



         if (modList.Contains("+German Voice Files"))
            CBGermanVoiceFiles = true;
         else
            CBGermanVoiceFiles = false;

         // This checks for the disabled marker, so the box is ticked when the mod is off. The
         // setter passes !value to match.
         if (modList.Contains("-Better Third Person Selection - BTPS"))
            CBThirdPerson = true;
         else
            CBThirdPerson = false;

         if (modList.Contains("+Alternate Book Font"))
            CBAlternateFont = true;
         else
            CBAlternateFont = false;

         // Maps the two skip-intro mods to the radio index. Both disabled gives 1. Only
         // before-temple disabled gives 3. Before-temple not marked disabled gives 2. These match
         // the three branches of funcRadioButtonIntro.
         if (modList.Contains("-Skip Intro SE (before temple)"))
            if (modList.Contains("-Skip Intro SE (after temple)"))
               RadioButtonIntroInt = 1;
            else
               RadioButtonIntroInt = 3;
         else
            RadioButtonIntroInt = 2;

         // "Resolution=" is 11 characters and "ResolutionScale=" is 16, so Remove keeps just the
         // value; for example, "ResolutionScale=0.75" yields "0.75". A "ResolutionScale=" line
         // does not start with "Resolution=", so the first branch never takes it.
         foreach (string line in File.ReadAllLines(SharedClass.SSEDisplayTweaksPath))
            if (line.StartsWith("Resolution="))
               TBResolution = line.Remove(0, 11);
            else if (line.StartsWith("ResolutionScale="))
            {
               //oldresScale and TBResolutionScale set here so it doesn't count as an option change
               oldResScale = line.Remove(0, 16);
               TBResolutionScale = oldResScale;
            }


         // The index is 0 when "EnableVSync=true" appears anywhere in the text, and 1 otherwise,
         // including when the key is missing.
         if (SSEDisplayTweaks.Contains("EnableVSync=true"))
            CBVSync = 0;
         else
            CBVSync = 1;

         if (PapyrusTweaks.Contains("bRunScriptsOnMainThreadOnly=true"))
            CBExperimentalScriptBoost = true;
         else
            CBExperimentalScriptBoost = false;


         // This is set last. Every handler that checks the flag returned early for the property
         // sets above, and commands other than Back do nothing until it is true.
         initialized = true;
      }

      public string resScale
      {
         get { return _resScale; }
         set
         {
            if (_resScale != value)
            {
               _resScale = value;
               OnPropertyChanged(nameof(resScale));
            }
         }
      }

      /// <summary>
      /// comResScale sets this and comResolutionScaleApply clears it, so it is true while the shown
      /// scale has been stepped but not yet written.
      /// </summary>
      public bool ButResScale
      {
         get { return _ButResScale; }
         set
         {
            if (_ButResScale != value)
            {
               _ButResScale = value;
               OnPropertyChanged(nameof(ButResScale));
            }
         }
      }

      /// <summary>
      /// As with the other setters, work happens only when the value changes, so assigning the
      /// current index neither notifies nor rewrites the mod list.
      /// </summary>
      public int CBENBPreset
      {
         get { return _CBENBPreset; }
         set
         {
            if (_CBENBPreset != value)
            {
               _CBENBPreset = value;
               OnPropertyChanged(nameof(CBENBPreset));

               funcENBPreset();
            }
         }
      }

      public int CBENBBrightness
      {
         get { return _CBENBBrightness; }
         set
         {
            if (_CBENBBrightness != value)
            {
               _CBENBBrightness = value;
               OnPropertyChanged(nameof(CBENBBrightness));

               funcENBBrightness();
            }
         }
      }

      public int CBDistantViewQuality
      {
         get { return _CBDistantViewQuality; }
         set
         {
            if (_CBDistantViewQuality != value)
            {
               _CBDistantViewQuality = value;
               OnPropertyChanged(nameof(CBDistantViewQuality));

               funcViewDistanceQuality();
            }
         }
      }

      public bool CBWildWasteland
      {
         get { return _CBWildWasteland; }
         set
         {
            if (_CBWildWasteland != value)
            {
               _CBWildWasteland = value;
               OnPropertyChanged(nameof(CBWildWasteland));

               funcToggleMod(value, "Wild Wasteland");
            }
         }
      }

      public bool CBGermanVoiceFiles
      {
         get { return _CBGermanVoiceFiles; }
         set
         {
            if (_CBGermanVoiceFiles != value)
            {
               _CBGermanVoiceFiles = value;
               OnPropertyChanged(nameof(CBGermanVoiceFiles));

               funcToggleMod(value, "German Voice Files");
            }
         }
      }

      public bool CBThirdPerson
      {
         get { return _CBThirdPerson; }
         set
         {
            if (_CBThirdPerson != value)
            {
               _CBThirdPerson = value;
               OnPropertyChanged(nameof(CBThirdPerson));

               // Inverted because a ticked box means the mod is off: ticking it disables "Better
               // Third Person Selection - BTPS".
               funcToggleMod(!value, "Better Third Person Selection - BTPS");
            }
         }
      }


      public bool CBAlternateFont
      {
         get { return _CBAlternateFont; }
         set
         {
            if (_CBAlternateFont != value)
            {
               _CBAlternateFont = value;
               OnPropertyChanged(nameof(CBAlternateFont));

               funcToggleMod(value, "Alternate Book Font");
            }
         }
      }

      public int RadioButtonIntroInt
      {
         get { return _RadioButtonIntroInt; }
         set
         {
            if (_RadioButtonIntroInt != value)
            {
               _RadioButtonIntroInt = value;
               OnPropertyChanged(nameof(RadioButtonIntroInt));

               funcRadioButtonIntro();
            }
         }
      }

      /// <summary>
      /// Only holds the shown value. comChangeResolution writes the file first and then assigns
      /// here, using the old value as search text.
      /// </summary>
      public string TBResolution
      {
         get { return _TBResolution; }                   
         set
         {
            if (_TBResolution != value)
            {
               _TBResolution = value;
               OnPropertyChanged(nameof(TBResolution));
            }
         }
      }

      /// <summary>
      /// Assigning here writes nothing; the file changes only through comResolutionScaleApply.
      /// </summary>
      public string TBResolutionScale
      {
         get { return _TBResolutionScale; }
         set
         {
            if (_TBResolutionScale != value)
            {
               _TBResolutionScale = value;               
               OnPropertyChanged(nameof(TBResolutionScale));
            }
         }
      }

      public int CBVSync
      {
         get { return _CBVSync; }
         set
         {
            if (_CBVSync != value)
            {
               _CBVSync = value;
               OnPropertyChanged(nameof(CBVSync));

               funcVSync();
            }
         }
      }

      public bool CBExperimentalScriptBoost
      {
         get { return _CBExperimentalScriptBoost; }
         set
         {
            if (_CBExperimentalScriptBoost != value)
            {
               _CBExperimentalScriptBoost = value;

               // Unlike the other setters, the handler runs before the change notification. The
               // handler has no initialized check, so the constructor assigning true also reaches
               // replaceText.
               funcToggleExperimentalScriptBoost(value);
               OnPropertyChanged(nameof(CBExperimentalScriptBoost));
            }
         }
      }
      public override Command comButtonDefault
      {
         get
         {
            // Each read of the property builds a new Command around this lambda.
            return new Command(parameter =>
            {
               if (!initialized)
                  return;
               else if (MessageBox.Show("Are you sure you want to set all options to Default?", "Default Settings", MessageBoxButton.YesNo) == MessageBoxResult.No)
                  return;


               // Each assignment goes through its setter, so only options that differ from the
               // default trigger a write. Resolution, resolution scale and script boost are left
               // as they are.
               CBENBPreset = 1;
               CBENBBrightness = 2;               
               // Coming from -1 or 1, the setter enables the High output and disables Medium; from
               // 0 it does nothing.
               CBDistantViewQuality = 0;
               CBVSync = 1;
               // The field is set directly and the handler called by hand so the skip-intro mods
               // are reset even when the index is already 1, where the setter would skip.
               _RadioButtonIntroInt = 1;
               OnPropertyChanged(nameof(RadioButtonIntroInt));
               funcRadioButtonIntro();

               CBWildWasteland = false;
               CBGermanVoiceFiles = false;
               CBThirdPerson = false;
               CBAlternateFont = false;                             
            });
         }
      }

      public Command comChangeResolution
      {
         get
         {
            return new Command(parameter =>
            {
               if (!initialized)
                  return;

               var inputBox = new InsertResolutionWindows();
               if (inputBox.ShowDialog() == true)
               {
                  string newResolution = inputBox.widthHeight;
                  // The search text uses TBResolution before the next line updates it, so it
                  // matches the line read at load or the last write. Swapping the two steps would
                  // search for the new value.
                  SharedClass.replaceText(SharedClass.SSEDisplayTweaksPath, "Resolution=" + TBResolution, "Resolution=" + newResolution);

                  TBResolution = newResolution;
               }
            });
         }
      }
         

      public Command comResScale
      {
         get
         {
            return new Command(parameter =>
            {
               if (!initialized)
                  return;

               try
               {
                  // Parsed with the invariant culture, so the text must use a dot as separator.
                  // Empty or malformed text throws, and the catch below leaves the scale and flag
                  // unchanged.
                  decimal num = decimal.Parse(TBResolutionScale, System.Globalization.CultureInfo.InvariantCulture);


                  // Any parameter other than "Up" counts as down. Example: 0.75 goes up to 0.80. A
                  // step that would drop below 0.05 gives 0.05, so the scale never drops below 0.05.
                  if (parameter.ToString() == "Up")
                     num += 0.05m;
                  else
                     if (num - 0.05m < 0.05m)
                        num = 0.05m;
                     else
                        num -= 0.05m;


                  // decimal.ToString uses the current culture, which can produce a comma. The
                  // Replace restores the dot, so the next Parse and the file write see "0.80"
                  // rather than "0,80".
                  TBResolutionScale = num.ToString();
                  TBResolutionScale = TBResolutionScale.Replace(",", ".");

                  // Marks the stepped value as not yet written to the file.
                  ButResScale = true;
               }
               catch { }
            });
         }
      }
      

      public Command comResolutionScaleApply
      {
         get
         {
            return new Command(parameter =>
            {
               if (!initialized)
                  return;

               // oldResScale holds the value last read from or written to the file, so the search
               // text matches the line there. It is then updated so a second apply finds the new
               // line.
               SharedClass.replaceText(SharedClass.SSEDisplayTweaksPath, "ResolutionScale=" + oldResScale, "ResolutionScale=" + TBResolutionScale);

               oldResScale = TBResolutionScale;
               ButResScale = false;
            });
         }
      }

      public Command comButtonBack
      {
         get
         {
            return new Command(parameter =>
            {
               // Runs without the initialized check that the other commands make.
               SharedClass.thisWindow.NavigateTo(1);
            });
         }
      }

      //methods
      void funcENBPreset()
      {
         // Every handler checks the flag so that property sets made while loading do not write
         // back to the mod list.
         if (!initialized)
            return;


         // All four presets are disabled first so at most one stays enabled; for example, index 2
         // then enables "Somnium ENB - Low".
         funcToggleMod(false, "Somnium ENB - High");  
         funcToggleMod(false, "Somnium ENB - Medium");
         funcToggleMod(false, "Somnium ENB - Low");
         funcToggleMod(false, "Somnium ENB - Ultra-Low");


         // Any index outside 0–3 builds "Somnium ENB - NONE", which is passed to funcToggleMod
         // like the others.
         var preset = CBENBPreset == 0 ? "High" : CBENBPreset == 1 ? "Medium" : CBENBPreset == 2 ? "Low" : CBENBPreset == 3 ? "Ultra-Low" : "NONE";
         funcToggleMod(true, "Somnium ENB - " + preset);
      }

      void funcENBBrightness()
      {
         if (!initialized)
            return;


         // At most one of the two lighting mods ends up enabled. Values outside 0–2 change
         // nothing.
         switch (CBENBBrightness)
         {
            case 0:
               funcToggleMod(true, "Very Bright Lighting");
               funcToggleMod(false, "Brighter Lighting");
               break;
            case 1:
               funcToggleMod(false, "Very Bright Lighting");
               funcToggleMod(true, "Brighter Lighting");
               break;
            case 2:
               funcToggleMod(false, "Very Bright Lighting");
               funcToggleMod(false, "Brighter Lighting");
               break;
         }
      }

      void funcViewDistanceQuality()
      {
         if (!initialized)
            return;

         // Only 0 and 1 are handled. -1 (neither output found at load) and any other value leave
         // the mod list untouched.
         switch (CBDistantViewQuality)
         {
            case 0:                 
               funcToggleMod(true, "Somnium DynDOLOD Output - High");
               funcToggleMod(false, "Somnium DynDOLOD Output - Medium");
               break;
            case 1:               
               funcToggleMod(false, "Somnium DynDOLOD Output - High");
               funcToggleMod(true, "Somnium DynDOLOD Output - Medium");
               break;
         }
      }

      void funcVSync()
      {
         if (!initialized)
            return;

         // Swaps the opposite text for the chosen one. Values other than 0 and 1 write nothing.
         switch (CBVSync)
         {
            case 0:
               SharedClass.replaceText(SharedClass.SSEDisplayTweaksPath, "EnableVSync=false", "EnableVSync=true");
               return;
            case 1:
               SharedClass.replaceText(SharedClass.SSEDisplayTweaksPath, "EnableVSync=true", "EnableVSync=false");
               return;
         }
      }

      /// <summary>
      /// Any index other than 1 or 2 falls to the last branch, which enables only the after-temple
      /// mod.
      /// </summary>
      void funcRadioButtonIntro()
      {
         if (!initialized)
            return;

         else if (RadioButtonIntroInt == 1)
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
      }

      void funcToggleExperimentalScriptBoost(bool trueFalse)
      {
         string PapyrusTweaks = File.ReadAllText(SharedClass.PapyrusTweaksPath);

         // Replaces the opposite value with the new one; for example, true turns
         // "bRunScriptsOnMainThreadOnly=false" into "bRunScriptsOnMainThreadOnly=true". ToLower is
         // needed because bool.ToString gives "True" or "False".
         SharedClass.replaceText(SharedClass.PapyrusTweaksPath, "bRunScriptsOnMainThreadOnly=" + (!trueFalse).ToString().ToLower(), "bRunScriptsOnMainThreadOnly=" + trueFalse.ToString().ToLower());         
      }


      /// <summary>
      /// This is the search key for comResolutionScaleApply and must track the scale text currently
      /// in the file.
      /// </summary>
      private string oldResScale = "";

      private string _resScale = "";
      private bool _ButResScale = false;      

      /// <summary>
      /// Setters act only on change, so when the constructor reads a value equal to one of these
      /// defaults, no handler or funcToggleMod call is made. For example, finding no ENB marker
      /// gives 4, which matches this default.
      /// </summary>
      private int _CBENBPreset = 4;
      private int _CBENBBrightness = 2;
      private int _CBDistantViewQuality = 0;


      private bool _CBWildWasteland = false;
      private bool _CBGermanVoiceFiles = false;
      private bool _CBThirdPerson = false;
      private bool _CBAlternateFont = false;


      private int _RadioButtonIntroInt = 1;

      private string _TBResolution = "";
      private string _TBResolutionScale= "";
      private int _CBVSync = 0;

      private bool _CBExperimentalScriptBoost = false;

   }
}
