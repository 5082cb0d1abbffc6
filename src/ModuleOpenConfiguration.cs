using System;
using System.Collections.Generic;

namespace Brimerel.MIP.UI.App.WpfUI
{
    /// <summary>
    /// object that describes how the module should be opened
    /// </summary>
    public class ModuleOpenConfiguration
    {
        public enum OpenLocation
        {
            /// <summary>
            /// Dialog is zero, so a configuration with no location set opens as a dialog.
            /// </summary>
            Dialog = 0,
            Tab,
            Backstage,
            BlockingDialog
        };

        /// <summary>
        /// constructor that intializes the dictionary
        /// </summary>
        public ModuleOpenConfiguration()
        {
            // Created here so lookups work even when no view locations are configured.
            ViewLocations = new Dictionary<string, string>();
        }

        /// <summary>
        /// the unique id of the module
        /// </summary>
        public Guid ModuleId { get; set; }

        /// <summary>
        /// where to open this module
        /// </summary>
        public OpenLocation Location { get; set; }

        /// <summary>
        /// view name that will be displayed in the tab
        /// </summary>
        public string ViewName { get; set; }

        /// <summary>
        /// setting a view location for view strings, will be used only when no view name is set
        /// </summary>
        public Dictionary<string, string> ViewLocations { get; set; }

        /// <summary>
        /// flag that states if this module allows multiple open windows or not
        /// </summary>
        public bool AllowMultiple { get; set; }

        /// <summary>
        /// get the proper view name to be shown
        /// </summary>
        /// <param name="actionParameters"></param>
        /// <returns></returns>
        public string GetViewName(object[] actionParameters)
        {
            // A fixed view name takes priority over the parameter-based lookup.
            if (!string.IsNullOrEmpty(ViewName))
            {
                return ViewName;
            }
            else
            {
                // Used when no view name is set; the first action parameter's text picks the view,
                // and a missing key throws.
                return ViewLocations[actionParameters[0].ToString()];
            }
        }
    }
}
