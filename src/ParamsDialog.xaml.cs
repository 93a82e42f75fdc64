/*
 * Parameters window code-behind; its constructor only loads the XAML layout.
 */
using System.Windows;

namespace FillBlank
{
    public partial class ParamsDialog : Window
    {
        public ParamsDialog()
        {
            InitializeComponent();
        }
    }
}
