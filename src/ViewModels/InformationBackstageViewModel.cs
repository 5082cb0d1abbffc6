/*
 * Gathers version and edition data for an information page in the backstage, and opens the help
 * file on request. The constructor reads everything once, from static application values and the
 * injected BackEndInformation. It stores the values in properties kept through the base class's
 * Get and Set helpers, so the page binds to settled values. MEF creates a new instance for each
 * import, so the data is read again each time the page is built.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.Linq;

using DevExpress.Xpf.Core;

using Microsoft.Practices.Prism.Events;

using Brimerel.MIP.Platform.Domain;
using Brimerel.MIP.UI.App.WpfUI.Common;
using Brimerel.MIP.UI.App.WpfUI.Common.Commands;
using Brimerel.MIP.UI.App.WpfUI.Common.ViewModels;
using Brimerel.MIP.UI.App.WpfUI.Resources;

namespace Brimerel.MIP.UI.App.WpfUI.ViewModels
{
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class InformationBackstageViewModel : BackstageViewModelBase
    {
        [ImportingConstructor]
        public InformationBackstageViewModel(IEventAggregator eventAggregator, IFacadeFactory factory, BackEndInformation beInformation)
            : base(eventAggregator)
        {
            UiVersionNumber = PlatformVariables.ApplicationVersionLong;
            // First throws if no entry has the key "Platform", so construction fails when the back
            // end reports no platform version.
            PlatformVersionNumber = beInformation.VersionInfos.First(i => i.Key == "Platform").Value;
            ProductVersionNumber = beInformation.VersionInfos.FirstOrDefault(i => i.Key != "Platform").Value;
            SerialNumber = "1234-9999";
            ApplicationName = PlatformVariables.ApplicationNameLongWithoutVersion;

            // Every application version other than Drug gets the research edition text.
            if (beInformation.ApplicationVersion == ApplicationVersion.Drug)
            {
                VersionText = App_WpfUI.SplashDrugDiscoveryEdition;
            }
            else
            {
                VersionText = App_WpfUI.SplashResearchEdition;
            }

            OpenHelpCommand = new RelayCommand(_ => OpenHelp());
        }

        public RelayCommand OpenHelpCommand { get; private set; }

        public string VersionText
        {
            get
            {
                return Get<string>();
            }

            set
            {
                Set(value);
            }
        }

        public string ApplicationName
        {
            get
            {
                return Get<string>();
            }

            set
            {
                Set(value);
            }
        }

        public string UiVersionNumber
        {
            get
            {
                return Get<string>();
            }

            set
            {
                Set(value);
            }
        }

        public string PlatformVersionNumber
        {
            get
            {
                return Get<string>();
            }

            set
            {
                Set(value);
            }
        }

        public string ProductVersionNumber
        {
            get
            {
                return Get<string>();
            }

            set
            {
                Set(value);
            }
        }

        public string SerialNumber
        {
            get
            {
                return Get<string>();
            }

            set
            {
                Set(value);
            }
        }

        /// <summary>
        /// Opens the help file from the program's folder, whatever the working directory.
        /// </summary>
        private void OpenHelp()
        {
            // Process.Start on a .chm path opens the file with the shell's associated viewer. A
            // missing file or a missing association throws, and the catch below handles it.
            try
            {
                Process.Start(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SkanIt.chm"));
            }
            catch (Exception ex)
            {
                // Any failure is shown in a message box with only the exception text, and the page
                // keeps running.
                DXMessageBox.Show(ex.Message);
            }
        }
    }
}
