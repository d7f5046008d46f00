/*
 * Backs a window that loads its markup and closes itself when its Ok event handler runs.
 */
using System.Windows;

namespace Music_Store_WPF_Mockup_New
{
    /// <summary>
    /// Interaction logic for AboutDialog.xaml
    /// </summary>
    public partial class AboutDialog : Window
    {
        public AboutDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Ignores sender and event arguments; any routed event wired here closes the window.
        /// </summary>
        private void Ok(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
