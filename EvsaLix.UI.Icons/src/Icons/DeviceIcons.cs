/*
 * Defines a fixed catalogue of device and status icons as static read-only IconDescriptor fields.
 * Each field is created once during type initialisation and then handed out as the same instance
 * to every reader. Every field passes its own identifier through nameof twice, once bare and once
 * with the suffix IconStyle appended, so both strings follow the field name on any rename. No
 * field reads another, so the textual order of the initialisers carries no dependency, and entries
 * can be reordered or inserted freely.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvsaLix.UI.Icons
{
    /// <summary>
    /// Holds only fields and no methods, so there is no setup call to make. The runtime runs all
    /// the initialisers at or before the first access to any of them.
    /// </summary>
    public static class DeviceIcons
    {
        /// <summary>
        /// Worked case: nameof(AccessAlarms) is resolved at compile time to the text AccessAlarms.
        /// This descriptor therefore receives AccessAlarms and AccessAlarmsIconStyle, with no
        /// reflection at run time.
        /// </summary>
        public static readonly IconDescriptor AccessAlarms = new IconDescriptor(nameof(AccessAlarms), nameof(AccessAlarms) + "IconStyle");
        /// <summary>
        /// The compiler checks only that each nameof operand exists, not that it names the field
        /// being declared. A copied line that kept AccessAlarms as its operand here would silently
        /// give this field the strings of the one above.
        /// </summary>
        public static readonly IconDescriptor AccessAlarm = new IconDescriptor(nameof(AccessAlarm), nameof(AccessAlarm) + "IconStyle");
        public static readonly IconDescriptor AccessTime = new IconDescriptor(nameof(AccessTime), nameof(AccessTime) + "IconStyle");
        public static readonly IconDescriptor AddAlarm = new IconDescriptor(nameof(AddAlarm), nameof(AddAlarm) + "IconStyle");
        public static readonly IconDescriptor AirplanemodeActive = new IconDescriptor(nameof(AirplanemodeActive), nameof(AirplanemodeActive) + "IconStyle");
        public static readonly IconDescriptor AirplanemodeInactive = new IconDescriptor(nameof(AirplanemodeInactive), nameof(AirplanemodeInactive) + "IconStyle");
        /// <summary>
        /// Digits belong to the identifier and pass straight into both strings: Battery20 yields
        /// Battery20 and Battery20IconStyle. The plain series holds 20, 30, 50, 60, 80 and 90, and
        /// each value is its own field rather than an index.
        /// </summary>
        public static readonly IconDescriptor Battery20 = new IconDescriptor(nameof(Battery20), nameof(Battery20) + "IconStyle");
        public static readonly IconDescriptor Battery30 = new IconDescriptor(nameof(Battery30), nameof(Battery30) + "IconStyle");
        public static readonly IconDescriptor Battery50 = new IconDescriptor(nameof(Battery50), nameof(Battery50) + "IconStyle");
        public static readonly IconDescriptor Battery60 = new IconDescriptor(nameof(Battery60), nameof(Battery60) + "IconStyle");
        public static readonly IconDescriptor Battery80 = new IconDescriptor(nameof(Battery80), nameof(Battery80) + "IconStyle");
        public static readonly IconDescriptor Battery90 = new IconDescriptor(nameof(Battery90), nameof(Battery90) + "IconStyle");
        public static readonly IconDescriptor BatteryAlert = new IconDescriptor(nameof(BatteryAlert), nameof(BatteryAlert) + "IconStyle");
        /// <summary>
        /// The charging series repeats the same six numbers. Nothing in this class links Battery50
        /// to BatteryCharging50, so code that switches between them must choose the field itself.
        /// </summary>
        public static readonly IconDescriptor BatteryCharging20 = new IconDescriptor(nameof(BatteryCharging20), nameof(BatteryCharging20) + "IconStyle");
        public static readonly IconDescriptor BatteryCharging30 = new IconDescriptor(nameof(BatteryCharging30), nameof(BatteryCharging30) + "IconStyle");
        public static readonly IconDescriptor BatteryCharging50 = new IconDescriptor(nameof(BatteryCharging50), nameof(BatteryCharging50) + "IconStyle");
        public static readonly IconDescriptor BatteryCharging60 = new IconDescriptor(nameof(BatteryCharging60), nameof(BatteryCharging60) + "IconStyle");
        public static readonly IconDescriptor BatteryCharging80 = new IconDescriptor(nameof(BatteryCharging80), nameof(BatteryCharging80) + "IconStyle");
        public static readonly IconDescriptor BatteryCharging90 = new IconDescriptor(nameof(BatteryCharging90), nameof(BatteryCharging90) + "IconStyle");
        public static readonly IconDescriptor BatteryChargingFull = new IconDescriptor(nameof(BatteryChargingFull), nameof(BatteryChargingFull) + "IconStyle");
        /// <summary>
        /// BatteryFull, BatteryStd and BatteryUnknown close the battery set with names that carry
        /// no number, giving for example BatteryStdIconStyle.
        /// </summary>
        public static readonly IconDescriptor BatteryFull = new IconDescriptor(nameof(BatteryFull), nameof(BatteryFull) + "IconStyle");
        public static readonly IconDescriptor BatteryStd = new IconDescriptor(nameof(BatteryStd), nameof(BatteryStd) + "IconStyle");
        public static readonly IconDescriptor BatteryUnknown = new IconDescriptor(nameof(BatteryUnknown), nameof(BatteryUnknown) + "IconStyle");
        /// <summary>
        /// Bluetooth and its three variants are four unrelated descriptors as far as this class
        /// goes. Switching among them means assigning a different field.
        /// </summary>
        public static readonly IconDescriptor Bluetooth = new IconDescriptor(nameof(Bluetooth), nameof(Bluetooth) + "IconStyle");
        public static readonly IconDescriptor BluetoothConnected = new IconDescriptor(nameof(BluetoothConnected), nameof(BluetoothConnected) + "IconStyle");
        public static readonly IconDescriptor BluetoothDisabled = new IconDescriptor(nameof(BluetoothDisabled), nameof(BluetoothDisabled) + "IconStyle");
        public static readonly IconDescriptor BluetoothSearching = new IconDescriptor(nameof(BluetoothSearching), nameof(BluetoothSearching) + "IconStyle");
        /// <summary>
        /// The four brightness entries follow the same one-field-per-glyph rule; BrightnessAuto
        /// yields BrightnessAutoIconStyle.
        /// </summary>
        public static readonly IconDescriptor BrightnessAuto = new IconDescriptor(nameof(BrightnessAuto), nameof(BrightnessAuto) + "IconStyle");
        public static readonly IconDescriptor BrightnessHigh = new IconDescriptor(nameof(BrightnessHigh), nameof(BrightnessHigh) + "IconStyle");
        public static readonly IconDescriptor BrightnessLow = new IconDescriptor(nameof(BrightnessLow), nameof(BrightnessLow) + "IconStyle");
        public static readonly IconDescriptor BrightnessMedium = new IconDescriptor(nameof(BrightnessMedium), nameof(BrightnessMedium) + "IconStyle");
        /// <summary>
        /// DataUsage through GraphicEq are single glyphs with no variants. Dvr yields DvrIconStyle,
        /// showing that short names get the same suffix.
        /// </summary>
        public static readonly IconDescriptor DataUsage = new IconDescriptor(nameof(DataUsage), nameof(DataUsage) + "IconStyle");
        public static readonly IconDescriptor DeveloperMode = new IconDescriptor(nameof(DeveloperMode), nameof(DeveloperMode) + "IconStyle");
        public static readonly IconDescriptor Devices = new IconDescriptor(nameof(Devices), nameof(Devices) + "IconStyle");
        public static readonly IconDescriptor Dvr = new IconDescriptor(nameof(Dvr), nameof(Dvr) + "IconStyle");
        /// <summary>
        /// GpsFixed, GpsNotFixed and GpsOff differ only after the Gps prefix, so their strings stay
        /// distinct: GpsFixedIconStyle versus GpsNotFixedIconStyle.
        /// </summary>
        public static readonly IconDescriptor GpsFixed = new IconDescriptor(nameof(GpsFixed), nameof(GpsFixed) + "IconStyle");
        public static readonly IconDescriptor GpsNotFixed = new IconDescriptor(nameof(GpsNotFixed), nameof(GpsNotFixed) + "IconStyle");
        public static readonly IconDescriptor GpsOff = new IconDescriptor(nameof(GpsOff), nameof(GpsOff) + "IconStyle");
        public static readonly IconDescriptor GraphicEq = new IconDescriptor(nameof(GraphicEq), nameof(GraphicEq) + "IconStyle");
        public static readonly IconDescriptor LocationDisabled = new IconDescriptor(nameof(LocationDisabled), nameof(LocationDisabled) + "IconStyle");
        public static readonly IconDescriptor LocationSearching = new IconDescriptor(nameof(LocationSearching), nameof(LocationSearching) + "IconStyle");
        /// <summary>
        /// NetworkCell and NetworkWifi are separate from the SignalCellular and SignalWifi families
        /// below, and each descriptor is chosen directly by field.
        /// </summary>
        public static readonly IconDescriptor NetworkCell = new IconDescriptor(nameof(NetworkCell), nameof(NetworkCell) + "IconStyle");
        public static readonly IconDescriptor NetworkWifi = new IconDescriptor(nameof(NetworkWifi), nameof(NetworkWifi) + "IconStyle");
        public static readonly IconDescriptor Nfc = new IconDescriptor(nameof(Nfc), nameof(Nfc) + "IconStyle");
        /// <summary>
        /// The three ScreenLock entries and ScreenRotation share prefixes but are distinct
        /// identifiers, so ScreenRotationIconStyle and ScreenLockRotationIconStyle never collide.
        /// </summary>
        public static readonly IconDescriptor ScreenLockLandscape = new IconDescriptor(nameof(ScreenLockLandscape), nameof(ScreenLockLandscape) + "IconStyle");
        public static readonly IconDescriptor ScreenLockPortrait = new IconDescriptor(nameof(ScreenLockPortrait), nameof(ScreenLockPortrait) + "IconStyle");
        public static readonly IconDescriptor ScreenLockRotation = new IconDescriptor(nameof(ScreenLockRotation), nameof(ScreenLockRotation) + "IconStyle");
        public static readonly IconDescriptor ScreenRotation = new IconDescriptor(nameof(ScreenRotation), nameof(ScreenRotation) + "IconStyle");
        public static readonly IconDescriptor SdStorage = new IconDescriptor(nameof(SdStorage), nameof(SdStorage) + "IconStyle");
        public static readonly IconDescriptor SettingsSystemDaydream = new IconDescriptor(nameof(SettingsSystemDaydream), nameof(SettingsSystemDaydream) + "IconStyle");
        /// <summary>
        /// Cellular bar levels run 0 through 4 as five separate fields. A caller holding a bar
        /// count must map it to a field itself, since the class exposes no array or lookup by
        /// number.
        /// </summary>
        public static readonly IconDescriptor SignalCellular0Bar = new IconDescriptor(nameof(SignalCellular0Bar), nameof(SignalCellular0Bar) + "IconStyle");
        public static readonly IconDescriptor SignalCellular1Bar = new IconDescriptor(nameof(SignalCellular1Bar), nameof(SignalCellular1Bar) + "IconStyle");
        public static readonly IconDescriptor SignalCellular2Bar = new IconDescriptor(nameof(SignalCellular2Bar), nameof(SignalCellular2Bar) + "IconStyle");
        public static readonly IconDescriptor SignalCellular3Bar = new IconDescriptor(nameof(SignalCellular3Bar), nameof(SignalCellular3Bar) + "IconStyle");
        public static readonly IconDescriptor SignalCellular4Bar = new IconDescriptor(nameof(SignalCellular4Bar), nameof(SignalCellular4Bar) + "IconStyle");
        /// <summary>
        /// These identifiers produce the longest strings in the class, for example
        /// SignalCellularConnectedNoInternet3BarIconStyle. nameof spares retyping them, which keeps
        /// both strings in step with the field.
        /// </summary>
        public static readonly IconDescriptor SignalCellularConnectedNoInternet0Bar = new IconDescriptor(nameof(SignalCellularConnectedNoInternet0Bar), nameof(SignalCellularConnectedNoInternet0Bar) + "IconStyle");
        public static readonly IconDescriptor SignalCellularConnectedNoInternet1Bar = new IconDescriptor(nameof(SignalCellularConnectedNoInternet1Bar), nameof(SignalCellularConnectedNoInternet1Bar) + "IconStyle");
        public static readonly IconDescriptor SignalCellularConnectedNoInternet2Bar = new IconDescriptor(nameof(SignalCellularConnectedNoInternet2Bar), nameof(SignalCellularConnectedNoInternet2Bar) + "IconStyle");
        public static readonly IconDescriptor SignalCellularConnectedNoInternet3Bar = new IconDescriptor(nameof(SignalCellularConnectedNoInternet3Bar), nameof(SignalCellularConnectedNoInternet3Bar) + "IconStyle");
        public static readonly IconDescriptor SignalCellularConnectedNoInternet4Bar = new IconDescriptor(nameof(SignalCellularConnectedNoInternet4Bar), nameof(SignalCellularConnectedNoInternet4Bar) + "IconStyle");
        /// <summary>
        /// SignalCellularNoSim, SignalCellularNull and SignalCellularOff are distinct fields. Null
        /// here is part of an identifier; the descriptor itself is a real object, not a null
        /// reference.
        /// </summary>
        public static readonly IconDescriptor SignalCellularNoSim = new IconDescriptor(nameof(SignalCellularNoSim), nameof(SignalCellularNoSim) + "IconStyle");
        public static readonly IconDescriptor SignalCellularNull = new IconDescriptor(nameof(SignalCellularNull), nameof(SignalCellularNull) + "IconStyle");
        public static readonly IconDescriptor SignalCellularOff = new IconDescriptor(nameof(SignalCellularOff), nameof(SignalCellularOff) + "IconStyle");
        /// <summary>
        /// Wi-Fi levels also run 0 through 4, but only 1 to 4 have a Lock twin, placed directly
        /// after the plain level, so SignalWifi0Bar stands alone.
        /// </summary>
        public static readonly IconDescriptor SignalWifi0Bar = new IconDescriptor(nameof(SignalWifi0Bar), nameof(SignalWifi0Bar) + "IconStyle");
        public static readonly IconDescriptor SignalWifi1Bar = new IconDescriptor(nameof(SignalWifi1Bar), nameof(SignalWifi1Bar) + "IconStyle");
        public static readonly IconDescriptor SignalWifi1BarLock = new IconDescriptor(nameof(SignalWifi1BarLock), nameof(SignalWifi1BarLock) + "IconStyle");
        public static readonly IconDescriptor SignalWifi2Bar = new IconDescriptor(nameof(SignalWifi2Bar), nameof(SignalWifi2Bar) + "IconStyle");
        public static readonly IconDescriptor SignalWifi2BarLock = new IconDescriptor(nameof(SignalWifi2BarLock), nameof(SignalWifi2BarLock) + "IconStyle");
        public static readonly IconDescriptor SignalWifi3Bar = new IconDescriptor(nameof(SignalWifi3Bar), nameof(SignalWifi3Bar) + "IconStyle");
        public static readonly IconDescriptor SignalWifi3BarLock = new IconDescriptor(nameof(SignalWifi3BarLock), nameof(SignalWifi3BarLock) + "IconStyle");
        public static readonly IconDescriptor SignalWifi4Bar = new IconDescriptor(nameof(SignalWifi4Bar), nameof(SignalWifi4Bar) + "IconStyle");
        public static readonly IconDescriptor SignalWifi4BarLock = new IconDescriptor(nameof(SignalWifi4BarLock), nameof(SignalWifi4BarLock) + "IconStyle");
        public static readonly IconDescriptor SignalWifiOff = new IconDescriptor(nameof(SignalWifiOff), nameof(SignalWifiOff) + "IconStyle");
        /// <summary>
        /// The 26x24px ending is part of the identifier, so it carries into both strings, e.g.
        /// SignalWifiStatusbar1Bar26x24pxIconStyle. Nothing in this class reads a size from it.
        /// </summary>
        public static readonly IconDescriptor SignalWifiStatusbar1Bar26x24px = new IconDescriptor(nameof(SignalWifiStatusbar1Bar26x24px), nameof(SignalWifiStatusbar1Bar26x24px) + "IconStyle");
        public static readonly IconDescriptor SignalWifiStatusbar2Bar26x24px = new IconDescriptor(nameof(SignalWifiStatusbar2Bar26x24px), nameof(SignalWifiStatusbar2Bar26x24px) + "IconStyle");
        public static readonly IconDescriptor SignalWifiStatusbar3Bar26x24px = new IconDescriptor(nameof(SignalWifiStatusbar3Bar26x24px), nameof(SignalWifiStatusbar3Bar26x24px) + "IconStyle");
        public static readonly IconDescriptor SignalWifiStatusbar4Bar26x24px = new IconDescriptor(nameof(SignalWifiStatusbar4Bar26x24px), nameof(SignalWifiStatusbar4Bar26x24px) + "IconStyle");
        /// <summary>
        /// Here the level digit runs straight into 26x24px, so the identifiers contain 126x24px,
        /// 226x24px and so on, while the entry below has no digit at all. Copy them exactly as
        /// written when referring to them.
        /// </summary>
        public static readonly IconDescriptor SignalWifiStatusbarConnectedNoInternet126x24px = new IconDescriptor(nameof(SignalWifiStatusbarConnectedNoInternet126x24px), nameof(SignalWifiStatusbarConnectedNoInternet126x24px) + "IconStyle");
        public static readonly IconDescriptor SignalWifiStatusbarConnectedNoInternet26x24px = new IconDescriptor(nameof(SignalWifiStatusbarConnectedNoInternet26x24px), nameof(SignalWifiStatusbarConnectedNoInternet26x24px) + "IconStyle");
        public static readonly IconDescriptor SignalWifiStatusbarConnectedNoInternet226x24px = new IconDescriptor(nameof(SignalWifiStatusbarConnectedNoInternet226x24px), nameof(SignalWifiStatusbarConnectedNoInternet226x24px) + "IconStyle");
        public static readonly IconDescriptor SignalWifiStatusbarConnectedNoInternet326x24px = new IconDescriptor(nameof(SignalWifiStatusbarConnectedNoInternet326x24px), nameof(SignalWifiStatusbarConnectedNoInternet326x24px) + "IconStyle");
        public static readonly IconDescriptor SignalWifiStatusbarConnectedNoInternet426x24px = new IconDescriptor(nameof(SignalWifiStatusbarConnectedNoInternet426x24px), nameof(SignalWifiStatusbarConnectedNoInternet426x24px) + "IconStyle");
        /// <summary>
        /// The NotConnected and Null statusbar entries keep the same 26x24px ending and the same
        /// naming rule.
        /// </summary>
        public static readonly IconDescriptor SignalWifiStatusbarNotConnected26x24px = new IconDescriptor(nameof(SignalWifiStatusbarNotConnected26x24px), nameof(SignalWifiStatusbarNotConnected26x24px) + "IconStyle");
        public static readonly IconDescriptor SignalWifiStatusbarNull26x24px = new IconDescriptor(nameof(SignalWifiStatusbarNull26x24px), nameof(SignalWifiStatusbarNull26x24px) + "IconStyle");
        /// <summary>
        /// The remaining general entries follow the same rule; Storage and SdStorage are separate
        /// fields with distinct strings.
        /// </summary>
        public static readonly IconDescriptor Storage = new IconDescriptor(nameof(Storage), nameof(Storage) + "IconStyle");
        public static readonly IconDescriptor Usb = new IconDescriptor(nameof(Usb), nameof(Usb) + "IconStyle");
        public static readonly IconDescriptor Wallpaper = new IconDescriptor(nameof(Wallpaper), nameof(Wallpaper) + "IconStyle");
        public static readonly IconDescriptor Widgets = new IconDescriptor(nameof(Widgets), nameof(Widgets) + "IconStyle");
        public static readonly IconDescriptor WifiLock = new IconDescriptor(nameof(WifiLock), nameof(WifiLock) + "IconStyle");
        /// <summary>
        /// Last entry: adding a field after it needs only another line of the same shape, because
        /// no list, count or registry in this class has to be updated.
        /// </summary>
        public static readonly IconDescriptor WifiTethering = new IconDescriptor(nameof(WifiTethering), nameof(WifiTethering) + "IconStyle");
    }
}
