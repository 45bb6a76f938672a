/*
 * Reads older user settings through ApplicationSettingsBase. Each property is read-only and looks
 * itself up in the base by its own name. When nothing is stored, a property gets the default
 * written in its attribute.
 */
using System.Configuration;

namespace DeckedWpf.Properties {
    /// <summary>
    /// The settings of earlier versions, which MyConfig imports once under its own file.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase {
        /// <summary>
        /// Synchronized wraps the instance so that its indexer can be used from more than one
        /// thread; the cast is needed because Synchronized returns SettingsBase.
        /// </summary>
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        [UserScopedSetting, DefaultSettingValue("")] public string LoadedDeck => (string)this[nameof(LoadedDeck)];
        [UserScopedSetting, DefaultSettingValue("")] public string LoadedColl => (string)this[nameof(LoadedColl)];
        [UserScopedSetting, DefaultSettingValue("cardshark")] public string PriceSource => (string)this[nameof(PriceSource)];
        [UserScopedSetting, DefaultSettingValue("")] public string Register_Name => (string)this[nameof(Register_Name)];
        [UserScopedSetting, DefaultSettingValue("")] public string Register_Key => (string)this[nameof(Register_Key)];
        /// <summary>
        /// DefaultSettingValue is text that gets converted to the property type, so "15" becomes
        /// the int 15 here and "False" becomes false below; each getter's cast relies on that type.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("15")] public int CardCam_Threshold => (int)this[nameof(CardCam_Threshold)];
        [UserScopedSetting, DefaultSettingValue("")] public string Register_CC_Name => (string)this[nameof(Register_CC_Name)];
        [UserScopedSetting, DefaultSettingValue("")] public string Register_CC_Key => (string)this[nameof(Register_CC_Key)];
        [UserScopedSetting, DefaultSettingValue("")] public string MainWindowPlacement => (string)this[nameof(MainWindowPlacement)];
        [UserScopedSetting, DefaultSettingValue("False")] public bool FirstTimeHelp => (bool)this[nameof(FirstTimeHelp)];
    }
}
