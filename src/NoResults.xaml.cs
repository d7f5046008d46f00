/*
 * Backs a window that loads its markup and closes itself when the Ok handler runs.
 */
using System.Windows;

namespace Music_Store_WPF_Mockup_New
{
    /// <summary>
    /// Interaction logic for NoResults.xaml
    /// </summary>
    public partial class NoResults : Window
    {
        public NoResults()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Ignores both sender and event arguments, so any wired event closes the window.
        /// </summary>
        private void Ok(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
