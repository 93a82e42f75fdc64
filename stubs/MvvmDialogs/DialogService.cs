// Stand-in for the MvvmDialogs library, which is not served here: the members FillBlank calls.
// DialogService shows the dialog window for a view model and closes it with the view model's
// DialogResult.
using System.ComponentModel;
using System.Linq;
using System.Windows;

namespace MvvmDialogs
{
    public interface IModalDialogViewModel : INotifyPropertyChanged
    {
        bool? DialogResult { get; }
    }

    public interface IDialogService
    {
        bool? ShowDialog<T>(INotifyPropertyChanged ownerViewModel, IModalDialogViewModel viewModel) where T : Window;
    }

    public class DialogService : IDialogService
    {
        /// <summary>
        /// The owner is the open window whose DataContext is ownerViewModel.
        /// </summary>
        public bool? ShowDialog<T>(INotifyPropertyChanged ownerViewModel, IModalDialogViewModel viewModel) where T : Window
        {
            var dialog = (T)System.Activator.CreateInstance(typeof(T));
            dialog.DataContext = viewModel;
            dialog.Owner = Application.Current.Windows.Cast<Window>().FirstOrDefault(window => window.DataContext == ownerViewModel);

            PropertyChangedEventHandler closeOnResult = (sender, e) =>
            {
                if (e.PropertyName == nameof(IModalDialogViewModel.DialogResult) && dialog.IsVisible)
                    dialog.DialogResult = viewModel.DialogResult;
            };
            viewModel.PropertyChanged += closeOnResult;
            try
            {
                return dialog.ShowDialog();
            }
            finally
            {
                viewModel.PropertyChanged -= closeOnResult;
            }
        }
    }
}
