/*
 * Round, radio-style user control whose label text, font size, margin, click command and its
 * parameter, and circle opacity are registered dependency properties, so XAML can set and bind
 * them. Each CLR setter stores through SetValue and then calls OnPropChanged from the base class.
 * The constructor makes the control itself the DataContext of imageControl, so that element's
 * bindings read these properties, including the derived imageHeight.
 */
using SomniumConfig.Base;
using SomniumConfig.ViewModels;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Automation;

namespace SomniumConfig.Controlers
{
    public partial class myCircleRadioButton : UserControlBase
    {

        public static readonly DependencyProperty labelContentProperty = DependencyProperty.Register("labelContent", typeof(string), typeof(myCircleRadioButton), new PropertyMetadata(""));
        public string labelContent
        {
            get { return (string)GetValue(labelContentProperty); }
            // WPF bindings and XAML write dependency properties through SetValue directly, so this
            // setter and its OnPropChanged call run only when code assigns the property.
            set { SetValue(labelContentProperty, value); OnPropChanged(); }
        }

        /// <summary>
        /// Default is 23, which makes imageHeight 46.
        /// </summary>
        public static readonly DependencyProperty labelFontSizeProperty = DependencyProperty.Register("labelFontSize", typeof(int), typeof(myCircleRadioButton), new PropertyMetadata(23));
        public int labelFontSize
        {
            get { return (int)GetValue(labelFontSizeProperty); }
            set { SetValue(labelFontSizeProperty, value); OnPropChanged(); }
        }

        public static readonly DependencyProperty labelMarginProperty = DependencyProperty.Register("labelMargin", typeof(Thickness), typeof(myCircleRadioButton), new PropertyMetadata(new Thickness(5, 5, 5, 5)));
        public Thickness labelMargin
        {
            get { return (Thickness)GetValue(labelMarginProperty); }
            set { SetValue(labelMarginProperty, value); OnPropChanged(); }
        }



        /// <summary>
        /// Typed as the project's Command class rather than ICommand, and null until something
        /// assigns or binds it.
        /// </summary>
        public static readonly DependencyProperty leftClickCommandProperty = DependencyProperty.Register("leftClickCommand", typeof(Command), typeof(myCircleRadioButton), new PropertyMetadata(null));
        public Command leftClickCommand
        {
            get { return (Command)GetValue(leftClickCommandProperty); }
            set { SetValue(leftClickCommandProperty, value); OnPropChanged(); }
        }

        public static readonly DependencyProperty leftClickParameterProperty = DependencyProperty.Register("leftClickParameter", typeof(object), typeof(myCircleRadioButton), new PropertyMetadata(null));
        public object leftClickParameter
        {
            get { return GetValue(leftClickParameterProperty); }
            set { SetValue(leftClickParameterProperty, value); OnPropChanged(); }
        }

        public static readonly DependencyProperty circleOpacityProperty = DependencyProperty.Register("circleOpacity", typeof(int), typeof(myCircleRadioButton), new PropertyMetadata(0));
        public int circleOpacity
        {
            get { return (int)GetValue(circleOpacityProperty); }
            set { SetValue(circleOpacityProperty, value); OnPropChanged(); }
        }

        /// <summary>
        /// Plain computed value, not a dependency property: twice the font size, e.g. 23 gives 46,
        /// recomputed on each read.
        /// </summary>
        public int imageHeight => labelFontSize * 2;




        public myCircleRadioButton()
        {
            InitializeComponent();
            imageControl.DataContext = this;
        }


    }
}
