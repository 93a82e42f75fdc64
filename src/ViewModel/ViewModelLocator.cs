/*
 * Sets SimpleIoc as the service locator, registers the dialog service, the data service and the
 * main view model, and exposes the main view model for binding.
 */
using CommonServiceLocator;
using FillBlank.Model;
using GalaSoft.MvvmLight.Ioc;
using MvvmDialogs;

namespace FillBlank.ViewModel
{
    public class ViewModelLocator
    {
        public ViewModelLocator()
        {
            ServiceLocator.SetLocatorProvider(() => SimpleIoc.Default);

            SimpleIoc.Default.Register<IDialogService>(() => new DialogService());
            SimpleIoc.Default.Register<IDataService>(() => new DataService());

            SimpleIoc.Default.Register<MainViewModel>();
            
        }
        public MainViewModel MainWindow
        {
            get
            {
                // SimpleIoc hands back the same cached instance on each call.
                return ServiceLocator.Current.GetInstance<MainViewModel>();
            }
        }
    }
}
