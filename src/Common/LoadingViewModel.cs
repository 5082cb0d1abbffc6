using System;

namespace Brimerel.MIP.UI.App.WpfUI.Common
{
    /// <summary>
    /// View model of the placeholder shown while a view is built.
    /// </summary>
    public class LoadingViewModel : ViewModelBase
    {
        public LoadingViewModel()
            : base(Guid.Empty)
        {
        }
    }
}
