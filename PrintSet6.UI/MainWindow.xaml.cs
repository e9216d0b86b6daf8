/*
 * The main window; InitializeComponent loads the content its XAML defines.
 */
using System.Windows;

namespace PrintSet6.UI
{
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }
    }
}
