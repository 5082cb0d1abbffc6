// Stand-in for Prism 4: a module catalog read from a XAML resource, and the modules it names.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Markup;

namespace Microsoft.Practices.Prism.Modularity
{
    public interface IModuleCatalog
    {
        IEnumerable<ModuleInfo> Modules { get; }
    }

    public interface IModule
    {
        void Initialize();
    }

    public class ModuleInfo
    {
        public string ModuleName { get; set; }

        /// <summary>Assembly-qualified name of the module's type.</summary>
        public string ModuleType { get; set; }
    }

    [ContentProperty("Items")]
    public class ModuleCatalog : IModuleCatalog
    {
        public ModuleCatalog()
        {
            Items = new Collection<ModuleInfo>();
        }

        public Collection<ModuleInfo> Items { get; private set; }

        public IEnumerable<ModuleInfo> Modules
        {
            get { return Items; }
        }

        /// <summary>Loads the catalog from a XAML file among the application's resources.</summary>
        public static ModuleCatalog CreateFromXaml(Uri builderResourceUri)
        {
            var resource = System.Windows.Application.GetResourceStream(builderResourceUri);
            using (var stream = resource.Stream)
            {
                return (ModuleCatalog)System.Windows.Markup.XamlReader.Load(stream);
            }
        }
    }
}
