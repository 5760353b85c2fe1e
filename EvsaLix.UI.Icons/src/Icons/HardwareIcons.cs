/*
 * Provides hardware and peripheral icons as static read-only IconDescriptor fields, each created
 * once at type initialisation and reused by reference from then on. Every initialiser passes its
 * own identifier through nameof twice, plain and with IconStyle appended, so the two strings
 * cannot drift from the field name. The fields are independent of one another, so their order is
 * free.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvsaLix.UI.Icons
{
    /// <summary>
    /// Fields only, no methods: the runtime initialises them at or before the first field read.
    /// Instances like these are what BuildVectorTemplate assigns to IconControl.IconProperty.
    /// </summary>
    public static class HardwareIcons
    {
        /// <summary>
        /// Worked case: nameof(Cast) gives Cast, so this descriptor receives Cast and
        /// CastIconStyle; CastConnected below yields CastConnectedIconStyle.
        /// </summary>
        public static readonly IconDescriptor Cast = new IconDescriptor(nameof(Cast), nameof(Cast) + "IconStyle");
        public static readonly IconDescriptor CastConnected = new IconDescriptor(nameof(CastConnected), nameof(CastConnected) + "IconStyle");
        /// <summary>
        /// Computer and the desktop entries are unrelated fields; DesktopWindows yields
        /// DesktopWindowsIconStyle, keeping the whole identifier.
        /// </summary>
        public static readonly IconDescriptor Computer = new IconDescriptor(nameof(Computer), nameof(Computer) + "IconStyle");
        public static readonly IconDescriptor DesktopMac = new IconDescriptor(nameof(DesktopMac), nameof(DesktopMac) + "IconStyle");
        public static readonly IconDescriptor DesktopWindows = new IconDescriptor(nameof(DesktopWindows), nameof(DesktopWindows) + "IconStyle");
        public static readonly IconDescriptor DeveloperBoard = new IconDescriptor(nameof(DeveloperBoard), nameof(DeveloperBoard) + "IconStyle");
        /// <summary>
        /// DevicesOther and DeviceHub differ in the plural, giving DevicesOtherIconStyle and
        /// DeviceHubIconStyle.
        /// </summary>
        public static readonly IconDescriptor DevicesOther = new IconDescriptor(nameof(DevicesOther), nameof(DevicesOther) + "IconStyle");
        public static readonly IconDescriptor DeviceHub = new IconDescriptor(nameof(DeviceHub), nameof(DeviceHub) + "IconStyle");
        /// <summary>
        /// System.Windows.Controls, imported above, also declares a type named Dock. nameof yields
        /// only the final simple name, so the strings are Dock and DockIconStyle whichever symbol
        /// it binds to.
        /// </summary>
        public static readonly IconDescriptor Dock = new IconDescriptor(nameof(Dock), nameof(Dock) + "IconStyle");
        public static readonly IconDescriptor Gamepad = new IconDescriptor(nameof(Gamepad), nameof(Gamepad) + "IconStyle");
        public static readonly IconDescriptor Headset = new IconDescriptor(nameof(Headset), nameof(Headset) + "IconStyle");
        public static readonly IconDescriptor HeadsetMic = new IconDescriptor(nameof(HeadsetMic), nameof(HeadsetMic) + "IconStyle");
        /// <summary>
        /// The keyboard group holds eleven entries, starting with the bare Keyboard. Each arrow
        /// direction is its own field, so KeyboardArrowDown yields KeyboardArrowDownIconStyle.
        /// </summary>
        public static readonly IconDescriptor Keyboard = new IconDescriptor(nameof(Keyboard), nameof(Keyboard) + "IconStyle");
        public static readonly IconDescriptor KeyboardArrowDown = new IconDescriptor(nameof(KeyboardArrowDown), nameof(KeyboardArrowDown) + "IconStyle");
        public static readonly IconDescriptor KeyboardArrowLeft = new IconDescriptor(nameof(KeyboardArrowLeft), nameof(KeyboardArrowLeft) + "IconStyle");
        public static readonly IconDescriptor KeyboardArrowRight = new IconDescriptor(nameof(KeyboardArrowRight), nameof(KeyboardArrowRight) + "IconStyle");
        public static readonly IconDescriptor KeyboardArrowUp = new IconDescriptor(nameof(KeyboardArrowUp), nameof(KeyboardArrowUp) + "IconStyle");
        public static readonly IconDescriptor KeyboardBackspace = new IconDescriptor(nameof(KeyboardBackspace), nameof(KeyboardBackspace) + "IconStyle");
        public static readonly IconDescriptor KeyboardCapslock = new IconDescriptor(nameof(KeyboardCapslock), nameof(KeyboardCapslock) + "IconStyle");
        public static readonly IconDescriptor KeyboardHide = new IconDescriptor(nameof(KeyboardHide), nameof(KeyboardHide) + "IconStyle");
        public static readonly IconDescriptor KeyboardReturn = new IconDescriptor(nameof(KeyboardReturn), nameof(KeyboardReturn) + "IconStyle");
        public static readonly IconDescriptor KeyboardTab = new IconDescriptor(nameof(KeyboardTab), nameof(KeyboardTab) + "IconStyle");
        public static readonly IconDescriptor KeyboardVoice = new IconDescriptor(nameof(KeyboardVoice), nameof(KeyboardVoice) + "IconStyle");
        /// <summary>
        /// Four laptop entries share the prefix Laptop; LaptopChromebook yields
        /// LaptopChromebookIconStyle.
        /// </summary>
        public static readonly IconDescriptor Laptop = new IconDescriptor(nameof(Laptop), nameof(Laptop) + "IconStyle");
        public static readonly IconDescriptor LaptopChromebook = new IconDescriptor(nameof(LaptopChromebook), nameof(LaptopChromebook) + "IconStyle");
        public static readonly IconDescriptor LaptopMac = new IconDescriptor(nameof(LaptopMac), nameof(LaptopMac) + "IconStyle");
        public static readonly IconDescriptor LaptopWindows = new IconDescriptor(nameof(LaptopWindows), nameof(LaptopWindows) + "IconStyle");
        /// <summary>
        /// Memory and Mouse are plain single glyphs. nameof gives the simple identifier, so the
        /// result is MouseIconStyle, not a qualified name.
        /// </summary>
        public static readonly IconDescriptor Memory = new IconDescriptor(nameof(Memory), nameof(Memory) + "IconStyle");
        public static readonly IconDescriptor Mouse = new IconDescriptor(nameof(Mouse), nameof(Mouse) + "IconStyle");
        /// <summary>
        /// Phonelink and PhonelinkOff, then PhoneAndroid and PhoneIphone, are four fields whose
        /// strings keep the identifiers' capitalisation exactly, for example PhoneIphoneIconStyle.
        /// </summary>
        public static readonly IconDescriptor Phonelink = new IconDescriptor(nameof(Phonelink), nameof(Phonelink) + "IconStyle");
        public static readonly IconDescriptor PhonelinkOff = new IconDescriptor(nameof(PhonelinkOff), nameof(PhonelinkOff) + "IconStyle");
        public static readonly IconDescriptor PhoneAndroid = new IconDescriptor(nameof(PhoneAndroid), nameof(PhoneAndroid) + "IconStyle");
        public static readonly IconDescriptor PhoneIphone = new IconDescriptor(nameof(PhoneIphone), nameof(PhoneIphone) + "IconStyle");
        /// <summary>
        /// PowerInput through Smartphone are single glyphs with no variant fields in this class.
        /// </summary>
        public static readonly IconDescriptor PowerInput = new IconDescriptor(nameof(PowerInput), nameof(PowerInput) + "IconStyle");
        public static readonly IconDescriptor Router = new IconDescriptor(nameof(Router), nameof(Router) + "IconStyle");
        public static readonly IconDescriptor Scanner = new IconDescriptor(nameof(Scanner), nameof(Scanner) + "IconStyle");
        public static readonly IconDescriptor Security = new IconDescriptor(nameof(Security), nameof(Security) + "IconStyle");
        public static readonly IconDescriptor SimCard = new IconDescriptor(nameof(SimCard), nameof(SimCard) + "IconStyle");
        public static readonly IconDescriptor Smartphone = new IconDescriptor(nameof(Smartphone), nameof(Smartphone) + "IconStyle");
        /// <summary>
        /// Speaker and SpeakerGroup, like the three tablet entries after them, are separate
        /// descriptors; choosing between them means reading a different field.
        /// </summary>
        public static readonly IconDescriptor Speaker = new IconDescriptor(nameof(Speaker), nameof(Speaker) + "IconStyle");
        public static readonly IconDescriptor SpeakerGroup = new IconDescriptor(nameof(SpeakerGroup), nameof(SpeakerGroup) + "IconStyle");
        public static readonly IconDescriptor Tablet = new IconDescriptor(nameof(Tablet), nameof(Tablet) + "IconStyle");
        public static readonly IconDescriptor TabletAndroid = new IconDescriptor(nameof(TabletAndroid), nameof(TabletAndroid) + "IconStyle");
        public static readonly IconDescriptor TabletMac = new IconDescriptor(nameof(TabletMac), nameof(TabletMac) + "IconStyle");
        /// <summary>
        /// Toys, Tv and VideogameAsset follow; short names such as Tv get the same suffix, giving
        /// TvIconStyle.
        /// </summary>
        public static readonly IconDescriptor Toys = new IconDescriptor(nameof(Toys), nameof(Toys) + "IconStyle");
        public static readonly IconDescriptor Tv = new IconDescriptor(nameof(Tv), nameof(Tv) + "IconStyle");
        public static readonly IconDescriptor VideogameAsset = new IconDescriptor(nameof(VideogameAsset), nameof(VideogameAsset) + "IconStyle");
        /// <summary>
        /// Last entry: adding one more icon means one more line of this shape, with the nameof
        /// operand naming the new field.
        /// </summary>
        public static readonly IconDescriptor Watch = new IconDescriptor(nameof(Watch), nameof(Watch) + "IconStyle");
    }
}
