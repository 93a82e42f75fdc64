/*
 * View model for the modal parameters dialog. It creates its own settings model, which loads the
 * stored settings, and exposes each setting as a property that forwards to that model and raises
 * PropertyChanged on a real change; the model itself tracks Modified. Ok saves through the model,
 * which writes only if something changed, and then sets DialogResult true. The Execute methods
 * instead signal a return to the main view by sending a SimpleMessage through the default
 * Messenger. A short fixed list of font families is offered for choosing fonts.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using System.ComponentModel;
using System.Windows.Media;
using FillBlank.Model;
using MvvmDialogs;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Messaging;
using FillBlank.MessageInfrastructure;

namespace FillBlank.ViewModel
{
    public class ParamsDialogViewModel : ViewModelBase, IModalDialogViewModel, INotifyPropertyChanged
    {
        
        public ICommand OkCommand { get; }

        private bool? dialogResult;

        /// <summary>
        /// Created together with this view model, so each dialog instance starts from the stored
        /// settings and its unsaved edits vanish with it.
        /// </summary>
        readonly ISettingsModel _settings = SettingsModelBuilder.GetNewSettings();

        private IDataService _serviceProxy;
        /// <summary>
        /// Data service handed in by the constructor; setting it raises PropertyChanged for Proxy.
        /// </summary>
        public IDataService Proxy
        {
            get
            {
                return this._serviceProxy;
            }
            set 
            {
                this._serviceProxy = value;
                RaisePropertyChanged("Proxy");
            }
        }
        public ICommand OK { get; private set; }
        public ICommand Cancel { get; private set; }
        public ICommand SelectFontCommand { get; private set; }
        public ICommand Settings { get; private set; }
        public ICommand ComboSelectionChangedCommand { get; private set; }

        /// <summary>
        /// Saves first, so the stored settings are current before listeners react to SwitchToMain.
        /// </summary>
        private void OkExecute()
        {
            _settings.Save();
            Messenger.Default.Send(new SimpleMessage { Type = SimpleMessage.MessageType.SwitchToMain });
        }
        /// <summary>
        /// Enables OK only while the model reports unsaved changes.
        /// </summary>
        private bool CanOkExecute()
        {
            return _settings.Modified;
        }
        /// <summary>
        /// Sends the same SwitchToMain message as OkExecute but does not save, so edits stay only
        /// in this instance's model.
        /// </summary>
        private void CancelExecute()
        {
            Messenger.Default.Send(new SimpleMessage { Type = SimpleMessage.MessageType.SwitchToMain });
        }

        public string MedName0
        {
            get
            {
                return _settings.MedName0;
            }
            // Checking the model first keeps PropertyChanged from firing on a no-op assignment;
            // the model's own setter sets Modified. Every setter below follows this pattern.
            set
            {
                if (_settings.MedName0 == value)
                    return;

                _settings.MedName0 = value;

                RaisePropertyChanged("MedName0");
            }
        }
        public string MedName1
        {
            get
            {
                return _settings.MedName1;
            }
            set
            {
                if (_settings.MedName1 == value)
                    return;

                _settings.MedName1 = value;

                RaisePropertyChanged("MedName1");
            }
        }
        public string Address0
        {
            get
            {
                return _settings.Address0;
            }
            set
            {
                if (_settings.Address0 == value)
                    return;

                _settings.Address0 = value;

                RaisePropertyChanged("Address0");
            }
        }
        public string Address1
        {
            get
            {
                return _settings.Address1;
            }
            set
            {
                if (_settings.Address1 == value)
                    return;

                _settings.Address1 = value;

                RaisePropertyChanged("Address1");
            }
        }
        public string License
        {
            get
            {
                return _settings.License;
            }
            set
            {
                if (_settings.License == value)
                    return;

                _settings.License = value;

                RaisePropertyChanged("License");
            }
        }
        public string FormCode
        {
            get
            {
                return _settings.FormCode;
            }
            set
            {
                if (_settings.FormCode == value)
                    return;

                _settings.FormCode = value;

                RaisePropertyChanged("FormCode");
            }
        }
        public string EntityCode
        {
            get
            {
                return _settings.EntityCode;
            }
            set
            {
                if (_settings.EntityCode == value)
                    return;

                _settings.EntityCode = value;

                RaisePropertyChanged("EntityCode");
            }
        }
        public int DTop
        {
            get
            {
                return _settings.DTop;
            }
            set
            {
                // DTop and DLeft are ints compared by value, so 10 replacing 10 raises nothing.
                if (_settings.DTop == value)
                    return;

                _settings.DTop = value;

                RaisePropertyChanged("DTop");
            }
        }
        public int DLeft
        {
            get
            {
                return _settings.DLeft;
            }
            set
            {
                if (_settings.DLeft == value)
                    return;

                _settings.DLeft = value;

                RaisePropertyChanged("DLeft");
            }
        }
        public double FntTitleSize
        {
            get
            {
                return _settings.FntTitleSize;
            }
            set
            {
                // Sizes compare as doubles exactly, so 12 and 12.5 differ, but 12 and 12.0 do not.
                if (_settings.FntTitleSize == value)
                    return;

                _settings.FntTitleSize = value;

                RaisePropertyChanged("FntTitleSize");
            }
        }
        public double FntTextSize
        {
            get
            {
                return _settings.FntTextSize;
            }
            set
            {
                if (_settings.FntTextSize == value)
                    return;

                _settings.FntTextSize = value;

                RaisePropertyChanged("FntTextSize");
            }
        }
        public double FntDataSize
        {
            get
            {
                return _settings.FntDataSize;
            }
            set
            {
                if (_settings.FntDataSize == value)
                    return;

                _settings.FntDataSize = value;

                RaisePropertyChanged("FntDataSize");
            }
        }
        public FontFamily FntTitle
        {
            get
            {
                return _settings.FntTitle;
            }
            set
            {
                // FontFamily values go through the same check and are held in the model as
                // objects; SaveSettings later keeps only their Source names.
                if (_settings.FntTitle == value)
                    return;

                _settings.FntTitle = value;

                RaisePropertyChanged("FntTitle");
            }
        }
        public FontFamily FntText
        {
            get
            {
                return _settings.FntText;
            }
            set
            {
                if (_settings.FntText == value)
                    return;

                _settings.FntText = value;

                RaisePropertyChanged("FntText");
            }
        }
        public FontFamily FntData
        {
            get
            {
                return _settings.FntData;
            }
            set
            {
                if (_settings.FntData == value)
                    return;

                _settings.FntData = value;

                RaisePropertyChanged("FntData");
            }
        }
        private List<FontFamily> _TTFnames;
        public List<FontFamily> TTFnames
        {
            get
            {
                return _TTFnames;
            }
            // Raises no PropertyChanged, so a binding that has already read this property does not
            // pick up a list assigned later.
            set
            {
                _TTFnames = value;
            }
        }

        /// <summary>
        /// servPxy is stored as Proxy. The settings model was already created by the field
        /// initializer before this body runs.
        /// </summary>
        public ParamsDialogViewModel(IDataService servPxy)
        {
            this.Proxy = servPxy;
            
            // Three fixed families make up the font choices; adding one here adds it to whatever
            // binds TTFnames.
            TTFnames = new List<FontFamily>();
            TTFnames.Add(new FontFamily("Times New Roman"));
            TTFnames.Add(new FontFamily("Arial"));
            TTFnames.Add(new FontFamily("Courier New"));
            // Overwrites the static name shared by all view models; see SetName.
            this.SetName("Параметры");
            OkCommand = new RelayCommand(Ok, false);
        }

        /// <summary>
        /// Set only by Ok. ViewModelBase.Set stores the value and raises PropertyChanged only when
        /// it changes.
        /// </summary>
        public bool? DialogResult
        {
            get { return this.dialogResult; }
            private set { this.Set(ref this.dialogResult, value); }
        }

        /// <summary>
        /// The model skips writing when nothing changed, yet DialogResult is set true either way.
        /// </summary>
        private void Ok()
        {
            _settings.Save();
            this.DialogResult = true;
        }
    }
}
