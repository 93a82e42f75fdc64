/*
 * Help window code-behind; its constructor only loads the XAML layout.
 */
using System.Windows;

namespace FillBlank
{
    public partial class HelpDialog : Window
    {
        public HelpDialog()
        {
            InitializeComponent();
        }
    }
}
