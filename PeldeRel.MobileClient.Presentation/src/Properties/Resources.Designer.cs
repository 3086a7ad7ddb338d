/*
 * The viewer's texts (from Resources.resx) and the picture of the document load panel (the
 * embedded Working_Image.png).
 */
namespace PeldeRel.MobileClient.Presentation.Properties {
    using System;
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal Resources() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("PeldeRel.MobileClient.Presentation.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static string TorderelMobileView_MainFormMenuStripOpenExportDirectoryClick_SelectMessage {
            get {
                return ResourceManager.GetString("TorderelMobileView_MainFormMenuStripOpenExportDirectoryClick_SelectMessage");
            }
        }
        
        internal static string TorderelMobileView_MainFormMenuStripOpenExportDirectoryClick_ImportError {
            get {
                return ResourceManager.GetString("TorderelMobileView_MainFormMenuStripOpenExportDirectoryClick_ImportError");
            }
        }
        
        internal static string TorderelMobileView_DocumentStructureTreeViewNodeMouseClick_SelectionError {
            get {
                return ResourceManager.GetString("TorderelMobileView_DocumentStructureTreeViewNodeMouseClick_SelectionError");
            }
        }
        
        internal static string TorderelMobileView_MainFormMenuStripStartSearchAndClick_SearchError {
            get {
                return ResourceManager.GetString("TorderelMobileView_MainFormMenuStripStartSearchAndClick_SearchError");
            }
        }
        
        internal static string TorderelMobileView_LoadInternalError {
            get {
                return ResourceManager.GetString("TorderelMobileView_LoadInternalError");
            }
        }
        
        internal static global::System.Drawing.Bitmap Working_Image {
            get {
                return new global::System.Drawing.Bitmap(typeof(Resources).Assembly.GetManifestResourceStream("PeldeRel.MobileClient.Presentation.Properties.Working_Image.png"));
            }
        }
    }
}
