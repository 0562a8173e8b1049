namespace AppSettings {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "9.0.0.0")]
    internal sealed class UserSettings : global::System.Configuration.ApplicationSettingsBase {
        
        private static UserSettings defaultInstance = ((UserSettings)(global::System.Configuration.SettingsBase.Synchronized(new UserSettings())));
        
        public static UserSettings GetInstance() {
            return AppSettings.UserSettings.defaultInstance;
        }
    }
}
