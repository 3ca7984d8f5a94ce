/*
 * Exposes user-scoped settings as typed properties over ApplicationSettingsBase's name-keyed
 * store, and each property has a default that applies until a value is saved. One synchronized
 * instance is shared through Default. Save first writes every property back to itself, then lets
 * the base class store them.
 */
namespace BMDS20.Properties
{
    /// <summary>
    /// The program's user settings, saved when the main window closes.
    /// </summary>
    internal sealed class Settings : System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so that access from several threads is serialized, and
        /// all callers share this one object.
        /// </summary>
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// Mono saves a setting the program never assigned as empty, so each is assigned its own
        /// value first.
        /// </summary>
        public override void Save()
        {
            // Reading this[name] yields the saved or default value, and assigning it marks the
            // property as set, so the base save includes it.
            foreach (System.Configuration.SettingsProperty oProp in Properties)
                this[oProp.Name] = this[oProp.Name];
            // The base save persists the user-scoped values for the current user.
            base.Save();
        }

        [System.Configuration.UserScopedSetting, System.Configuration.DefaultSettingValue("")]
        public string sTemporaryPath
        {
            get { return (string)this["sTemporaryPath"]; }
            set { this["sTemporaryPath"] = value; }
        }

        [System.Configuration.UserScopedSetting, System.Configuration.DefaultSettingValue("")]
        public string sOutputPath
        {
            get { return (string)this["sOutputPath"]; }
            set { this["sOutputPath"] = value; }
        }

        [System.Configuration.UserScopedSetting, System.Configuration.DefaultSettingValue("2000-01-01")]
        public System.DateTime lastUpdateCheck
        {
            // The settings system turns each default text into the property's type, so the casts
            // in these getters unbox a DateTime, bool or int rather than parse a string.
            get { return (System.DateTime)this["lastUpdateCheck"]; }
            set { this["lastUpdateCheck"] = value; }
        }

        [System.Configuration.UserScopedSetting, System.Configuration.DefaultSettingValue("Startup")]
        public string updateCheck
        {
            get { return (string)this["updateCheck"]; }
            set { this["updateCheck"] = value; }
        }

        [System.Configuration.UserScopedSetting, System.Configuration.DefaultSettingValue("False")]
        public bool skipUpdate
        {
            get { return (bool)this["skipUpdate"]; }
            set { this["skipUpdate"] = value; }
        }

        [System.Configuration.UserScopedSetting, System.Configuration.DefaultSettingValue("http://127.0.0.1:8765/version.txt")]
        public string sUpdateURL
        {
            get { return (string)this["sUpdateURL"]; }
            set { this["sUpdateURL"] = value; }
        }

        [System.Configuration.UserScopedSetting, System.Configuration.DefaultSettingValue("50")]
        public int waitMax
        {
            // The integer settings are read as int, and their defaults are written as plain digits
            // so that the conversion succeeds.
            get { return (int)this["waitMax"]; }
            set { this["waitMax"] = value; }
        }

        [System.Configuration.UserScopedSetting, System.Configuration.DefaultSettingValue("100")]
        public int waitInterval
        {
            get { return (int)this["waitInterval"]; }
            set { this["waitInterval"] = value; }
        }
    }
}
