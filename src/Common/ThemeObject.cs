/*
 * One shared instance holds the application theme name, and ViewModelBase.Theme reads and writes
 * it. Setting a different name applies it through ThemeManager and then raises PropertyChanged;
 * setting the same name again does nothing.
 */
using System.ComponentModel;
using DevExpress.Xpf.Core;

namespace Brimerel.MIP.UI.App.WpfUI.Common
{
    /// <summary>
    /// Holds the application theme; setting it applies the theme to the controls.
    /// </summary>
    public class ThemeObject : INotifyPropertyChanged
    {
        private static readonly ThemeObject _defaultInstance = new ThemeObject();

        private string _theme;

        public event PropertyChangedEventHandler PropertyChanged;

        public static ThemeObject DefaultInstance
        {
            get { return _defaultInstance; }
        }

        public string Theme
        {
            get
            {
                return _theme;
            }

            set
            {
                if (_theme != value)
                {
                    _theme = value;
                    // The theme is applied before PropertyChanged is raised, so listeners already
                    // see the new theme in effect.
                    ThemeManager.ApplicationThemeName = value;
                    var handler = PropertyChanged;
                    if (handler != null)
                    {
                        handler(this, new PropertyChangedEventArgs("Theme"));
                    }
                }
            }
        }
    }
}
