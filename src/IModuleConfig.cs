using System.Collections.Generic;

namespace Brimerel.MIP.UI.App.WpfUI
{
    /// <summary>
    /// Object representation of the content of the IModuleConfiguration implementations
    /// </summary>
    public interface IModuleConfig
    {
        /// <summary>
        /// Only a getter is exposed. Whether entries can be added depends on the list that the
        /// implementation returns.
        /// </summary>
        IList<ModuleOpenConfiguration> Config { get; }
    }

}
