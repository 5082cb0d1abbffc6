/*
 * View model for the main window that loads the user's settings at construction, places the window
 * on a screen that contains its saved position, and writes window geometry, state and theme back
 * into the same UserSettings object. The settings are saved when Close runs, which the
 * ApplicationClosing event triggers, and the result is published as UserSettingsUpdated.
 * Application settings are loaded alongside and reloaded when the facade reports a change, which
 * then raises AutoLockSettingsChanged via the dispatcher. Loading and saving block on task
 * results, so they run synchronously on the calling thread.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using System.Linq.Expressions;
using Microsoft.Practices.Prism.Events;
using Brimerel.MIP.Platform.Domain;
using Brimerel.MIP.UI.App.WpfUI.Common;
using Brimerel.MIP.UI.App.WpfUI.Common.ViewModels;

namespace Brimerel.MIP.UI.App.WpfUI.ViewModels
{
    public class ShellViewModel : ViewModelBase
    {
        #region events

        public event EventHandler AutoLockSettingsChanged;

        #endregion
        
        #region fields

        private ISettingsFacade _settingsFacade;
        private IEventAggregator _eventAggregator;
        /// <summary>
        /// Replaced in Initialize by the loaded settings; all window properties read and write
        /// through this object, so it is what Close saves.
        /// </summary>
        private UserSettings _settings = new UserSettings();

        private ApplicationSettings _applicationSettings;

        #endregion

        #region constructor

        public ShellViewModel(ISettingsFacade settingsFacade, IEventAggregator eventAggregator)
            : base(Guid.Empty)
        {
            _settingsFacade = settingsFacade;
            _eventAggregator = eventAggregator;
            _eventAggregator.GetEvent<ApplicationClosing>().Subscribe(_ => Close());
            _eventAggregator.GetEvent<ThemeChanged>().Subscribe(themeName => SetTheme(themeName));
            _eventAggregator.GetEvent<TitleChangeRequest>().Subscribe(title => SetTitle(title));
            SetTitle(string.Empty);
            Initialize();
            // Subscribed after Initialize, so theme changes made elsewhere are copied into the
            // settings object and saved on Close.
            ThemeObject.DefaultInstance.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == "Theme")
                {
                    _settings.WindowTheme = Theme;
                }
            };
        }

        #endregion

        #region commands
        
        /// <summary>
        /// Supplied by the view; UpdateDimensions reads the tuple as Top, Left, Width, Height, in
        /// pixels.
        /// </summary>
        public Func<Tuple<double, double, double, double>> GetWindowSize { get; set; }
        #endregion
        
        #region properties

        public string WindowTitle
        {
            get { return Get<string>(); }
            set { Set(value); }
        }
        
        // not managed via automatic properties to avoid recursion loops and redundant calls

        public WindowState WindowState
        {
            // An empty stored state reads as Normal; the setter compares with this parsed value,
            // so it notifies only on a real change.
            get
            {
                if (!string.IsNullOrEmpty(_settings.WindowState))
                {
                    return (WindowState) Enum.Parse(typeof (WindowState), _settings.WindowState);
                }
                return WindowState.Normal;
            }
            set {
                if (WindowState != value)
                {
                    _settings.WindowState = value.ToString();
                    OnPropertyChanged(() => WindowState);
                }
            }
        }

        /// <summary>
        /// Width, Height, Top and Left write straight into the settings object and notify only when
        /// the value differs.
        /// </summary>
        public double Width {
            get { return _settings.WindowWidth; }
            set
            {
                if (Width != value)
                {
                    _settings.WindowWidth = value;
                    OnPropertyChanged(() => Width);
                }
            }
        }
        public double Height {
            get { return _settings.WindowHeight; }
            set
            {
                if (Height != value)
                {
                    _settings.WindowHeight = value;
                    OnPropertyChanged(() => Height);
                }
            }
        }
        public double Top {
            get { return _settings.WindowTop; }
            set
            {
                if (Top != value)
                {
                    _settings.WindowTop = value;
                    OnPropertyChanged(() => Top);
                }
            }

        }

        public double Left
        {
            get { return _settings.WindowLeft; }
            set
            {
                if (Left != value)
                {
                    _settings.WindowLeft = value;
                    OnPropertyChanged(() => Left);
                }
            }
        }

        public TimeSpan AutoLockTime
        {
            get
            {
                // Filled by Initialize during construction, so this throws only if the facade
                // returned no application settings.
                if (_applicationSettings == null)
                {
                    throw new Exception("Application settings not yet available");
                }
                return TimeSpan.FromSeconds(_applicationSettings.AutoLockTimeInSeconds);
            }
        }
        public bool IsAutoLockEnabled
        {
            get
            {
                if (_applicationSettings == null)
                {
                    throw new Exception("Application settings not yet available");
                }
                // Auto-lock applies to every application version except Viewer.
                return _applicationSettings.ApplicationVersion != ApplicationVersion.Viewer;
            }
        }

        #endregion

        #region public methods

        public void Initialize()
        {
            // Blocks on the task until the user settings arrive.
            var getSettingsTask = _settingsFacade.GetUserSettings();
            _settings = getSettingsTask.Result;
            GetApplicationSettings();
            _settingsFacade.UpdateApplicationSettingsEvent += (s, e) => OnApplicationSettingsChanged();
            // An empty UserLanguage is taken as settings never stored: defaults fill the primary
            // screen maximized, and the method returns before any screen search.
            if (string.IsNullOrEmpty(_settings.UserLanguage))
            {
                _settings.WindowState = System.Windows.WindowState.Maximized.ToString();
                _settings.WindowTheme = "LightGray";
                _settings.WindowWidth = SystemParameters.FullPrimaryScreenWidth;
                _settings.WindowHeight = SystemParameters.FullPrimaryScreenHeight;
                _settings.WindowTop = Screen.PrimaryScreen.WorkingArea.Top;
                _settings.WindowLeft = Screen.PrimaryScreen.WorkingArea.Left;
                _settings.UserLanguage = "en";
                WindowState = WindowState.Maximized; // trigger setting of window values
                PutToPrimaryScreen();
                SetTheme(_settings.WindowTheme);
                return;
            }

            // Enum.Parse throws if the stored string is not a WindowState name.
            WindowState = (WindowState)Enum.Parse(typeof(WindowState), _settings.WindowState);

            System.Drawing.Point p;
            // A maximized window is matched by the centre of its saved rectangle, a normal one by
            // its top-left corner; e.g. left 1920 and width 1920 give x 2880.
            if (WindowState == System.Windows.WindowState.Maximized)
            {
                p = new System.Drawing.Point((int) (_settings.WindowLeft + _settings.WindowWidth/2),
                              (int) (_settings.WindowTop + _settings.WindowHeight/2));
            }
            else
            {
                p = new System.Drawing.Point((int)_settings.WindowLeft, (int)_settings.WindowTop); 
            }

            // The primary rectangle uses the working-area origin with the full primary screen size
            // in device-independent units.
            var primRect = new System.Drawing.Rectangle(Screen.PrimaryScreen.WorkingArea.X,
                                        Screen.PrimaryScreen.WorkingArea.Y,
                                        (int)SystemParameters.FullPrimaryScreenWidth,
                                        (int)SystemParameters.FullPrimaryScreenHeight);
            if (primRect.Contains(p))
            {
                if (WindowState == System.Windows.WindowState.Maximized)
                {
                    // Maximized on the primary screen fills it; a normal window keeps its saved
                    // bounds.
                    PutToPrimaryScreen();
                }
                else
                {
                    Top = _settings.WindowTop;
                    Left = _settings.WindowLeft;
                    Width = _settings.WindowWidth;
                    Height = _settings.WindowHeight;
                }
            }
            else // search for the matching screen
            {
                // Converts pixels to device-independent units, e.g. a screen 2880 pixels wide over
                // 1920 units gives 1.5.
                double scale = Screen.PrimaryScreen.Bounds.Width/SystemParameters.PrimaryScreenWidth;
                // The first screen whose scaled working area contains the point wins; maximized
                // fills that area, normal restores the saved bounds, and the early return sets the
                // theme only once.
                foreach (var screen in Screen.AllScreens)
                {
                    var screenRect = new System.Drawing.Rectangle((int) (screen.WorkingArea.X/scale),
                                                                  (int) (screen.WorkingArea.Y/scale),
                                                                  (int) (screen.WorkingArea.Width/scale),
                                                                  (int) (screen.WorkingArea.Height/scale));
                    if (screenRect.Contains(p))
                    {
                        if (WindowState == System.Windows.WindowState.Maximized)
                        {
                            Top = screenRect.Top;
                            Left = screenRect.Left;
                            Width = screenRect.Width;
                            Height = screenRect.Height;
                        }
                        else
                        {
                            Top = _settings.WindowTop;
                            Left = _settings.WindowLeft;
                            Width = _settings.WindowWidth;
                            Height = _settings.WindowHeight;
                        }
                        SetTheme(_settings.WindowTheme);
                        return;
                    }
                }

                // we found no screen
                PutToPrimaryScreen();
            }
            // Reached for the primary-screen and no-match cases; the screen search sets the theme
            // before returning.
            SetTheme(_settings.WindowTheme);
        }

        public override void Close()
        {
            if (_settingsFacade != null)
            {
                // Blocks until the save finishes; the result is published even when it is false.
                var settingsUpdated = _settingsFacade.UpdateUserSettings(_settings).Result;
                OnUserSettingsUpdated(settingsUpdated);
            }
        }

        /// <summary>
        /// Only the horizontal span is checked: left counts as shown if it lies between the
        /// leftmost screen edge and the rightmost right edge, so gaps between screens count as
        /// inside.
        /// </summary>
        public bool IsInDisplay(double left)
        {
            var screens = Screen.AllScreens;
            if (screens.Select(s => s.Bounds.Left).Min() > left)
                return false;
            if (screens.Select(s => s.Bounds.Right).Max() < left)
                return false;
            return true;
        }

        public void UpdateDimensions()
        {
            if (GetWindowSize != null)
            {
                // Divides by the pixel-to-unit scale, e.g. 1500 pixels at scale 1.5 become 1000
                // units; nothing happens while GetWindowSize is unset.
                var windowSize = GetWindowSize();
                double scale = Screen.PrimaryScreen.Bounds.Width / SystemParameters.PrimaryScreenWidth;
                Top = windowSize.Item1 / scale;
                Left = windowSize.Item2 / scale; 
                Width = windowSize.Item3 / scale;
                Height = windowSize.Item4 / scale;
            }
        }

        #endregion

        #region Helpers
        
        private void PutToPrimaryScreen()
        {
            // Uses the primary working area's origin with the full primary screen size, the same
            // rectangle Initialize tests against.
            Top = Screen.PrimaryScreen.WorkingArea.Top;
            Left = Screen.PrimaryScreen.WorkingArea.Left;
            Width = SystemParameters.FullPrimaryScreenWidth;
            Height = SystemParameters.FullPrimaryScreenHeight;
        }

        private void SetTheme(string themeName)
        {
            // Storing the name in the settings object makes it part of what Close saves.
            _settings.WindowTheme = themeName;
            Theme = _settings.WindowTheme;
        }

        private void SetTitle(string title)
        {
            // Empty or null gives just the application name; e.g. "Run 1" gives "Run 1 - "
            // followed by the name.
            if (string.IsNullOrEmpty(title))
            {
                WindowTitle = PlatformVariables.ApplicationNameMediumLong;
            }
            else
            {
                WindowTitle = $"{title} - {PlatformVariables.ApplicationNameMediumLong}";
            }
        }

        private void GetApplicationSettings()
        {
            // Blocks on the facade task, including when called from the change handler.
            var getApplicationSettingsTask = _settingsFacade.GetApplicationSettings();
            _applicationSettings = getApplicationSettingsTask.Result;
        }

        #endregion

        #region Event handler

        private void OnApplicationSettingsChanged()
        {
            GetApplicationSettings();
            if (AutoLockSettingsChanged != null)
            {
                // The handler is raised later via DispatcherHelper.ExecuteWhenIdle, after the
                // settings field has already been refreshed.
                DispatcherHelper.ExecuteWhenIdle(()=>AutoLockSettingsChanged(this, EventArgs.Empty));
            }
        }

        private void OnUserSettingsUpdated(bool success)
        {
            // Publishes the save result so other parts can react to success or failure.
            _eventAggregator.GetEvent<UserSettingsUpdated>().Publish(success);
        }

        #endregion
    }
}
