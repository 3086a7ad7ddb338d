/*
 * The viewer's settings: the export folder opened last and the window state (per user, saved on
 * closing), and the file extensions shown in the document viewer and in the browser view (for the
 * program); a file of any other extension is rendered to TIFF first.
 */
namespace PeldeRel.MobileClient.Presentation.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "14.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastExportPath {
            get {
                return ((string)(this["LastExportPath"]));
            }
            set {
                this["LastExportPath"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Normal")]
        public global::System.Windows.Forms.FormWindowState WindowState {
            get {
                return ((global::System.Windows.Forms.FormWindowState)(this["WindowState"]));
            }
            set {
                this["WindowState"] = value;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<ArrayOfString xmlns:xsi=\"http://www.w3." +
            "org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">\r\n  <str" +
            "ing>.PDF</string>\r\n  <string>.TIF</string>\r\n  <string>.TIFF</string>\r\n  <string>.JPG</string>\r\n  <string>.JPEG</string>\r\n" +
            "  <string>.PNG</string>\r\n  <string>.BMP</string>\r\n  <string>.GIF</string>\r\n</ArrayOfString>")]
        public global::System.Collections.Specialized.StringCollection InternalRendererFormat {
            get {
                return ((global::System.Collections.Specialized.StringCollection)(this["InternalRendererFormat"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<ArrayOfString xmlns:xsi=\"http://www.w3." +
            "org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">\r\n  <str" +
            "ing>.HTM</string>\r\n  <string>.HTML</string>\r\n  <string>.TXT</string>\r\n</ArrayOfString>")]
        public global::System.Collections.Specialized.StringCollection BrowserrendererFormat {
            get {
                return ((global::System.Collections.Specialized.StringCollection)(this["BrowserrendererFormat"]));
            }
        }
    }
}
