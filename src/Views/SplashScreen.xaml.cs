using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Brimerel.MIP.UI.App.WpfUI.Resources;

namespace Brimerel.MIP.UI.App.WpfUI.Views
{
    // SplashScreen
    // Description: Class for SplashScreen
    public partial class SplashScreen
    {
        private readonly ConcurrentQueue<string> _texts;
        private readonly Task<bool> _updateTask;

        // _ready
        // Description: To check if the splashscreen is ready
        private bool _ready;

        // Constructor
        // Description: Constructor for SplashScreen
        public SplashScreen(bool isDDE)
        {
            _texts = new ConcurrentQueue<string>();
            // Created but not started; AddUpdate starts it on the first message, so a splash with
            // no updates never runs the loop.
            _updateTask = new Task<bool>(()=>{
                while (!_ready)
                {
                    var text = string.Empty;
                    // Drains every queued text before checking _ready again, so texts queued
                    // before HasUpdates are still shown.
                    while (_texts.TryDequeue(out text))
                    {
                        // Send priority runs the update ahead of other pending dispatcher work, so
                        // each text appears while startup keeps the UI thread busy.
                        Dispatcher.Invoke(() => {
                            UpdateText.Text = text;
                        }, System.Windows.Threading.DispatcherPriority.Send);
                        // The 200 ms pause keeps each message on screen long enough to be read.
                        Thread.Sleep(200);
                    }
                    Thread.Sleep(200);
                }
                return true;
            });

            InitializeComponent();

            if (isDDE)
            {
                Subtitle.Text = App_WpfUI.SplashDrugDiscoveryEdition;
            }
            else
            {
                Subtitle.Text = App_WpfUI.SplashResearchEdition;
            }
        }

        // AddUpdate
        // Description: To update the updatetext
        public void AddUpdate(string text)
        {
            _texts.Enqueue(text);
            // Only the first call starts the task; a later call after it has finished only
            // enqueues, and that text is never displayed.
            if (_updateTask.Status == TaskStatus.Created)
            {
                _updateTask.Start();
            }
        }

        // HasUpdates
        // Description: Marks the splashscreen ready and waits until the queued texts are shown
        public async Task<bool> HasUpdates()
        {
            // If AddUpdate was never called, the task is never started and this await never
            // completes.
            _ready = true;
            return await _updateTask;
        }

        // SkanItVideo_MediaFailed
        // Description: Shows splashscreen base image when skanit video fails to play
        private void SkanItVideo_MediaFailed(object sender, ExceptionRoutedEventArgs e)
        {
            // When video fails to open, splash screen base image will be shown
            SkanItVideo.Visibility = Visibility.Hidden;
            // The static image replaces the hidden video so the splash is never left blank.
            TopImage.Visibility = Visibility.Visible;
        }
    }
}
