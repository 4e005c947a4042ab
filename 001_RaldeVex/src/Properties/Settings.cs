/*
 * Gives the converter typed access to its per-user settings, which ApplicationSettingsBase keeps
 * under string keys. Each property reads and writes the entry keyed by its own name, and one
 * shared instance, Default, serves every caller. An entry nobody has set yet takes the text in its
 * DefaultSettingValue attribute, converted to the property's type, so "-1" becomes the int -1 and
 * "3000" becomes the double 3000.0.
 */
namespace Converter.Properties
{
    /// <summary>
    /// The converter's user settings. Defaults stand here and in Converter.exe.config; Save writes
    /// the user's values to the user's settings file.
    /// </summary>
    public sealed class Settings : System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so that reads and writes from several threads lock on
        /// it. The static initializer runs only once, so every use of Default sees the same values,
        /// and one Save stores all of them.
        /// </summary>
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// The key string must equal the property name. ApplicationSettingsBase defines each
        /// setting by its property's name, and the indexer throws SettingsPropertyNotFoundException
        /// for a key with no such setting, so renaming only one side breaks the property.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("True")]
        public bool FirstUse
        {
            // The unboxing cast needs the stored object to be exactly a bool. The settings
            // provider converts stored text to the property's declared type, so changing a
            // declared type also changes what its cast expects.
            get { return (bool)this["FirstUse"]; }
            set { this["FirstUse"] = value; }
        }

        /// <summary>
        /// The default of -1 is the value that INIT.inalize documents as the default output device.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("-1")]
        public int device
        {
            get { return (int)this["device"]; }
            set { this["device"] = value; }
        }

        /// <summary>
        /// Empty by default, so a reader must treat an empty string as no folder chosen yet.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("")]
        public string SaveFolder
        {
            get { return (string)this["SaveFolder"]; }
            set { this["SaveFolder"] = value; }
        }

        /// <summary>
        /// Nothing here limits the range, so any int that is stored comes back unchanged, even one
        /// outside 0 to 100.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("100")]
        public int Volume
        {
            get { return (int)this["Volume"]; }
            set { this["Volume"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("0")]
        public int WindowX
        {
            get { return (int)this["WindowX"]; }
            set { this["WindowX"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("0")]
        public int WindowY
        {
            get { return (int)this["WindowY"]; }
            set { this["WindowY"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("0")]
        public int onscale_X
        {
            get { return (int)this["onscale_X"]; }
            set { this["onscale_X"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("0")]
        public int onscale_Y
        {
            get { return (int)this["onscale_Y"]; }
            set { this["onscale_Y"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("False")]
        public bool TopMost
        {
            get { return (bool)this["TopMost"]; }
            set { this["TopMost"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("False")]
        public bool AutoScale
        {
            get { return (bool)this["AutoScale"]; }
            set { this["AutoScale"] = value; }
        }

        /// <summary>
        /// The only double here: the text "3000" is parsed as a double and reads back as 3000.0,
        /// and no unit is set here.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("3000")]
        public double TimeForScale
        {
            get { return (double)this["TimeForScale"]; }
            set { this["TimeForScale"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("True")]
        public bool IncludeSubFolder
        {
            get { return (bool)this["IncludeSubFolder"]; }
            set { this["IncludeSubFolder"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("True")]
        public bool IncludeSubFolderStart
        {
            get { return (bool)this["IncludeSubFolderStart"]; }
            set { this["IncludeSubFolderStart"] = value; }
        }

        /// <summary>
        /// HistoryFile1 to HistoryFile5 are five separate string slots, each empty by default.
        /// Nothing here shifts them, so any order, such as most recent first, is kept only by
        /// whatever writes them.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("")]
        public string HistoryFile1
        {
            get { return (string)this["HistoryFile1"]; }
            set { this["HistoryFile1"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("")]
        public string HistoryFile2
        {
            get { return (string)this["HistoryFile2"]; }
            set { this["HistoryFile2"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("")]
        public string HistoryFile3
        {
            get { return (string)this["HistoryFile3"]; }
            set { this["HistoryFile3"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("")]
        public string HistoryFile4
        {
            get { return (string)this["HistoryFile4"]; }
            set { this["HistoryFile4"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("")]
        public string HistoryFile5
        {
            get { return (string)this["HistoryFile5"]; }
            set { this["HistoryFile5"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("")]
        public string Registrer
        {
            get { return (string)this["Registrer"]; }
            set { this["Registrer"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("adjaksdgtadkabdadbgasgcczcd")]
        public string Xsadadd
        {
            get { return (string)this["Xsadadd"]; }
            set { this["Xsadadd"] = value; }
        }

        /// <summary>
        /// StartTime and TrialEnd are plain strings with empty defaults, and no format is enforced
        /// here, so whatever writes them decides how they are parsed back.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("")]
        public string StartTime
        {
            get { return (string)this["StartTime"]; }
            set { this["StartTime"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("")]
        public string TrialEnd
        {
            get { return (string)this["TrialEnd"]; }
            set { this["TrialEnd"] = value; }
        }
    }
}
