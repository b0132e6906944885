// Stand-in for the Xceed WPF Toolkit: the XAML namespace its users name (xmlns:xctk); the toolkit's controls
// come in with the client parts that use them (001 uses none).
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/toolkit", "Xceed.Wpf.Toolkit")]
