/*
 * Application settings holder with one user-scoped string, PLUNo, which defaults to
 * "columnHeader1" and is reached through the shared Default instance.
 */
namespace DorroVan.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        /// <summary>
        /// Synchronized wraps the single shared instance so that settings access is thread-safe.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("columnHeader1")]
        public string PLUNo {
            get {
                // Assigned values persist between runs only after Save is called on the instance.
                return ((string)(this["PLUNo"]));
            }
            set {
                this["PLUNo"] = value;
            }
        }
    }
}
