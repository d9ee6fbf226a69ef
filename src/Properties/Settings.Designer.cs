namespace Scalper.Properties
{
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Scalper")]
        public string DDE_Name
        {
            get { return ((string)(this["DDE_Name"])); }
            set { this["DDE_Name"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("C:\\QUIK\\")]
        public string QuikPath
        {
            get { return ((string)(this["QuikPath"])); }
            set { this["QuikPath"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool DDE_AutoExport
        {
            get { return ((bool)(this["DDE_AutoExport"])); }
            set { this["DDE_AutoExport"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("178")]
        public int Win_Width
        {
            get { return ((int)(this["Win_Width"])); }
            set { this["Win_Width"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("430")]
        public int Win_Height
        {
            get { return ((int)(this["Win_Height"])); }
            set { this["Win_Height"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("16")]
        public int Rows_Count
        {
            get { return ((int)(this["Rows_Count"])); }
            set { this["Rows_Count"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Account
        {
            get { return ((string)(this["Account"])); }
            set { this["Account"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ClientCode
        {
            get { return ((string)(this["ClientCode"])); }
            set { this["ClientCode"] = value; }
        }
    }
}
