/*
 * Drives a brightness calibration dialog. An integer offset, stepped between -3 and 16 by two
 * commands or set directly from a string, feeds a signed label, two gray brushes and two image
 * paths. A separate pair of properties tracks a large preview image. Apply sends offset + 4 to
 * SharedClass.updateENBSetting and closes the owning FullScreenWindow with true. Back closes it
 * with false. fullScreenWindow must be assigned by the owner before either command runs.
 */
using System;
using System.Windows.Media;
using SomniumConfig.Base;

namespace SomniumConfig.ViewModels
{
    public class ViewModelSettings_Brightness : ViewModelBase
    {
        public FullScreenWindow fullScreenWindow;

        public ViewModelSettings_Brightness()
        {

        }

        int _GrayScaleSelected = 0;
        public string GrayScaleSelectedText
        {
            // Positive values get a plus sign, so 5 shows "+5", and 0 and -2 show "0" and "-2".
            get { return GrayScaleSelected > 0 ? "+" + GrayScaleSelected : "" + GrayScaleSelected; }
        }
        public int GrayScaleSelected
        {
            get { return _GrayScaleSelected; }
            set
            {
                if (_GrayScaleSelected != value)
                {
                    _GrayScaleSelected = value;
                    // The label and both brushes are computed from the offset, so they get
                    // notified here too.
                    OnPropertyChanged("GrayScaleSelected");
                    OnPropertyChanged("GrayScaleSelectedText");
                    OnPropertyChanged("RightGunColor");
                    OnPropertyChanged("LeftGunColor");
                }
            }
        }

        public SolidColorBrush RightGunColor
        {
            get
            {
                // On a little-endian machine byte 0 is the low byte of the int. Offset 0 gives (0
                // + 4) * 2 + 1 = 9, so the brush is RGB(9, 9, 9).
                return new SolidColorBrush(System.Windows.Media.Color.FromRgb(rightGunBytes[0], rightGunBytes[0], rightGunBytes[0]));
            }
        }

        public SolidColorBrush LeftGunColor
        {
            get
            {
                return new SolidColorBrush(System.Windows.Media.Color.FromRgb(leftGunBytes[0], leftGunBytes[0], leftGunBytes[0]));
            }
        }

        byte[] rightGunBytes
        {
            get
            {
                // Across the stepped range -3..16 this yields 3..41, which fits in one byte.
                return BitConverter.GetBytes((GrayScaleSelected + 4) * 2 + 1);
            }
        }
        byte[] leftGunBytes
        {
            get
            {
                // Offset 0 gives 4 and offset 16 gives 20, so the left brush ranges from
                // RGB(1,1,1) to RGB(20,20,20).
                return BitConverter.GetBytes((GrayScaleSelected + 4));
            }
        }

        public string LeftGunImage
        {
            // Offset 0 gives "/images/GreyScale/4.png" here and "8.png" for the right image.
            get { return "/images/GreyScale/" + (GrayScaleSelected + 4) + ".png"; }
        }

        public string RightGunImage
        {
            get { return "/images/GreyScale/" + ((GrayScaleSelected + 4) * 2) + ".png"; }
        }

        string _ImageSelected = "25";
        public string ImageSelected
        {
            get { return _ImageSelected; }
            set
            {
                if (_ImageSelected != value)
                {
                    _ImageSelected = value;
                    OnPropertyChanged("ImageSelected");
                }
            }
        }
        string _BigImageSourceString = "/images/25.png";
        public string BigImageSourceString
        {
            get { return _BigImageSourceString; }
            set
            {
                if (_BigImageSourceString != value)
                {
                    _BigImageSourceString = value;
                    OnPropertyChanged("BigImageSourceString");
                }
            }
        }

        public Command comSetBigImage
        {
            get
            {
                return new Command(parameter =>
                {
                    // A parameter of "25" gives "/images/25.png", which matches the initial
                    // values. A null parameter throws.
                    BigImageSourceString = "/images/" + parameter.ToString() + ".png";
                    ImageSelected = parameter.ToString();
                });
            }
        }

        public Command comGrayScaleUp
        {
            get
            {
                return new Command(parameter =>
                {
                    funcPlayClickSound();
                    GrayScaleSelected++;
                }, parameter => this.GrayScaleSelected < 16);
            }
        }
        public Command comGrayScaleDn
        {
            get
            {
                return new Command(parameter =>
                {
                    funcPlayClickSound();
                    GrayScaleSelected--;
                }, parameter => this.GrayScaleSelected > -3);
            }
        }
        public Command comSetGrayScale
        {
            get
            {
                return new Command(parameter =>
                {
                    // The parameter must be a numeric string. The command does not check the
                    // -3..16 range.
                    GrayScaleSelected = Int32.Parse((string)parameter);
                });
            }
        }

        public Command comBack
        {
            get
            {
                return new Command(parameter =>
                {
                    funcPlayClickSound();
                    SharedClass.sharedSleep(1);
                    // Setting DialogResult closes a window opened with ShowDialog and becomes that
                    // call's return value. With fullScreenWindow null this throws.
                    fullScreenWindow.DialogResult = false;

                });
            }
        }
        public Command comApply
        {
            get
            {
                return new Command(parameter =>
                {
                    funcPlayClickSound();
                    // Passes the same value the left brush uses, 1..20 over the stepped range.
                    SharedClass.updateENBSetting(GrayScaleSelected + 4);
                    SharedClass.sharedSleep(1);
                    // A true result here is what the install command checks before it proceeds,
                    // when that command opened this window.
                    fullScreenWindow.DialogResult = true;

                });
            }
        }
    }
}
