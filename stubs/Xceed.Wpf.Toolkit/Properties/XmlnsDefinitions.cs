// Stand-in for the Xceed WPF Toolkit: maps the toolkit's XAML namespace to the stand-in types.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/toolkit", "Xceed.Wpf.Toolkit")]
