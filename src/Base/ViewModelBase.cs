using SomniumConfig.ViewModels;

namespace SomniumConfig.Base
{
    public class ViewModelBase : PropertyChangedBase
    {
        protected bool initialized = false;

        public void funcPlayClickSound()
        {
            SharedClass.PlaySound(soundEnum.click);
        }

        /// <summary>
        /// Plays the click only when the new selection differs from the current one. For example,
        /// parameter "3" with current 3 is silent.
        /// </summary>
        public void funcPlayClickSound(object parameter, int current)
        {
            if (parameter.ToString() != current.ToString())
                funcPlayClickSound();
        }

        public virtual Command comButtonExit
        {
            get
            {
                return new Command(parameter =>
                {
                    funcPlayClickSound();
                    // Lets the click finish before the application closes.
                    SharedClass.sharedSleep(1);
                    SharedClass.StaticCloseApplication();
                });
            }
        }

        /// <summary>
        /// Sets both settings pages to their defaults. Nothing is written until Apply.
        /// </summary>
        public virtual Command comButtonDefault
        {
            get
            {
                return new Command(parameter =>
                {
                    funcPlayClickSound();
                    SharedClass.DefaultEverything();
                });
            }
        }

        /// <summary>
        /// In the mod list, "+" marks a mod as on and "-" as off. Example: (true, "Wild Wasteland")
        /// replaces "-Wild Wasteland" with "+Wild Wasteland". There is no initialized check here, so
        /// callers must guard.
        /// </summary>
        protected void funcToggleMod(bool trueFalse, string modName)
        {
            string first = trueFalse ? "-" : "+";
            string second = trueFalse ? "+" : "-";

            SharedClass.replaceText(SharedClass.modlistPath, first + modName, second + modName);
        }
    }
}
