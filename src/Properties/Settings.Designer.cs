using System.Configuration;

namespace RenveLix.Properties
{
    // The user settings; their defaults stand here alone: Mono saves an empty user.config when App.config
    // carries them too.
    internal sealed partial class Settings : ApplicationSettingsBase
    {
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool AutoCloseUploadWindow { get => (bool)this[nameof(AutoCloseUploadWindow)]; set => this[nameof(AutoCloseUploadWindow)] = value; }
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool AutoUpdateDeviceFirmware { get => (bool)this[nameof(AutoUpdateDeviceFirmware)]; set => this[nameof(AutoUpdateDeviceFirmware)] = value; }
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool AutomaticallyCheckForUpdates { get => (bool)this[nameof(AutomaticallyCheckForUpdates)]; set => this[nameof(AutomaticallyCheckForUpdates)] = value; }
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool DNATransferLogging { get => (bool)this[nameof(DNATransferLogging)]; set => this[nameof(DNATransferLogging)] = value; }
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool DescendingChannelOrder { get => (bool)this[nameof(DescendingChannelOrder)]; set => this[nameof(DescendingChannelOrder)] = value; }
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool IncludeXMLinData { get => (bool)this[nameof(IncludeXMLinData)]; set => this[nameof(IncludeXMLinData)] = value; }
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool ShowControllerGuide { get => (bool)this[nameof(ShowControllerGuide)]; set => this[nameof(ShowControllerGuide)] = value; }
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool ShowIntensity { get => (bool)this[nameof(ShowIntensity)]; set => this[nameof(ShowIntensity)] = value; }
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool UseDefaultSaveLocation { get => (bool)this[nameof(UseDefaultSaveLocation)]; set => this[nameof(UseDefaultSaveLocation)] = value; }
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool bDebugMode { get => (bool)this[nameof(bDebugMode)]; set => this[nameof(bDebugMode)] = value; }
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool indexingServerEncryption { get => (bool)this[nameof(indexingServerEncryption)]; set => this[nameof(indexingServerEncryption)] = value; }
        [UserScopedSetting, DefaultSettingValue("")]
        public string FindLogicPath { get => (string)this[nameof(FindLogicPath)]; set => this[nameof(FindLogicPath)] = value; }
        [UserScopedSetting, DefaultSettingValue("")]
        public string InitialLocation { get => (string)this[nameof(InitialLocation)]; set => this[nameof(InitialLocation)] = value; }
        [UserScopedSetting, DefaultSettingValue("")]
        public string PatternEditLocation { get => (string)this[nameof(PatternEditLocation)]; set => this[nameof(PatternEditLocation)] = value; }
        [UserScopedSetting, DefaultSettingValue("")]
        public string LastUsedServer { get => (string)this[nameof(LastUsedServer)]; set => this[nameof(LastUsedServer)] = value; }
        [UserScopedSetting, DefaultSettingValue("")]
        public string MRUlist { get => (string)this[nameof(MRUlist)]; set => this[nameof(MRUlist)] = value; }
        [UserScopedSetting, DefaultSettingValue("")]
        public string ReleaseNotesShown { get => (string)this[nameof(ReleaseNotesShown)]; set => this[nameof(ReleaseNotesShown)] = value; }
        [UserScopedSetting, DefaultSettingValue("")]
        public string indexingFolder { get => (string)this[nameof(indexingFolder)]; set => this[nameof(indexingFolder)] = value; }
        [UserScopedSetting, DefaultSettingValue("")]
        public string indexingServer { get => (string)this[nameof(indexingServer)]; set => this[nameof(indexingServer)] = value; }
        [UserScopedSetting, DefaultSettingValue("")]
        public string indexingServerFolder { get => (string)this[nameof(indexingServerFolder)]; set => this[nameof(indexingServerFolder)] = value; }
        [UserScopedSetting, DefaultSettingValue("")]
        public string indexingServerUsername { get => (string)this[nameof(indexingServerUsername)]; set => this[nameof(indexingServerUsername)] = value; }
        [UserScopedSetting, DefaultSettingValue("")]
        public string WatchFilePath1 { get => (string)this[nameof(WatchFilePath1)]; set => this[nameof(WatchFilePath1)] = value; }
        [UserScopedSetting, DefaultSettingValue("")]
        public string WatchFilePath2 { get => (string)this[nameof(WatchFilePath2)]; set => this[nameof(WatchFilePath2)] = value; }
        [UserScopedSetting, DefaultSettingValue("")]
        public string WatchFilePath3 { get => (string)this[nameof(WatchFilePath3)]; set => this[nameof(WatchFilePath3)] = value; }
        [UserScopedSetting, DefaultSettingValue("0")]
        public int WindowState { get => (int)this[nameof(WindowState)]; set => this[nameof(WindowState)] = value; }
        [UserScopedSetting, DefaultSettingValue("0")]
        public int EditPatternWindowState { get => (int)this[nameof(EditPatternWindowState)]; set => this[nameof(EditPatternWindowState)] = value; }
        [UserScopedSetting, DefaultSettingValue("0")]
        public int templateBrowserState { get => (int)this[nameof(templateBrowserState)]; set => this[nameof(templateBrowserState)] = value; }
        [UserScopedSetting, DefaultSettingValue("0")]
        public uint UserAuthSetting { get => (uint)this[nameof(UserAuthSetting)]; set => this[nameof(UserAuthSetting)] = value; }
        [UserScopedSetting, DefaultSettingValue("0, 0")]
        public System.Drawing.Point templateBrowserLoc { get => (System.Drawing.Point)this[nameof(templateBrowserLoc)]; set => this[nameof(templateBrowserLoc)] = value; }
        [UserScopedSetting, DefaultSettingValue("0, 0")]
        public System.Drawing.Size templateBrowserSize { get => (System.Drawing.Size)this[nameof(templateBrowserSize)]; set => this[nameof(templateBrowserSize)] = value; }
    }
}
