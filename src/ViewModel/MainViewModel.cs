/*
 * View model for the main window: it holds an observable list of Diplom records loaded from the
 * IDataService and a single record, Dipl, that the form edits. Commands load, search, save and
 * delete records through the service. After a save or delete, NewDiplom resets the form to a new
 * record that carries over every field except D1 and Id. Through the MVVM Light Messenger it takes
 * any Diplom sent in a DiplomMessageCommunicator as the edited record, and it sends out the
 * service proxy or a record. Print and Check hand Dipl to a new DocPDF.
 */
namespace FillBlank.ViewModel
{
  using System.Collections.ObjectModel;
  using GalaSoft.MvvmLight;
  using GalaSoft.MvvmLight.CommandWpf;
  using GalaSoft.MvvmLight.Messaging;
  using MvvmDialogs;
  using System.Windows;
  using System.Windows.Input;
  using System.Linq;

  using Model;

  public class MainViewModel : ViewModelBase
  {
    private readonly IDataService _serviceProxy;
    private readonly IDialogService dialogService;
    private ViewModelBase _currentViewModel;
    private ObservableCollection<Diplom> _Diploms;

    private Diplom _Dipl;

    public ObservableCollection<Diplom> Diploms
    {
      get { return _Diploms; }
      set
      {
        // Only a full replacement of the collection raises this change; the methods below clear
        // and refill the same instance, so bound views keep their collection.
        _Diploms = value;
        RaisePropertyChanged("Diploms");
      }
    }

    public Diplom Dipl
    {
      get => _Dipl;
      set
      {
        _Dipl = value;
        RaisePropertyChanged("Dipl");
      }
    }

    private string _DiplomFio;
    public string DiplomFio
    {
      get => _DiplomFio;
      set {
        _DiplomFio = value;
        RaisePropertyChanged("DiplomFio");
      }
    }

    public RelayCommand ReadAllCommand { get; set; }
    public RelayCommand<Diplom> SaveCommand { get; set; }
    public RelayCommand<Diplom> DeleteCommand { get; set; }
    public RelayCommand DeleteGradeCommand { get; set; }
    public RelayCommand DeleteCourseCommand { get; set; }
    public RelayCommand NewCommand { get; set; }
    public RelayCommand SearchCommand { get; set; }
    public RelayCommand<Diplom> SendDiplomCommand { get; set; }

    public RelayCommand HelpCommand { get; set; }
    public RelayCommand ParamsCommand { get; set; }
    public RelayCommand PrintCommand { get; set; }
    public RelayCommand CheckCommand { get; set; }

    public ICommand TabSelectionChangedCommand { get; set; }
    public RelayCommand SendServiceCommand { get; set; }

    private ISettingsModel _settings = SettingsModelBuilder.GetNewSettings();
    public MainViewModel(IDataService servPxy, IDialogService dialogService)
    {
      _serviceProxy = servPxy;
      this.dialogService = dialogService;

      Diploms = new ObservableCollection<Diplom>();
      Dipl = new Diplom();
      // The form starts on an empty record whose D0, the first date DocPDF prints, is today.
      Dipl.D0 = System.DateTime.Now;

      ReadAllCommand = new RelayCommand(GetDiploms);
      SaveCommand = new RelayCommand<Diplom>(SaveDiplom, CanSaveDiplom);
      DeleteCommand = new RelayCommand<Diplom>(DeleteDiplom, CanDeleteDiplom);
      NewCommand = new RelayCommand(NewDiplom, CanNewDiplom);
      SearchCommand = new RelayCommand(SearchDiplom);
      HelpCommand = new RelayCommand(Help);
      ParamsCommand = new RelayCommand(Params);
      PrintCommand = new RelayCommand(Print);
      CheckCommand = new RelayCommand(Check);
      SendServiceCommand = new RelayCommand(SendService);
      SendDiplomCommand = new RelayCommand<Diplom>(SendDiplom);
      // Registration comes last, after Dipl has been created.
      ReceiveDiplom();
    }

    private void SendService()
    {
      if (_serviceProxy != null)
        Messenger.Default.Send(new MessageInfrastructure.DialogMessageCommunicator() { ServiceProxy = _serviceProxy });
    }

    private bool CanSaveDiplom(Diplom arg)
    {
      // The argument is ignored; saving is allowed whenever the edited record has a non-empty D1.
      return !string.IsNullOrEmpty(Dipl.D1);
    }

    bool CanNewDiplom()
    {
      // A new record can be started only after the current one has been stored, which means its Id
      // is not zero.
      return Dipl.Id != 0;
    }

    void NewDiplom()
    {
      // D0 and D2 to D16 are copied but D1 and Id are not, so the next entry starts with the same
      // details and a blank D1.
      var newDipl = new Diplom();
      newDipl.D0 = Dipl.D0;
      newDipl.D2 = Dipl.D2;
      newDipl.D3 = Dipl.D3;
      newDipl.D4 = Dipl.D4;
      newDipl.D5 = Dipl.D5;
      newDipl.D6 = Dipl.D6;
      newDipl.D7 = Dipl.D7;
      newDipl.D8 = Dipl.D8;
      newDipl.D9 = Dipl.D9;
      newDipl.D10 = Dipl.D10;
      newDipl.D11 = Dipl.D11;
      newDipl.D12 = Dipl.D12;
      newDipl.D13 = Dipl.D13;
      newDipl.D14 = Dipl.D14;
      newDipl.D15 = Dipl.D15;
      newDipl.D16 = Dipl.D16;
      Dipl = newDipl;
     }

    bool CanDeleteDiplom(Diplom arg)
    {
      return Dipl.Id != 0;
    }
    void DeleteDiplom(Diplom obj)
    {
      var result = MessageBox.Show("Удалить?", "Потверждение", MessageBoxButton.YesNo, MessageBoxImage.Question);
      if ((result == MessageBoxResult.No)) { return; }
      // A record with Id 0 was never stored, so only the form is reset.
      if (obj.Id != 0)
      {
        _serviceProxy.DeleteDiplom(obj);
        Diploms.Remove(Dipl);
      }
      NewDiplom();
    }
    public ViewModelBase CurrentViewModel
    {
      get { return _currentViewModel; }
      set
      {
        if (_currentViewModel == value) { return; }
        _currentViewModel = value;
        RaisePropertyChanged("CurrentViewModel");
      }
    }

    void GetDiploms()
    {
      // The wait cursor shows until the using block ends, and the list is refilled in place from
      // the service.
      using (new WpfWaitCursor())
      {
        Diploms.Clear();
        foreach (Diplom diplom in _serviceProxy.GetDiploms())
        {
          Diploms.Add(diplom);
        }
      }

    }

    void SaveDiplom(Diplom dpl)
    {
      using (new WpfWaitCursor())
      {
        if (dpl.Id == 0)
        {
          // A zero Id marks an unsaved record; CreateDiplom returns the new key, and if that key
          // is zero the record is not added to the list.
          dpl.Id = _serviceProxy.CreateDiplom(dpl);
          if (dpl.Id != 0)
          {
            Diploms.Add(Dipl);
          }
        }
        else
        {
          _serviceProxy.UpdateDiplom(dpl);
        }
        NewDiplom();
        RaisePropertyChanged("Dipl");
      }
    }

    void SearchDiplom()
    {
      Diploms.Clear();

      // All records are loaded and filtered in memory by a case-sensitive prefix match on D1; a
      // null search text becomes "" and matches every record whose D1 is not null.
      foreach (Diplom d in _serviceProxy.GetDiploms().
        Where(e=>e.D1 != null && e.D1.StartsWith(DiplomFio ?? "")))
      {
        Diploms.Add(d);
      }
    }
    private void SendDiplom(Diplom dpl)
    {
      if (dpl != null)
        Messenger.Default.Send(new MessageInfrastructure.DiplomMessageCommunicator() { Dpl = dpl });
    }


    private void ReceiveDiplom()
    {
      if (Dipl != null)
        Messenger.Default.Register<MessageInfrastructure.DiplomMessageCommunicator>(this, dpl => Dipl = dpl.Dpl);
    }

    private void Help()
    {
      this.HelpShow(viewModel => this.dialogService.ShowDialog<HelpDialog>(this, viewModel));
    }

    private void HelpShow(System.Func<HelpDialogViewModel, bool?> showDialog)
    {
      var viewModel = new HelpDialogViewModel();
      bool? result = showDialog(viewModel);
      // The dialog's view model is cleaned up once the dialog has closed, whatever the dialog
      // returned.
      viewModel.Cleanup();
      if (result == true)
      {
      }
    }

    private void Params()
    {
      this.ParamsShow(viewModel => this.dialogService.ShowDialog<ParamsDialog>(this, viewModel));
    }
    private void ParamsShow(System.Func<ParamsDialogViewModel, bool?> showDialog)
    {
      // The parameters dialog gets the same service proxy as this view model.
      var viewModel = new ParamsDialogViewModel(_serviceProxy);
      bool? result = showDialog(viewModel);
      if (result == true)
      {
      }
    }

    void Print()
    {
      // A new DocPDF is built on each call, so it reloads the settings and uses the record as it
      // is at that moment.
      DocPDF doc = new DocPDF(Dipl);
      doc.Print();
    }

    void Check()
    {
      DocPDF doc = new DocPDF(Dipl);
      doc.Check();
    }
  }
}
