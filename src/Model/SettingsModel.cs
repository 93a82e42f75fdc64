/*
 * Holds fifteen application settings in memory, loaded from and written back to
 * Properties.Settings. Each property setter stores a changed value and raises the Modified flag.
 * Save writes all values only when that flag is set and then clears it, and Reload reads
 * everything again and clears it too. Fonts are kept as FontFamily objects in memory and stored by
 * their Source names. SettingsModelBuilder is the factory that hands out new instances behind the
 * ISettingsModel interface.
 */
using System.Windows.Media;

namespace FillBlank.Model
{
    internal class SettingsModelBuilder
    {
        /// <summary>
        /// Each call builds a separate instance that loads its own copy of the stored settings, so
        /// two instances do not see each other's unsaved edits.
        /// </summary>
        public static ISettingsModel GetNewSettings()
        {
            return new SettingsModel();
        }
    }

    /// <summary>
    /// Contract the view models use: it exposes the values, the change flag, and the load and save
    /// operations, without the storage details.
    /// </summary>
    internal interface ISettingsModel
    {
        string MedName0
        { get; set; }
        string MedName1
        { get; set; }
        string Address0
        { get; set; }
        string Address1
        { get; set; }
        string License
        { get; set; }
        string FormCode
        { get; set; }
        string EntityCode
        { get; set; }
        int DTop
        { get; set; }
        int DLeft
        { get; set; }
        FontFamily FntTitle
        { get; set; }
        double FntTitleSize
        { get; set; }
        FontFamily FntData
        { get; set; }
        double FntDataSize
        { get; set; }
        FontFamily FntText
        { get; set; }
        double FntTextSize
        { get; set; }

        /// <summary>
        /// Read-only to callers; only the implementing class sets or clears it.
        /// </summary>
        bool Modified
        { get; }
        /// <summary>
        /// Reload discards in-memory edits by reading the stored values again; Save persists the
        /// in-memory values.
        /// </summary>
        void Reload();
        void Save();
    }
    /// <summary>
    /// Each instance owns its values; Properties.Settings.Default is the shared store they load
    /// from and save to.
    /// </summary>
    internal class SettingsModel : ISettingsModel
    {
        /// <summary>
        /// Backing fields start as null or 0 until LoadSettings runs from the constructor.
        /// </summary>
        private string _medName0;
        private string _medName1;
        private string _address0;
        private string _address1;
        private string _license;
        private string _formCode;
        private string _entityCode;
        private int _DTop;
        private int _DLeft;
        private FontFamily _FntTitle;
        private FontFamily _FntText;
        private FontFamily _FntData;
        private double _FntTitleSize;
        private double _FntTextSize;
        private double _FntDataSize;
    
        /// <summary>
        /// Loading goes through the property setters, so Modified ends up true here, because each
        /// new FontFamily differs from its null field. Call Reload to start with Modified false.
        /// </summary>
        public SettingsModel()
        {
            LoadSettings();
        }

        public string MedName0
        {
            get
            {
                return _medName0;
            }
            set
            {
                // Assigning the same value is ignored, so Modified only turns on for a real
                // change. String == compares contents, so "a" replacing "a" changes nothing. All
                // setters below follow this pattern.
                if (_medName0 == value)
                    return;

                _medName0 = value;

                Modified = true;
            }
        }
        public string MedName1
        {
            get
            {
                return _medName1;
            }
            set
            {
                if (_medName1 == value)
                    return;

                _medName1 = value;

                Modified = true;
            }
        }
        public string Address0
        {
            get
            {
                return _address0;
            }
            set
            {
                if (_address0 == value)
                    return;

                _address0 = value;

                Modified = true;
            }
        }
        public string Address1
        {
            get
            {
                return _address1;
            }
            set
            {
                if (_address1 == value)
                    return;

                _address1 = value;

                Modified = true;
            }
        }
        public string License
        {
            get
            {
                return _license;
            }
            set
            {
                if (_license == value)
                    return;

                _license = value;

                Modified = true;
            }
        }
        public string FormCode
        {
            get
            {
                return _formCode;
            }
            set
            {
                if (_formCode == value)
                    return;

                _formCode = value;

                Modified = true;
            }
        }
        public string EntityCode
        {
            get
            {
                return _entityCode;
            }
            set
            {
                if (_entityCode == value)
                    return;

                _entityCode = value;

                Modified = true;
            }
        }
        public int DTop
        {
            get
            {
                return _DTop;
            }
            set
            {
                if (_DTop == value)
                    return;

                _DTop = value;

                Modified = true;
            }
        }
        public int DLeft
        {
            get
            {
                return _DLeft;
            }
            set
            {
                if (_DLeft == value)
                    return;

                _DLeft = value;

                Modified = true;
            }
        }
        public FontFamily FntTitle
        {
            get
            {
                return _FntTitle;
            }
            set
            {
                if (_FntTitle == value)
                    return;

                _FntTitle = value;

                Modified = true;
            }
        }
        public FontFamily FntText
        {
            get
            {
                return _FntText;
            }
            set
            {
                if (_FntText == value)
                    return;

                _FntText = value;

                Modified = true;
            }
        }
        public FontFamily FntData
        {
            get
            {
                return _FntData;
            }
            set
            {
                if (_FntData == value)
                    return;

                _FntData = value;

                Modified = true;
            }
        }
        public double FntTitleSize
        {
            get
            {
                return _FntTitleSize;
            }
            set
            {
                // Doubles compare exactly, so 12.0 replaced by 12.0000001 counts as a change and
                // sets Modified.
                if (_FntTitleSize == value)
                    return;

                _FntTitleSize = value;

                Modified = true;
            }
        }
        public double FntTextSize
        {
            get
            {
                return _FntTextSize;
            }
            set
            {
                if (_FntTextSize == value)
                    return;

                _FntTextSize = value;

                Modified = true;
            }
        }
        public double FntDataSize
        {
            get
            {
                return _FntDataSize;
            }
            set
            {
                if (_FntDataSize == value)
                    return;

                _FntDataSize = value;

                Modified = true;
            }
        }

        /// <summary>
        /// True after any setter changes a value; cleared only by Reload and by a SaveSettings that
        /// completes.
        /// </summary>
        public bool Modified
        {
            get;
            private set;
        }

        /// <summary>
        /// Writes every value, changed or not, to the settings store in one pass.
        /// </summary>
        private void SaveSettings()
        {
            Properties.Settings.Default.MedName0    = MedName0;
            Properties.Settings.Default.MedName1    = MedName1;
            Properties.Settings.Default.Address0    = Address0;
            Properties.Settings.Default.Address1    = Address1;
            Properties.Settings.Default.License     = License;
            Properties.Settings.Default.FormCode    = FormCode;
            Properties.Settings.Default.EntityCode  = EntityCode;
            Properties.Settings.Default.DTop        = DTop;
            Properties.Settings.Default.DLeft       = DLeft;
            // Fonts are stored as their Source family-name string, which LoadSettings turns back
            // into a FontFamily.
            Properties.Settings.Default.FntTitle    = FntTitle.Source;
            Properties.Settings.Default.FntText     = FntText.Source;
            Properties.Settings.Default.FntData     = FntData.Source;
            Properties.Settings.Default.FntTitleSize= FntTitleSize;
            Properties.Settings.Default.FntTextSize = FntTextSize;
            Properties.Settings.Default.FntDataSize = FntDataSize;

            // Properties.Settings.Default.Save persists the values for the next run; until then
            // they exist only in memory.
            Properties.Settings.Default.Save();
            // Cleared after the store write, so if Save throws, Modified stays set and the write
            // can be tried again.
            Modified = false;
        }

        /// <summary>
        /// Assigns through the public setters rather than the fields, so each loaded value that
        /// differs from the current one sets Modified.
        /// </summary>
        private void LoadSettings()
        {
            MedName0    = Properties.Settings.Default.MedName0;
            MedName1    = Properties.Settings.Default.MedName1;
            Address0    = Properties.Settings.Default.Address0;
            Address1    = Properties.Settings.Default.Address1; 
            License     = Properties.Settings.Default.License;  
            FormCode    = Properties.Settings.Default.FormCode; 
            EntityCode  = Properties.Settings.Default.EntityCode;    
            DTop        = Properties.Settings.Default.DTop;     
            DLeft       = Properties.Settings.Default.DLeft;        
            // Builds a FontFamily from the stored name string written by SaveSettings.
            FntTitle    = new FontFamily(Properties.Settings.Default.FntTitle);       
            FntText     = new FontFamily(Properties.Settings.Default.FntText);        
            FntData     = new FontFamily(Properties.Settings.Default.FntData);        
            FntTitleSize= Properties.Settings.Default.FntTitleSize;
            FntTextSize = Properties.Settings.Default.FntTextSize;
            FntDataSize = Properties.Settings.Default.FntDataSize;            
        }

        /// <summary>
        /// Replaces all in-memory values with the stored ones.
        /// </summary>
        public void Reload()
        {
            LoadSettings();
            // Cleared after loading, because the loading setters set Modified even though the
            // values now match the store.
            Modified = false;
        }

        public void Save()
        {
            // There is nothing to write when no setter has changed a value since the last load or
            // save.
            if (!Modified) return;
            
            SaveSettings();
        }
    }
}
