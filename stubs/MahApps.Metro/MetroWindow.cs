// Stand-in for MahApps.Metro, which can't be had here: only MetroWindow, the window class that the
// program's windows derive from, as a plain WPF Window, mapped to MahApps' xml namespace.
using System.Windows;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://metro.mahapps.com/winfx/xaml/controls", "MahApps.Metro.Controls")]

namespace MahApps.Metro.Controls
{
    public class MetroWindow : Window
    {
    }
}
