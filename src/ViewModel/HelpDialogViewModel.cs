/*
 * View model for the modal help dialog. It opens Help.xps in the constructor, exposes the document
 * sequence for binding, sets DialogResult true on OK, and closes the file in Cleanup.
 */
using System.Windows.Input;
using System.ComponentModel;
using System.Windows.Documents;
using System.Windows.Xps.Packaging;
using System.IO;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Messaging;
using MvvmDialogs;
using FillBlank.MessageInfrastructure;

namespace FillBlank.ViewModel
{
    public class HelpDialogViewModel : ViewModelBase, IModalDialogViewModel, INotifyPropertyChanged
    {
        public ICommand OkCommand { get; }

        private bool? dialogResult;
        private IDocumentPaginatorSource _xpsDoc;
        /// <summary>
        /// Kept open while the dialog shows, because the document sequence reads its pages from
        /// this package.
        /// </summary>
        private XpsDocument doc;

        public HelpDialogViewModel()
        {
            // SetName writes one static field shared by all view models, so this name replaces any
            // name set earlier.
            this.SetName("Help");
            OkCommand = new RelayCommand(Ok, false);
            // Relative path, resolved against the process's current directory, and opened
            // read-only.
            doc = new XpsDocument("Help.xps", FileAccess.Read);
            XpsDoc = doc.GetFixedDocumentSequence();
        }
        public IDocumentPaginatorSource XpsDoc
        {
            get
            {
                return _xpsDoc;
            }
            set
            {
                _xpsDoc = value;
                RaisePropertyChanged("XpsDoc");
            }
        }
        public bool? DialogResult
        {
            get { return this.dialogResult; }
            private set { this.Set(ref this.dialogResult, value); }
        }

        private void Ok()
        {
            this.DialogResult = true;
        }

        /// <summary>
        /// Closes Help.xps once the dialog is closed.
        /// </summary>
        public override void Cleanup()
        {
            doc.Close();
            base.Cleanup();
        }
    }
}
