using System.Windows;

namespace Bulk_Moz_DA_Checker
{
	/// <summary>
	/// Interaction logic for App.xaml
	/// </summary>
	public partial class App : Application
	{
	}
}
