/*
 * Provides 54 shared IconDescriptor instances in alphabetical order of field name. Each is built
 * from a name string and a second string formed by appending IconStyle to that name.
 */
namespace EvsaLix.UI.Icons;

/// <summary>
/// All 54 static readonly fields are initialized together when the class is first touched. If any
/// IconDescriptor constructor threw, the runtime would raise TypeInitializationException and the
/// whole class would stay unusable, not just that field.
/// </summary>
public static class NotificationIcons
{
    /// <summary>
    /// The strings are literals and are not derived from the field names, so renaming a field
    /// leaves both of them as they are. The verbatim @ prefix changes nothing here, because no name
    /// contains a backslash or a quote.
    /// </summary>
    public static readonly IconDescriptor Adb = new IconDescriptor(@"Adb", "AdbIconStyle");
    public static readonly IconDescriptor AirlineSeatFlat = new IconDescriptor(@"AirlineSeatFlat", "AirlineSeatFlatIconStyle");
    public static readonly IconDescriptor AirlineSeatFlatAngled = new IconDescriptor(@"AirlineSeatFlatAngled", "AirlineSeatFlatAngledIconStyle");
    public static readonly IconDescriptor AirlineSeatIndividualSuite = new IconDescriptor(@"AirlineSeatIndividualSuite", "AirlineSeatIndividualSuiteIconStyle");
    public static readonly IconDescriptor AirlineSeatLegroomExtra = new IconDescriptor(@"AirlineSeatLegroomExtra", "AirlineSeatLegroomExtraIconStyle");
    public static readonly IconDescriptor AirlineSeatLegroomNormal = new IconDescriptor(@"AirlineSeatLegroomNormal", "AirlineSeatLegroomNormalIconStyle");
    public static readonly IconDescriptor AirlineSeatLegroomReduced = new IconDescriptor(@"AirlineSeatLegroomReduced", "AirlineSeatLegroomReducedIconStyle");
    public static readonly IconDescriptor AirlineSeatReclineExtra = new IconDescriptor(@"AirlineSeatReclineExtra", "AirlineSeatReclineExtraIconStyle");
    public static readonly IconDescriptor AirlineSeatReclineNormal = new IconDescriptor(@"AirlineSeatReclineNormal", "AirlineSeatReclineNormalIconStyle");
    /// <summary>
    /// Each name string repeats its field name exactly, casing included, as LiveTv and
    /// OndemandVideo further down show.
    /// </summary>
    public static readonly IconDescriptor BluetoothAudio = new IconDescriptor(@"BluetoothAudio", "BluetoothAudioIconStyle");
    public static readonly IconDescriptor ConfirmationNumber = new IconDescriptor(@"ConfirmationNumber", "ConfirmationNumberIconStyle");
    public static readonly IconDescriptor DiscFull = new IconDescriptor(@"DiscFull", "DiscFullIconStyle");
    /// <summary>
    /// The four DoNotDisturb entries are distinct descriptors. Each has its own name and its own
    /// second string, and no two of them share either one.
    /// </summary>
    public static readonly IconDescriptor DoNotDisturb = new IconDescriptor(@"DoNotDisturb", "DoNotDisturbIconStyle");
    public static readonly IconDescriptor DoNotDisturbAlt = new IconDescriptor(@"DoNotDisturbAlt", "DoNotDisturbAltIconStyle");
    public static readonly IconDescriptor DoNotDisturbOff = new IconDescriptor(@"DoNotDisturbOff", "DoNotDisturbOffIconStyle");
    public static readonly IconDescriptor DoNotDisturbOn = new IconDescriptor(@"DoNotDisturbOn", "DoNotDisturbOnIconStyle");
    public static readonly IconDescriptor DriveEta = new IconDescriptor(@"DriveEta", "DriveEtaIconStyle");
    public static readonly IconDescriptor EnhancedEncryption = new IconDescriptor(@"EnhancedEncryption", "EnhancedEncryptionIconStyle");
    public static readonly IconDescriptor EventAvailable = new IconDescriptor(@"EventAvailable", "EventAvailableIconStyle");
    public static readonly IconDescriptor EventBusy = new IconDescriptor(@"EventBusy", "EventBusyIconStyle");
    public static readonly IconDescriptor EventNote = new IconDescriptor(@"EventNote", "EventNoteIconStyle");
    public static readonly IconDescriptor FolderSpecial = new IconDescriptor(@"FolderSpecial", "FolderSpecialIconStyle");
    public static readonly IconDescriptor LiveTv = new IconDescriptor(@"LiveTv", "LiveTvIconStyle");
    public static readonly IconDescriptor Mms = new IconDescriptor(@"Mms", "MmsIconStyle");
    /// <summary>
    /// More is its own descriptor. Its strings differ from those of MoreHoriz and MoreVert in
    /// NavigationIcons.
    /// </summary>
    public static readonly IconDescriptor More = new IconDescriptor(@"More", "MoreIconStyle");
    public static readonly IconDescriptor NetworkCheck = new IconDescriptor(@"NetworkCheck", "NetworkCheckIconStyle");
    public static readonly IconDescriptor NetworkLocked = new IconDescriptor(@"NetworkLocked", "NetworkLockedIconStyle");
    public static readonly IconDescriptor NoEncryption = new IconDescriptor(@"NoEncryption", "NoEncryptionIconStyle");
    public static readonly IconDescriptor OndemandVideo = new IconDescriptor(@"OndemandVideo", "OndemandVideoIconStyle");
    public static readonly IconDescriptor PersonalVideo = new IconDescriptor(@"PersonalVideo", "PersonalVideoIconStyle");
    public static readonly IconDescriptor PhoneBluetoothSpeaker = new IconDescriptor(@"PhoneBluetoothSpeaker", "PhoneBluetoothSpeakerIconStyle");
    public static readonly IconDescriptor PhoneForwarded = new IconDescriptor(@"PhoneForwarded", "PhoneForwardedIconStyle");
    public static readonly IconDescriptor PhoneInTalk = new IconDescriptor(@"PhoneInTalk", "PhoneInTalkIconStyle");
    public static readonly IconDescriptor PhoneLocked = new IconDescriptor(@"PhoneLocked", "PhoneLockedIconStyle");
    public static readonly IconDescriptor PhoneMissed = new IconDescriptor(@"PhoneMissed", "PhoneMissedIconStyle");
    public static readonly IconDescriptor PhonePaused = new IconDescriptor(@"PhonePaused", "PhonePausedIconStyle");
    public static readonly IconDescriptor Power = new IconDescriptor(@"Power", "PowerIconStyle");
    public static readonly IconDescriptor PriorityHigh = new IconDescriptor(@"PriorityHigh", "PriorityHighIconStyle");
    public static readonly IconDescriptor RvHookup = new IconDescriptor(@"RvHookup", "RvHookupIconStyle");
    public static readonly IconDescriptor SdCard = new IconDescriptor(@"SdCard", "SdCardIconStyle");
    public static readonly IconDescriptor SimCardAlert = new IconDescriptor(@"SimCardAlert", "SimCardAlertIconStyle");
    /// <summary>
    /// Sms and SmsFailed share a prefix but nothing else. Each is built from its own pair of
    /// literals.
    /// </summary>
    public static readonly IconDescriptor Sms = new IconDescriptor(@"Sms", "SmsIconStyle");
    public static readonly IconDescriptor SmsFailed = new IconDescriptor(@"SmsFailed", "SmsFailedIconStyle");
    /// <summary>
    /// Sync, SyncDisabled and SyncProblem follow the same pattern: the suffix appears in both
    /// strings of each entry.
    /// </summary>
    public static readonly IconDescriptor Sync = new IconDescriptor(@"Sync", "SyncIconStyle");
    public static readonly IconDescriptor SyncDisabled = new IconDescriptor(@"SyncDisabled", "SyncDisabledIconStyle");
    public static readonly IconDescriptor SyncProblem = new IconDescriptor(@"SyncProblem", "SyncProblemIconStyle");
    public static readonly IconDescriptor SystemUpdate = new IconDescriptor(@"SystemUpdate", "SystemUpdateIconStyle");
    public static readonly IconDescriptor TapAndPlay = new IconDescriptor(@"TapAndPlay", "TapAndPlayIconStyle");
    public static readonly IconDescriptor TimeToLeave = new IconDescriptor(@"TimeToLeave", "TimeToLeaveIconStyle");
    public static readonly IconDescriptor Vibration = new IconDescriptor(@"Vibration", "VibrationIconStyle");
    public static readonly IconDescriptor VoiceChat = new IconDescriptor(@"VoiceChat", "VoiceChatIconStyle");
    public static readonly IconDescriptor VpnLock = new IconDescriptor(@"VpnLock", "VpnLockIconStyle");
    public static readonly IconDescriptor Wc = new IconDescriptor(@"Wc", "WcIconStyle");
    /// <summary>
    /// Wifi is the last entry in the alphabetical order.
    /// </summary>
    public static readonly IconDescriptor Wifi = new IconDescriptor(@"Wifi", "WifiIconStyle");
}
