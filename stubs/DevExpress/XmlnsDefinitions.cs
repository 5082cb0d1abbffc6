// Stand-in for DevExpress WPF: maps the DevExpress XAML namespaces the program's XAML uses to the
// stand-in's CLR namespaces (the markup compiler looks for these in referenced assemblies only).
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/ribbon", "DevExpress.Xpf.Ribbon")]
[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/docking", "DevExpress.Xpf.Docking")]
