//------------------------------------------------------------------------------
// The user settings of FillBlank, read and written by Model.SettingsModel.
//------------------------------------------------------------------------------

namespace FillBlank.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string MedName0 {
            get {
                return ((string)(this["MedName0"]));
            }
            set {
                this["MedName0"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string MedName1 {
            get {
                return ((string)(this["MedName1"]));
            }
            set {
                this["MedName1"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Address0 {
            get {
                return ((string)(this["Address0"]));
            }
            set {
                this["Address0"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Address1 {
            get {
                return ((string)(this["Address1"]));
            }
            set {
                this["Address1"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string License {
            get {
                return ((string)(this["License"]));
            }
            set {
                this["License"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string FormCode {
            get {
                return ((string)(this["FormCode"]));
            }
            set {
                this["FormCode"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string EntityCode {
            get {
                return ((string)(this["EntityCode"]));
            }
            set {
                this["EntityCode"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int DTop {
            get {
                return ((int)(this["DTop"]));
            }
            set {
                this["DTop"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int DLeft {
            get {
                return ((int)(this["DLeft"]));
            }
            set {
                this["DLeft"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Times New Roman")]
        public string FntTitle {
            get {
                return ((string)(this["FntTitle"]));
            }
            set {
                this["FntTitle"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Times New Roman")]
        public string FntText {
            get {
                return ((string)(this["FntText"]));
            }
            set {
                this["FntText"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Times New Roman")]
        public string FntData {
            get {
                return ((string)(this["FntData"]));
            }
            set {
                this["FntData"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("10")]
        public double FntTitleSize {
            get {
                return ((double)(this["FntTitleSize"]));
            }
            set {
                this["FntTitleSize"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("10")]
        public double FntTextSize {
            get {
                return ((double)(this["FntTextSize"]));
            }
            set {
                this["FntTextSize"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("10")]
        public double FntDataSize {
            get {
                return ((double)(this["FntDataSize"]));
            }
            set {
                this["FntDataSize"] = value;
            }
        }
    }
}
