/*
 * Exposes a fixed catalogue of icon descriptors as public static read-only fields, so callers pick
 * an icon by field, such as AvIcons.PlayArrow, instead of spelling its strings. Each descriptor is
 * built from two strings: an identifier equal to the field's own name, and a key formed by
 * appending "IconStyle" to that name. The class has no methods and no mutable state. The field
 * initializers run once, in textual order, before any field is first read, and readonly keeps each
 * field from being pointed at a different descriptor afterwards.
 */
using System.Windows;

namespace EvsaLix.UI.Icons
{
    /// <summary>
    /// Being static, the class cannot be instantiated or subclassed. Adding an icon means adding
    /// one more field that repeats the same pattern: the field name, then that name as the first
    /// string, then that name plus "IconStyle" as the second.
    /// </summary>
    public static class AvIcons
    {
        /// <summary>
        /// Worked example of the pattern: the field AddToQueue passes "AddToQueue" as the
        /// identifier and "AddToQueueIconStyle" as the key. Every other field in this class follows
        /// the same rule, so a key can always be read off the field name.
        /// </summary>
        public static readonly IconDescriptor AddToQueue = new IconDescriptor("AddToQueue", "AddToQueueIconStyle");
        public static readonly IconDescriptor Airplay = new IconDescriptor("Airplay", "AirplayIconStyle");
        public static readonly IconDescriptor Album = new IconDescriptor("Album", "AlbumIconStyle");
        public static readonly IconDescriptor ArtTrack = new IconDescriptor("ArtTrack", "ArtTrackIconStyle");
        public static readonly IconDescriptor AvTimer = new IconDescriptor("AvTimer", "AvTimerIconStyle");
        public static readonly IconDescriptor BrandingWatermark = new IconDescriptor("BrandingWatermark", "BrandingWatermarkIconStyle");
        public static readonly IconDescriptor CallToAction = new IconDescriptor("CallToAction", "CallToActionIconStyle");
        public static readonly IconDescriptor ClosedCaption = new IconDescriptor("ClosedCaption", "ClosedCaptionIconStyle");
        public static readonly IconDescriptor Equalizer = new IconDescriptor("Equalizer", "EqualizerIconStyle");
        public static readonly IconDescriptor Explicit = new IconDescriptor("Explicit", "ExplicitIconStyle");
        public static readonly IconDescriptor FastForward = new IconDescriptor("FastForward", "FastForwardIconStyle");
        public static readonly IconDescriptor FastRewind = new IconDescriptor("FastRewind", "FastRewindIconStyle");
        /// <summary>
        /// Casing is copied exactly from the field name into both strings, so the capital L here
        /// gives "FeaturedPlayListIconStyle". Renaming the field does not change either string,
        /// because they are literals and must be edited by hand.
        /// </summary>
        public static readonly IconDescriptor FeaturedPlayList = new IconDescriptor("FeaturedPlayList", "FeaturedPlayListIconStyle");
        public static readonly IconDescriptor FeaturedVideo = new IconDescriptor("FeaturedVideo", "FeaturedVideoIconStyle");
        public static readonly IconDescriptor FiberDvr = new IconDescriptor("FiberDvr", "FiberDvrIconStyle");
        public static readonly IconDescriptor FiberManualRecord = new IconDescriptor("FiberManualRecord", "FiberManualRecordIconStyle");
        public static readonly IconDescriptor FiberNew = new IconDescriptor("FiberNew", "FiberNewIconStyle");
        public static readonly IconDescriptor FiberPin = new IconDescriptor("FiberPin", "FiberPinIconStyle");
        public static readonly IconDescriptor FiberSmartRecord = new IconDescriptor("FiberSmartRecord", "FiberSmartRecordIconStyle");
        /// <summary>
        /// The digits are part of the name, not arguments: Forward10, Forward30 and Forward5 are
        /// three separate descriptors with keys "Forward10IconStyle", "Forward30IconStyle" and
        /// "Forward5IconStyle". The entries follow the textual order of the source, not numeric
        /// order.
        /// </summary>
        public static readonly IconDescriptor Forward10 = new IconDescriptor("Forward10", "Forward10IconStyle");
        public static readonly IconDescriptor Forward30 = new IconDescriptor("Forward30", "Forward30IconStyle");
        public static readonly IconDescriptor Forward5 = new IconDescriptor("Forward5", "Forward5IconStyle");
        public static readonly IconDescriptor Games = new IconDescriptor("Games", "GamesIconStyle");
        /// <summary>
        /// A two-letter name still follows the rule, giving "Hd" and "HdIconStyle". No abbreviation
        /// is expanded in either string.
        /// </summary>
        public static readonly IconDescriptor Hd = new IconDescriptor("Hd", "HdIconStyle");
        public static readonly IconDescriptor Hearing = new IconDescriptor("Hearing", "HearingIconStyle");
        public static readonly IconDescriptor HighQuality = new IconDescriptor("HighQuality", "HighQualityIconStyle");
        public static readonly IconDescriptor LibraryAdd = new IconDescriptor("LibraryAdd", "LibraryAddIconStyle");
        public static readonly IconDescriptor LibraryBooks = new IconDescriptor("LibraryBooks", "LibraryBooksIconStyle");
        public static readonly IconDescriptor LibraryMusic = new IconDescriptor("LibraryMusic", "LibraryMusicIconStyle");
        public static readonly IconDescriptor Loop = new IconDescriptor("Loop", "LoopIconStyle");
        public static readonly IconDescriptor Mic = new IconDescriptor("Mic", "MicIconStyle");
        public static readonly IconDescriptor MicNone = new IconDescriptor("MicNone", "MicNoneIconStyle");
        public static readonly IconDescriptor MicOff = new IconDescriptor("MicOff", "MicOffIconStyle");
        public static readonly IconDescriptor Movie = new IconDescriptor("Movie", "MovieIconStyle");
        public static readonly IconDescriptor MusicVideo = new IconDescriptor("MusicVideo", "MusicVideoIconStyle");
        public static readonly IconDescriptor NewReleases = new IconDescriptor("NewReleases", "NewReleasesIconStyle");
        public static readonly IconDescriptor Note = new IconDescriptor("Note", "NoteIconStyle");
        public static readonly IconDescriptor NotInterested = new IconDescriptor("NotInterested", "NotInterestedIconStyle");
        /// <summary>
        /// The plain, filled-circle and outline-circle forms are independent fields with
        /// independent keys. Nothing in this class relates one to another or chooses between them.
        /// </summary>
        public static readonly IconDescriptor Pause = new IconDescriptor("Pause", "PauseIconStyle");
        public static readonly IconDescriptor PauseCircleFilled = new IconDescriptor("PauseCircleFilled", "PauseCircleFilledIconStyle");
        public static readonly IconDescriptor PauseCircleOutline = new IconDescriptor("PauseCircleOutline", "PauseCircleOutlineIconStyle");
        public static readonly IconDescriptor PlaylistAdd = new IconDescriptor("PlaylistAdd", "PlaylistAddIconStyle");
        public static readonly IconDescriptor PlaylistAddCheck = new IconDescriptor("PlaylistAddCheck", "PlaylistAddCheckIconStyle");
        public static readonly IconDescriptor PlaylistPlay = new IconDescriptor("PlaylistPlay", "PlaylistPlayIconStyle");
        public static readonly IconDescriptor PlayArrow = new IconDescriptor("PlayArrow", "PlayArrowIconStyle");
        /// <summary>
        /// This entry sits among the Play entries rather than in alphabetical place. Its position
        /// only affects the order in which initializers run; callers reach it by field name, so its
        /// position has no other effect.
        /// </summary>
        public static readonly IconDescriptor ReverseArrow = new IconDescriptor("ReverseArrow", "ReverseArrowIconStyle");
        public static readonly IconDescriptor PlayCircleFilled = new IconDescriptor("PlayCircleFilled", "PlayCircleFilledIconStyle");
        public static readonly IconDescriptor PlayCircleFilledWhite = new IconDescriptor("PlayCircleFilledWhite", "PlayCircleFilledWhiteIconStyle");
        public static readonly IconDescriptor PlayCircleOutline = new IconDescriptor("PlayCircleOutline", "PlayCircleOutlineIconStyle");
        public static readonly IconDescriptor Queue = new IconDescriptor("Queue", "QueueIconStyle");
        public static readonly IconDescriptor QueueMusic = new IconDescriptor("QueueMusic", "QueueMusicIconStyle");
        public static readonly IconDescriptor QueuePlayNext = new IconDescriptor("QueuePlayNext", "QueuePlayNextIconStyle");
        public static readonly IconDescriptor Radio = new IconDescriptor("Radio", "RadioIconStyle");
        public static readonly IconDescriptor RecentActors = new IconDescriptor("RecentActors", "RecentActorsIconStyle");
        public static readonly IconDescriptor RemoveFromQueue = new IconDescriptor("RemoveFromQueue", "RemoveFromQueueIconStyle");
        public static readonly IconDescriptor Repeat = new IconDescriptor("Repeat", "RepeatIconStyle");
        public static readonly IconDescriptor RepeatOne = new IconDescriptor("RepeatOne", "RepeatOneIconStyle");
        /// <summary>
        /// Replay10 is declared before Replay, which shows the list is not strictly sorted. Keep
        /// this in mind when searching for an entry or checking for a duplicate before adding one.
        /// </summary>
        public static readonly IconDescriptor Replay10 = new IconDescriptor("Replay10", "Replay10IconStyle");
        public static readonly IconDescriptor Replay = new IconDescriptor("Replay", "ReplayIconStyle");
        public static readonly IconDescriptor Replay30 = new IconDescriptor("Replay30", "Replay30IconStyle");
        public static readonly IconDescriptor Replay5 = new IconDescriptor("Replay5", "Replay5IconStyle");
        public static readonly IconDescriptor Shuffle = new IconDescriptor("Shuffle", "ShuffleIconStyle");
        public static readonly IconDescriptor SkipNext = new IconDescriptor("SkipNext", "SkipNextIconStyle");
        public static readonly IconDescriptor SkipPrevious = new IconDescriptor("SkipPrevious", "SkipPreviousIconStyle");
        public static readonly IconDescriptor SlowMotionVideo = new IconDescriptor("SlowMotionVideo", "SlowMotionVideoIconStyle");
        public static readonly IconDescriptor Snooze = new IconDescriptor("Snooze", "SnoozeIconStyle");
        public static readonly IconDescriptor SortByAlpha = new IconDescriptor("SortByAlpha", "SortByAlphaIconStyle");
        public static readonly IconDescriptor Stop = new IconDescriptor("Stop", "StopIconStyle");
        public static readonly IconDescriptor Subscriptions = new IconDescriptor("Subscriptions", "SubscriptionsIconStyle");
        public static readonly IconDescriptor Subtitles = new IconDescriptor("Subtitles", "SubtitlesIconStyle");
        public static readonly IconDescriptor SurroundSound = new IconDescriptor("SurroundSound", "SurroundSoundIconStyle");
        public static readonly IconDescriptor Videocam = new IconDescriptor("Videocam", "VideocamIconStyle");
        public static readonly IconDescriptor VideocamOff = new IconDescriptor("VideocamOff", "VideocamOffIconStyle");
        public static readonly IconDescriptor VideoCall = new IconDescriptor("VideoCall", "VideoCallIconStyle");
        public static readonly IconDescriptor VideoLabel = new IconDescriptor("VideoLabel", "VideoLabelIconStyle");
        public static readonly IconDescriptor VideoLibrary = new IconDescriptor("VideoLibrary", "VideoLibraryIconStyle");
        /// <summary>
        /// The four volume entries are separate descriptors, for example "VolumeMute" with
        /// "VolumeMuteIconStyle". Each state has its own key rather than sharing one.
        /// </summary>
        public static readonly IconDescriptor VolumeDown = new IconDescriptor("VolumeDown", "VolumeDownIconStyle");
        public static readonly IconDescriptor VolumeMute = new IconDescriptor("VolumeMute", "VolumeMuteIconStyle");
        public static readonly IconDescriptor VolumeOff = new IconDescriptor("VolumeOff", "VolumeOffIconStyle");
        public static readonly IconDescriptor VolumeUp = new IconDescriptor("VolumeUp", "VolumeUpIconStyle");
        public static readonly IconDescriptor Web = new IconDescriptor("Web", "WebIconStyle");
        /// <summary>
        /// This is the last initializer to run. Every field above it has already been assigned by
        /// the time any of them can be read.
        /// </summary>
        public static readonly IconDescriptor WebAsset = new IconDescriptor("WebAsset", "WebAssetIconStyle");
    }
}
