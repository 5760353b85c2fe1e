/*
 * Publishes a fixed set of icon descriptors as public static readonly fields of a static class, so
 * callers reach each one as ActionIcons.Name without creating anything. Every field is built the
 * same way: the IconDescriptor constructor receives the field's own name, then that same name
 * followed by "IconStyle". The fields share no state and need no call order. The runtime runs all
 * their initializers together, in the order written, no later than the first read of any field,
 * and every later read returns that same instance.
 */
namespace EvsaLix.UI.Icons
{
    /// <summary>Action icons.</summary>
    public static class ActionIcons
    {
        /// <summary>
        /// Clock shows the pattern every entry below follows: the first literal equals the field
        /// name exactly, and the second is that name with "IconStyle" appended, giving ("Clock",
        /// "ClockIconStyle"). Both strings are plain literals, so renaming the field with a
        /// refactoring tool leaves them unchanged; they must be edited by hand to keep the pattern.
        /// </summary>
        public static readonly IconDescriptor Clock =
            new IconDescriptor("Clock", "ClockIconStyle");

        /// <summary>
        /// Because the field is readonly, only this class's initialization can assign it, and the
        /// compiler rejects any other assignment to Elevate. That fixes the reference only; whether
        /// the IconDescriptor object itself can change is decided by that type, not by this
        /// declaration.
        /// </summary>
        public static readonly IconDescriptor Elevate =
            new IconDescriptor("Elevate", "ElevateIconStyle");

        /// <summary>
        /// Accessibility and Accessible, the next field, are separate entries with separate keys
        /// even though one name begins with most of the other; nothing in this class links them.
        /// </summary>
        public static readonly IconDescriptor Accessibility =
            new IconDescriptor("Accessibility", "AccessibilityIconStyle");

        public static readonly IconDescriptor Accessible =
            new IconDescriptor("Accessible", "AccessibleIconStyle");

        /// <summary>
        /// A static readonly field is read at run time rather than copied into callers when they
        /// are compiled. Changing one of these literals therefore changes what already-built
        /// consumers receive, without recompiling them.
        /// </summary>
        public static readonly IconDescriptor AccountBalance =
            new IconDescriptor("AccountBalance", "AccountBalanceIconStyle");

        public static readonly IconDescriptor AccountBalanceWallet =
            new IconDescriptor("AccountBalanceWallet", "AccountBalanceWalletIconStyle");

        public static readonly IconDescriptor AccountBox =
            new IconDescriptor("AccountBox", "AccountBoxIconStyle");

        public static readonly IconDescriptor AccountCircle =
            new IconDescriptor("AccountCircle", "AccountCircleIconStyle");

        public static readonly IconDescriptor AddShoppingCart =
            new IconDescriptor("AddShoppingCart", "AddShoppingCartIconStyle");

        /// <summary>
        /// Alarm, AlarmAdd, AlarmOff and AlarmOn are four independent fields. The shared prefix
        /// means nothing to this class, and each full name appears in both strings, so AlarmOff
        /// gives "AlarmOff" and "AlarmOffIconStyle".
        /// </summary>
        public static readonly IconDescriptor Alarm =
            new IconDescriptor("Alarm", "AlarmIconStyle");

        public static readonly IconDescriptor AlarmAdd =
            new IconDescriptor("AlarmAdd", "AlarmAddIconStyle");

        public static readonly IconDescriptor AlarmOff =
            new IconDescriptor("AlarmOff", "AlarmOffIconStyle");

        public static readonly IconDescriptor AlarmOn =
            new IconDescriptor("AlarmOn", "AlarmOnIconStyle");

        public static readonly IconDescriptor AllOut =
            new IconDescriptor("AllOut", "AllOutIconStyle");

        public static readonly IconDescriptor Android =
            new IconDescriptor("Android", "AndroidIconStyle");

        public static readonly IconDescriptor Announcement =
            new IconDescriptor("Announcement", "AnnouncementIconStyle");

        public static readonly IconDescriptor AspectRatio =
            new IconDescriptor("AspectRatio", "AspectRatioIconStyle");

        public static readonly IconDescriptor Assessment =
            new IconDescriptor("Assessment", "AssessmentIconStyle");

        public static readonly IconDescriptor Assignment =
            new IconDescriptor("Assignment", "AssignmentIconStyle");

        public static readonly IconDescriptor AssignmentInd =
            new IconDescriptor("AssignmentInd", "AssignmentIndIconStyle");

        public static readonly IconDescriptor AssignmentLate =
            new IconDescriptor("AssignmentLate", "AssignmentLateIconStyle");

        /// <summary>
        /// AssignmentReturned and AssignmentReturn, the next field, differ by two letters. The
        /// compiler checks only that field names are unique, not the literals. Pasting the wrong
        /// pair into one of them would leave two fields carrying the same strings with no error.
        /// </summary>
        public static readonly IconDescriptor AssignmentReturned =
            new IconDescriptor("AssignmentReturned", "AssignmentReturnedIconStyle");

        public static readonly IconDescriptor AssignmentReturn =
            new IconDescriptor("AssignmentReturn", "AssignmentReturnIconStyle");

        public static readonly IconDescriptor AssignmentTurnedIn =
            new IconDescriptor("AssignmentTurnedIn", "AssignmentTurnedInIconStyle");

        public static readonly IconDescriptor Autorenew =
            new IconDescriptor("Autorenew", "AutorenewIconStyle");

        /// <summary>
        /// Bookmark and BookmarkBorder come before Book, so the list is not strictly alphabetical.
        /// Field order changes only the order in which the initializers run. That order matters
        /// only if constructing an IconDescriptor has side effects.
        /// </summary>
        public static readonly IconDescriptor Bookmark =
            new IconDescriptor("Bookmark", "BookmarkIconStyle");

        public static readonly IconDescriptor BookmarkBorder =
            new IconDescriptor("BookmarkBorder", "BookmarkBorderIconStyle");

        public static readonly IconDescriptor Book =
            new IconDescriptor("Book", "BookIconStyle");

        public static readonly IconDescriptor BugReport =
            new IconDescriptor("BugReport", "BugReportIconStyle");

        public static readonly IconDescriptor Build =
            new IconDescriptor("Build", "BuildIconStyle");

        public static readonly IconDescriptor Cached =
            new IconDescriptor("Cached", "CachedIconStyle");

        public static readonly IconDescriptor CameraEnhance =
            new IconDescriptor("CameraEnhance", "CameraEnhanceIconStyle");

        public static readonly IconDescriptor CardGiftcard =
            new IconDescriptor("CardGiftcard", "CardGiftcardIconStyle");

        public static readonly IconDescriptor CardMembership =
            new IconDescriptor("CardMembership", "CardMembershipIconStyle");

        public static readonly IconDescriptor CardTravel =
            new IconDescriptor("CardTravel", "CardTravelIconStyle");

        public static readonly IconDescriptor ChangeHistory =
            new IconDescriptor("ChangeHistory", "ChangeHistoryIconStyle");

        public static readonly IconDescriptor CheckCircle =
            new IconDescriptor("CheckCircle", "CheckCircleIconStyle");

        public static readonly IconDescriptor CheckCircleOutline =
            new IconDescriptor("CheckCircleOutline", "CheckCircleOutlineIconStyle");

        public static readonly IconDescriptor ChromeReaderMode =
            new IconDescriptor("ChromeReaderMode", "ChromeReaderModeIconStyle");

        /// <summary>
        /// Class and Code are legal field names because the C# keyword is lowercase class. The
        /// literals keep the capital C exactly as the field name has it.
        /// </summary>
        public static readonly IconDescriptor Class =
            new IconDescriptor("Class", "ClassIconStyle");

        public static readonly IconDescriptor Code =
            new IconDescriptor("Code", "CodeIconStyle");

        public static readonly IconDescriptor CompareArrows =
            new IconDescriptor("CompareArrows", "CompareArrowsIconStyle");

        public static readonly IconDescriptor Copyright =
            new IconDescriptor("Copyright", "CopyrightIconStyle");

        public static readonly IconDescriptor CreditCard =
            new IconDescriptor("CreditCard", "CreditCardIconStyle");

        public static readonly IconDescriptor Dashboard =
            new IconDescriptor("Dashboard", "DashboardIconStyle");

        public static readonly IconDescriptor DateRange =
            new IconDescriptor("DateRange", "DateRangeIconStyle");

        public static readonly IconDescriptor Delete =
            new IconDescriptor("Delete", "DeleteIconStyle");

        public static readonly IconDescriptor DeleteForever =
            new IconDescriptor("DeleteForever", "DeleteForeverIconStyle");

        public static readonly IconDescriptor Description =
            new IconDescriptor("Description", "DescriptionIconStyle");

        /// <summary>
        /// The literals copy the field name's casing character for character, so Dns yields "Dns"
        /// and "DnsIconStyle" rather than an all-capitals form. Any code matching these strings
        /// sees them in this casing.
        /// </summary>
        public static readonly IconDescriptor Dns =
            new IconDescriptor("Dns", "DnsIconStyle");

        /// <summary>
        /// Every read of Done returns the same object created during type initialization, so two
        /// callers holding ActionIcons.Done hold identical references. Comparing them with ==
        /// compares those references unless IconDescriptor defines its own equality.
        /// </summary>
        public static readonly IconDescriptor Done =
            new IconDescriptor("Done", "DoneIconStyle");

        public static readonly IconDescriptor DoneAll =
            new IconDescriptor("DoneAll", "DoneAllIconStyle");

        public static readonly IconDescriptor DonutLarge =
            new IconDescriptor("DonutLarge", "DonutLargeIconStyle");

        public static readonly IconDescriptor DonutSmall =
            new IconDescriptor("DonutSmall", "DonutSmallIconStyle");

        public static readonly IconDescriptor Eject =
            new IconDescriptor("Eject", "EjectIconStyle");

        public static readonly IconDescriptor EuroSymbol =
            new IconDescriptor("EuroSymbol", "EuroSymbolIconStyle");

        /// <summary>
        /// Event is allowed as a field name because the C# keyword is lowercase event. Event and
        /// EventSeat, next, are distinct keys.
        /// </summary>
        public static readonly IconDescriptor Event =
            new IconDescriptor("Event", "EventIconStyle");

        public static readonly IconDescriptor EventSeat =
            new IconDescriptor("EventSeat", "EventSeatIconStyle");

        public static readonly IconDescriptor ExitToApp =
            new IconDescriptor("ExitToApp", "ExitToAppIconStyle");

        public static readonly IconDescriptor Explore =
            new IconDescriptor("Explore", "ExploreIconStyle");

        public static readonly IconDescriptor Extension =
            new IconDescriptor("Extension", "ExtensionIconStyle");

        public static readonly IconDescriptor Face =
            new IconDescriptor("Face", "FaceIconStyle");

        public static readonly IconDescriptor Favorite =
            new IconDescriptor("Favorite", "FavoriteIconStyle");

        public static readonly IconDescriptor FavoriteBorder =
            new IconDescriptor("FavoriteBorder", "FavoriteBorderIconStyle");

        public static readonly IconDescriptor Feedback =
            new IconDescriptor("Feedback", "FeedbackIconStyle");

        public static readonly IconDescriptor FindInPage =
            new IconDescriptor("FindInPage", "FindInPageIconStyle");

        public static readonly IconDescriptor FindReplace =
            new IconDescriptor("FindReplace", "FindReplaceIconStyle");

        /// <summary>
        /// All of these initializers run as one type initializer. If any IconDescriptor constructor
        /// call throws, the runtime raises a TypeInitializationException. Every later access to any
        /// field of ActionIcons then fails as well, not just access to the entry that threw.
        /// </summary>
        public static readonly IconDescriptor Fingerprint =
            new IconDescriptor("Fingerprint", "FingerprintIconStyle");

        public static readonly IconDescriptor FlightLand =
            new IconDescriptor("FlightLand", "FlightLandIconStyle");

        public static readonly IconDescriptor FlightTakeoff =
            new IconDescriptor("FlightTakeoff", "FlightTakeoffIconStyle");

        public static readonly IconDescriptor FlipToBack =
            new IconDescriptor("FlipToBack", "FlipToBackIconStyle");

        public static readonly IconDescriptor FlipToFront =
            new IconDescriptor("FlipToFront", "FlipToFrontIconStyle");

        public static readonly IconDescriptor Gavel =
            new IconDescriptor("Gavel", "GavelIconStyle");

        public static readonly IconDescriptor GetApp =
            new IconDescriptor("GetApp", "GetAppIconStyle");

        public static readonly IconDescriptor Gif =
            new IconDescriptor("Gif", "GifIconStyle");

        public static readonly IconDescriptor Grade =
            new IconDescriptor("Grade", "GradeIconStyle");

        public static readonly IconDescriptor GroupWork =
            new IconDescriptor("GroupWork", "GroupWorkIconStyle");

        /// <summary>
        /// Both leading capitals of GTranslate are kept as written, giving "GTranslate" and
        /// "GTranslateIconStyle".
        /// </summary>
        public static readonly IconDescriptor GTranslate =
            new IconDescriptor("GTranslate", "GTranslateIconStyle");

        public static readonly IconDescriptor Help =
            new IconDescriptor("Help", "HelpIconStyle");

        public static readonly IconDescriptor HelpOutline =
            new IconDescriptor("HelpOutline", "HelpOutlineIconStyle");

        public static readonly IconDescriptor HighlightOff =
            new IconDescriptor("HighlightOff", "HighlightOffIconStyle");

        public static readonly IconDescriptor History =
            new IconDescriptor("History", "HistoryIconStyle");

        public static readonly IconDescriptor Home =
            new IconDescriptor("Home", "HomeIconStyle");

        public static readonly IconDescriptor HourglassEmpty =
            new IconDescriptor("HourglassEmpty", "HourglassEmptyIconStyle");

        public static readonly IconDescriptor HourglassFull =
            new IconDescriptor("HourglassFull", "HourglassFullIconStyle");

        /// <summary>
        /// Https is declared before Http, and the two names differ only by a trailing letter. An
        /// exact string comparison keeps them apart, but a prefix match on "Http" would also hit
        /// "Https" and "HttpsIconStyle".
        /// </summary>
        public static readonly IconDescriptor Https =
            new IconDescriptor("Https", "HttpsIconStyle");

        public static readonly IconDescriptor Http =
            new IconDescriptor("Http", "HttpIconStyle");

        public static readonly IconDescriptor ImportantDevices =
            new IconDescriptor("ImportantDevices", "ImportantDevicesIconStyle");

        public static readonly IconDescriptor Info =
            new IconDescriptor("Info", "InfoIconStyle");

        public static readonly IconDescriptor InfoOutline =
            new IconDescriptor("InfoOutline", "InfoOutlineIconStyle");

        public static readonly IconDescriptor Input =
            new IconDescriptor("Input", "InputIconStyle");

        public static readonly IconDescriptor InvertColors =
            new IconDescriptor("InvertColors", "InvertColorsIconStyle");

        public static readonly IconDescriptor Label =
            new IconDescriptor("Label", "LabelIconStyle");

        public static readonly IconDescriptor LabelOutline =
            new IconDescriptor("LabelOutline", "LabelOutlineIconStyle");

        public static readonly IconDescriptor Language =
            new IconDescriptor("Language", "LanguageIconStyle");

        /// <summary>
        /// The runtime runs the type initializer once and under its own lock. Threads that read
        /// these fields at the same time therefore all get the same fully constructed instances,
        /// with no locking needed here.
        /// </summary>
        public static readonly IconDescriptor Launch =
            new IconDescriptor("Launch", "LaunchIconStyle");

        public static readonly IconDescriptor LightbulbOutline =
            new IconDescriptor("LightbulbOutline", "LightbulbOutlineIconStyle");

        public static readonly IconDescriptor LineStyle =
            new IconDescriptor("LineStyle", "LineStyleIconStyle");

        public static readonly IconDescriptor LineWeight =
            new IconDescriptor("LineWeight", "LineWeightIconStyle");

        /// <summary>
        /// Naming a field List is legal. Inside this class a bare List then names this descriptor,
        /// while code elsewhere reaches it only as ActionIcons.List.
        /// </summary>
        public static readonly IconDescriptor List =
            new IconDescriptor("List", "ListIconStyle");

        public static readonly IconDescriptor Lock =
            new IconDescriptor("Lock", "LockIconStyle");

        public static readonly IconDescriptor LockOpen =
            new IconDescriptor("LockOpen", "LockOpenIconStyle");

        public static readonly IconDescriptor LockOutline =
            new IconDescriptor("LockOutline", "LockOutlineIconStyle");

        public static readonly IconDescriptor Loyalty =
            new IconDescriptor("Loyalty", "LoyaltyIconStyle");

        public static readonly IconDescriptor MarkunreadMailbox =
            new IconDescriptor("MarkunreadMailbox", "MarkunreadMailboxIconStyle");

        public static readonly IconDescriptor Motorcycle =
            new IconDescriptor("Motorcycle", "MotorcycleIconStyle");

        public static readonly IconDescriptor NoteAdd =
            new IconDescriptor("NoteAdd", "NoteAddIconStyle");

        public static readonly IconDescriptor OfflinePin =
            new IconDescriptor("OfflinePin", "OfflinePinIconStyle");

        public static readonly IconDescriptor Opacity =
            new IconDescriptor("Opacity", "OpacityIconStyle");

        public static readonly IconDescriptor OpenInBrowser =
            new IconDescriptor("OpenInBrowser", "OpenInBrowserIconStyle");

        public static readonly IconDescriptor OpenInNew =
            new IconDescriptor("OpenInNew", "OpenInNewIconStyle");

        public static readonly IconDescriptor OpenWith =
            new IconDescriptor("OpenWith", "OpenWithIconStyle");

        public static readonly IconDescriptor Pageview =
            new IconDescriptor("Pageview", "PageviewIconStyle");

        public static readonly IconDescriptor PanTool =
            new IconDescriptor("PanTool", "PanToolIconStyle");

        public static readonly IconDescriptor Payment =
            new IconDescriptor("Payment", "PaymentIconStyle");

        /// <summary>
        /// PermCameraMic opens a run of eight fields sharing the Perm prefix, through PermScanWifi.
        /// The prefix is only part of each name, and each pair of literals repeats the full name.
        /// </summary>
        public static readonly IconDescriptor PermCameraMic =
            new IconDescriptor("PermCameraMic", "PermCameraMicIconStyle");

        public static readonly IconDescriptor PermContactCalendar =
            new IconDescriptor("PermContactCalendar", "PermContactCalendarIconStyle");

        public static readonly IconDescriptor PermDataSetting =
            new IconDescriptor("PermDataSetting", "PermDataSettingIconStyle");

        public static readonly IconDescriptor PermDeviceInformation =
            new IconDescriptor("PermDeviceInformation", "PermDeviceInformationIconStyle");

        public static readonly IconDescriptor PermIdentity =
            new IconDescriptor("PermIdentity", "PermIdentityIconStyle");

        public static readonly IconDescriptor PermMedia =
            new IconDescriptor("PermMedia", "PermMediaIconStyle");

        public static readonly IconDescriptor PermPhoneMsg =
            new IconDescriptor("PermPhoneMsg", "PermPhoneMsgIconStyle");

        public static readonly IconDescriptor PermScanWifi =
            new IconDescriptor("PermScanWifi", "PermScanWifiIconStyle");

        public static readonly IconDescriptor Pets =
            new IconDescriptor("Pets", "PetsIconStyle");

        public static readonly IconDescriptor PictureInPicture =
            new IconDescriptor("PictureInPicture", "PictureInPictureIconStyle");

        public static readonly IconDescriptor PictureInPictureAlt =
            new IconDescriptor("PictureInPictureAlt", "PictureInPictureAltIconStyle");

        public static readonly IconDescriptor PlayForWork =
            new IconDescriptor("PlayForWork", "PlayForWorkIconStyle");

        public static readonly IconDescriptor Polymer =
            new IconDescriptor("Polymer", "PolymerIconStyle");

        public static readonly IconDescriptor PowerSettingsNew =
            new IconDescriptor("PowerSettingsNew", "PowerSettingsNewIconStyle");

        public static readonly IconDescriptor PregnantWoman =
            new IconDescriptor("PregnantWoman", "PregnantWomanIconStyle");

        public static readonly IconDescriptor Print =
            new IconDescriptor("Print", "PrintIconStyle");

        public static readonly IconDescriptor QueryBuilder =
            new IconDescriptor("QueryBuilder", "QueryBuilderIconStyle");

        public static readonly IconDescriptor QuestionAnswer =
            new IconDescriptor("QuestionAnswer", "QuestionAnswerIconStyle");

        public static readonly IconDescriptor Receipt =
            new IconDescriptor("Receipt", "ReceiptIconStyle");

        public static readonly IconDescriptor RecordVoiceOver =
            new IconDescriptor("RecordVoiceOver", "RecordVoiceOverIconStyle");

        public static readonly IconDescriptor Redeem =
            new IconDescriptor("Redeem", "RedeemIconStyle");

        public static readonly IconDescriptor RemoveShoppingCart =
            new IconDescriptor("RemoveShoppingCart", "RemoveShoppingCartIconStyle");

        public static readonly IconDescriptor Reorder =
            new IconDescriptor("Reorder", "ReorderIconStyle");

        public static readonly IconDescriptor ReportProblem =
            new IconDescriptor("ReportProblem", "ReportProblemIconStyle");

        public static readonly IconDescriptor Restore =
            new IconDescriptor("Restore", "RestoreIconStyle");

        public static readonly IconDescriptor RestorePage =
            new IconDescriptor("RestorePage", "RestorePageIconStyle");

        public static readonly IconDescriptor Room =
            new IconDescriptor("Room", "RoomIconStyle");

        /// <summary>
        /// The digit and the lowercase d in Rotation3d are carried into both literals unchanged:
        /// "Rotation3d" and "Rotation3dIconStyle".
        /// </summary>
        public static readonly IconDescriptor Rotation3d =
            new IconDescriptor("Rotation3d", "Rotation3dIconStyle");

        public static readonly IconDescriptor RoundedCorner =
            new IconDescriptor("RoundedCorner", "RoundedCornerIconStyle");

        public static readonly IconDescriptor Rowing =
            new IconDescriptor("Rowing", "RowingIconStyle");

        public static readonly IconDescriptor Schedule =
            new IconDescriptor("Schedule", "ScheduleIconStyle");

        public static readonly IconDescriptor Search =
            new IconDescriptor("Search", "SearchIconStyle");

        /// <summary>
        /// Settings opens a run of fifteen fields that begin with that word. The bare Settings
        /// entry is its own key, distinct from the fourteen longer names after it, and no prefix
        /// grouping happens here.
        /// </summary>
        public static readonly IconDescriptor Settings =
            new IconDescriptor("Settings", "SettingsIconStyle");

        public static readonly IconDescriptor SettingsApplications =
            new IconDescriptor("SettingsApplications", "SettingsApplicationsIconStyle");

        public static readonly IconDescriptor SettingsBluetooth =
            new IconDescriptor("SettingsBluetooth", "SettingsBluetoothIconStyle");

        public static readonly IconDescriptor SettingsBrightness =
            new IconDescriptor("SettingsBrightness", "SettingsBrightnessIconStyle");

        public static readonly IconDescriptor SettingsCell =
            new IconDescriptor("SettingsCell", "SettingsCellIconStyle");

        public static readonly IconDescriptor SettingsEthernet =
            new IconDescriptor("SettingsEthernet", "SettingsEthernetIconStyle");

        /// <summary>
        /// SettingsInputAntenna starts five SettingsInput entries. SettingsInputComponent and
        /// SettingsInputComposite share every letter up to the "n" or "s" after "Compo", so the
        /// literal pairs must match their fields exactly to keep these two apart.
        /// </summary>
        public static readonly IconDescriptor SettingsInputAntenna =
            new IconDescriptor("SettingsInputAntenna", "SettingsInputAntennaIconStyle");

        public static readonly IconDescriptor SettingsInputComponent =
            new IconDescriptor("SettingsInputComponent", "SettingsInputComponentIconStyle");

        public static readonly IconDescriptor SettingsInputComposite =
            new IconDescriptor("SettingsInputComposite", "SettingsInputCompositeIconStyle");

        public static readonly IconDescriptor SettingsInputHdmi =
            new IconDescriptor("SettingsInputHdmi", "SettingsInputHdmiIconStyle");

        public static readonly IconDescriptor SettingsInputSvideo =
            new IconDescriptor("SettingsInputSvideo", "SettingsInputSvideoIconStyle");

        public static readonly IconDescriptor SettingsOverscan =
            new IconDescriptor("SettingsOverscan", "SettingsOverscanIconStyle");

        public static readonly IconDescriptor SettingsPhone =
            new IconDescriptor("SettingsPhone", "SettingsPhoneIconStyle");

        public static readonly IconDescriptor SettingsPower =
            new IconDescriptor("SettingsPower", "SettingsPowerIconStyle");

        public static readonly IconDescriptor SettingsVoice =
            new IconDescriptor("SettingsVoice", "SettingsVoiceIconStyle");

        public static readonly IconDescriptor ShoppingBasket =
            new IconDescriptor("ShoppingBasket", "ShoppingBasketIconStyle");

        public static readonly IconDescriptor ShoppingCart =
            new IconDescriptor("ShoppingCart", "ShoppingCartIconStyle");

        /// <summary>
        /// Shop comes after ShoppingCart and is followed by ShopTwo. Despite the shared start,
        /// "Shop", "ShopTwo" and "ShoppingCart" are unrelated keys to this class.
        /// </summary>
        public static readonly IconDescriptor Shop =
            new IconDescriptor("Shop", "ShopIconStyle");

        public static readonly IconDescriptor ShopTwo =
            new IconDescriptor("ShopTwo", "ShopTwoIconStyle");

        public static readonly IconDescriptor SpeakerNotes =
            new IconDescriptor("SpeakerNotes", "SpeakerNotesIconStyle");

        public static readonly IconDescriptor SpeakerNotesOff =
            new IconDescriptor("SpeakerNotesOff", "SpeakerNotesOffIconStyle");

        public static readonly IconDescriptor Spellcheck =
            new IconDescriptor("Spellcheck", "SpellcheckIconStyle");

        public static readonly IconDescriptor Stars =
            new IconDescriptor("Stars", "StarsIconStyle");

        public static readonly IconDescriptor StarRate =
            new IconDescriptor("StarRate", "StarRateIconStyle");

        public static readonly IconDescriptor Store =
            new IconDescriptor("Store", "StoreIconStyle");

        public static readonly IconDescriptor Subject =
            new IconDescriptor("Subject", "SubjectIconStyle");

        public static readonly IconDescriptor SupervisorAccount =
            new IconDescriptor("SupervisorAccount", "SupervisorAccountIconStyle");

        public static readonly IconDescriptor SwapHoriz =
            new IconDescriptor("SwapHoriz", "SwapHorizIconStyle");

        public static readonly IconDescriptor SwapVerticalCircle =
            new IconDescriptor("SwapVerticalCircle", "SwapVerticalCircleIconStyle");

        public static readonly IconDescriptor SwapVert =
            new IconDescriptor("SwapVert", "SwapVertIconStyle");

        public static readonly IconDescriptor SystemUpdateAlt =
            new IconDescriptor("SystemUpdateAlt", "SystemUpdateAltIconStyle");

        public static readonly IconDescriptor Tab =
            new IconDescriptor("Tab", "TabIconStyle");

        public static readonly IconDescriptor TabUnselected =
            new IconDescriptor("TabUnselected", "TabUnselectedIconStyle");

        public static readonly IconDescriptor Theaters =
            new IconDescriptor("Theaters", "TheatersIconStyle");

        /// <summary>
        /// ThumbsUpDown uses the plural Thumbs, while ThumbDown and ThumbUp, next, use Thumb. Each
        /// literal follows its own field name, so that difference is carried into the strings.
        /// </summary>
        public static readonly IconDescriptor ThumbsUpDown =
            new IconDescriptor("ThumbsUpDown", "ThumbsUpDownIconStyle");

        public static readonly IconDescriptor ThumbDown =
            new IconDescriptor("ThumbDown", "ThumbDownIconStyle");

        public static readonly IconDescriptor ThumbUp =
            new IconDescriptor("ThumbUp", "ThumbUpIconStyle");

        public static readonly IconDescriptor Timeline =
            new IconDescriptor("Timeline", "TimelineIconStyle");

        public static readonly IconDescriptor Toc =
            new IconDescriptor("Toc", "TocIconStyle");

        public static readonly IconDescriptor Today =
            new IconDescriptor("Today", "TodayIconStyle");

        public static readonly IconDescriptor Toll =
            new IconDescriptor("Toll", "TollIconStyle");

        public static readonly IconDescriptor TouchApp =
            new IconDescriptor("TouchApp", "TouchAppIconStyle");

        public static readonly IconDescriptor TrackChanges =
            new IconDescriptor("TrackChanges", "TrackChangesIconStyle");

        public static readonly IconDescriptor Translate =
            new IconDescriptor("Translate", "TranslateIconStyle");

        public static readonly IconDescriptor TrendingDown =
            new IconDescriptor("TrendingDown", "TrendingDownIconStyle");

        public static readonly IconDescriptor TrendingFlat =
            new IconDescriptor("TrendingFlat", "TrendingFlatIconStyle");

        public static readonly IconDescriptor TrendingUp =
            new IconDescriptor("TrendingUp", "TrendingUpIconStyle");

        /// <summary>
        /// TurnedIn and TurnedInNot, next, form another pair where one name is a prefix of the
        /// other. Each pair of literals holds the full name of its own field.
        /// </summary>
        public static readonly IconDescriptor TurnedIn =
            new IconDescriptor("TurnedIn", "TurnedInIconStyle");

        public static readonly IconDescriptor TurnedInNot =
            new IconDescriptor("TurnedInNot", "TurnedInNotIconStyle");

        public static readonly IconDescriptor Update =
            new IconDescriptor("Update", "UpdateIconStyle");

        public static readonly IconDescriptor VerifiedUser =
            new IconDescriptor("VerifiedUser", "VerifiedUserIconStyle");

        public static readonly IconDescriptor ViewAgenda =
            new IconDescriptor("ViewAgenda", "ViewAgendaIconStyle");

        public static readonly IconDescriptor ViewArray =
            new IconDescriptor("ViewArray", "ViewArrayIconStyle");

        public static readonly IconDescriptor ViewCarousel =
            new IconDescriptor("ViewCarousel", "ViewCarouselIconStyle");

        public static readonly IconDescriptor ViewColumn =
            new IconDescriptor("ViewColumn", "ViewColumnIconStyle");

        public static readonly IconDescriptor ViewDay =
            new IconDescriptor("ViewDay", "ViewDayIconStyle");

        public static readonly IconDescriptor ViewHeadline =
            new IconDescriptor("ViewHeadline", "ViewHeadlineIconStyle");

        public static readonly IconDescriptor ViewList =
            new IconDescriptor("ViewList", "ViewListIconStyle");

        public static readonly IconDescriptor ViewModule =
            new IconDescriptor("ViewModule", "ViewModuleIconStyle");

        public static readonly IconDescriptor ViewQuilt =
            new IconDescriptor("ViewQuilt", "ViewQuiltIconStyle");

        public static readonly IconDescriptor ViewStream =
            new IconDescriptor("ViewStream", "ViewStreamIconStyle");

        public static readonly IconDescriptor ViewWeek =
            new IconDescriptor("ViewWeek", "ViewWeekIconStyle");

        public static readonly IconDescriptor Visibility =
            new IconDescriptor("Visibility", "VisibilityIconStyle");

        public static readonly IconDescriptor VisibilityOff =
            new IconDescriptor("VisibilityOff", "VisibilityOffIconStyle");

        public static readonly IconDescriptor WatchLater =
            new IconDescriptor("WatchLater", "WatchLaterIconStyle");

        public static readonly IconDescriptor Work =
            new IconDescriptor("Work", "WorkIconStyle");

        /// <summary>
        /// The lowercase t in YoutubeSearchedFor is kept as written in both literals, giving
        /// "YoutubeSearchedFor" and "YoutubeSearchedForIconStyle".
        /// </summary>
        public static readonly IconDescriptor YoutubeSearchedFor =
            new IconDescriptor("YoutubeSearchedFor", "YoutubeSearchedForIconStyle");

        public static readonly IconDescriptor ZoomIn =
            new IconDescriptor("ZoomIn", "ZoomInIconStyle");

        /// <summary>
        /// ZoomIn and ZoomOut follow the same name plus "IconStyle" pattern as every earlier entry.
        /// </summary>
        public static readonly IconDescriptor ZoomOut =
            new IconDescriptor("ZoomOut", "ZoomOutIconStyle");

        /// <summary>
        /// CursorReset sits after ZoomOut rather than among the C names, just as Clock and Elevate
        /// sit at the top. Position affects only initialization order, so a new entry can go
        /// anywhere in the class body as long as it keeps the two-literal pattern.
        /// </summary>
        public static readonly IconDescriptor CursorReset =
            new IconDescriptor("CursorReset", "CursorResetIconStyle");
    }
}
