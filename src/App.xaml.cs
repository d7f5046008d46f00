using System.Windows;

namespace Music_Store_WPF_Mockup_New
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
    }
}
