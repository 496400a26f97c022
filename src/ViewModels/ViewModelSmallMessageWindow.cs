/*
 * View model for a small two-button dialog. It holds the title, description and button captions,
 * and hides the second button when its caption is blank. It closes the window held in smw by
 * setting DialogResult: comBackAnyway sets false, and comApplyandExit plays the click sound and
 * sets true, which the caller reads back from ShowDialog.
 */
using SomniumConfig.Base;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;

using System.Windows.Threading;

namespace SomniumConfig.ViewModels
{
    public class ViewModelSmallMessageWindow : ViewModelBase
    {
        /// <summary>
        /// The window this model closes; both commands do nothing while it is null, so it must be
        /// set before the buttons can close the dialog.
        /// </summary>
        public SmallMessageWindow smw;


        private string _MessageTitle;
        public string MessageTitle
        {
            get { return _MessageTitle; }
            set
            {
                if (_MessageTitle != value)
                {
                    _MessageTitle = value;
                    OnPropertyChanged();
                }
            }
        }
        private string _MessageDesc;
        public string MessageDesc
        {
            get { return _MessageDesc; }
            set
            {
                if (_MessageDesc != value)
                {
                    _MessageDesc = value;
                    OnPropertyChanged();
                }
            }
        }



        private string _MessageButtonYes;
        public string MessageButtonYes
        {
            get { return _MessageButtonYes; }
            set
            {
                if (_MessageButtonYes != value)
                {
                    _MessageButtonYes = value;
                    OnPropertyChanged();
                }
            }
        }
        private string _MessageButtonNo;
        public string MessageButtonNo
        {
            get { return _MessageButtonNo; }
            set
            {
                if (_MessageButtonNo != value)
                {
                    _MessageButtonNo = value;
                    OnPropertyChanged();
                    // VisibilityButtonNo is derived from this caption, so its change is raised
                    // here as well.
                    OnPropertyChanged("VisibilityButtonNo");

                }
            }
        }
        /// <summary>
        /// A null, empty or whitespace-only caption collapses the button, e.g. " ", while "Return"
        /// shows it.
        /// </summary>
        public Visibility VisibilityButtonNo => string.IsNullOrWhiteSpace(_MessageButtonNo) ? Visibility.Collapsed : Visibility.Visible;


        public Command comBackAnyway
        {
            get
            {
                return new Command(
                        (parameter) =>
                        {
                            // Setting DialogResult on a window opened with ShowDialog closes it
                            // and makes ShowDialog return false.
                            if (smw != null) smw.DialogResult = false;

                        });
            }
        }

        public Command comApplyandExit
        {
            get
            {
                return new Command(
                        (parameter) =>
                        {
                            funcPlayClickSound();
                            if (smw != null) smw.DialogResult = true;
                        });
            }
        }



    }
}
