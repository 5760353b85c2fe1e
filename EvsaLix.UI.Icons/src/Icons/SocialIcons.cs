/*
 * Provides 30 shared IconDescriptor instances in alphabetical order of field name. Each is built
 * from a name string and that name followed by IconStyle.
 */
namespace EvsaLix.UI.Icons;

/// <summary>
/// The class is static, so its fields are created together when it is first used and are read as
/// SocialIcons.Person and so on.
/// </summary>
public static class SocialIcons
{
    /// <summary>
    /// Both arguments are literals, not nameof, so renaming a field changes neither string. The @
    /// prefix does nothing, because no name contains a backslash or a quote.
    /// </summary>
    public static readonly IconDescriptor Cake = new IconDescriptor(@"Cake", "CakeIconStyle");
    public static readonly IconDescriptor Domain = new IconDescriptor(@"Domain", "DomainIconStyle");
    public static readonly IconDescriptor Group = new IconDescriptor(@"Group", "GroupIconStyle");
    public static readonly IconDescriptor GroupAdd = new IconDescriptor(@"GroupAdd", "GroupAddIconStyle");
    public static readonly IconDescriptor LocationCity = new IconDescriptor(@"LocationCity", "LocationCityIconStyle");
    public static readonly IconDescriptor Mood = new IconDescriptor(@"Mood", "MoodIconStyle");
    public static readonly IconDescriptor MoodBad = new IconDescriptor(@"MoodBad", "MoodBadIconStyle");
    /// <summary>
    /// This Notifications field is unrelated to the NotificationIcons class. Only its own two
    /// strings set it apart.
    /// </summary>
    public static readonly IconDescriptor Notifications = new IconDescriptor(@"Notifications", "NotificationsIconStyle");
    public static readonly IconDescriptor NotificationsActive = new IconDescriptor(@"NotificationsActive", "NotificationsActiveIconStyle");
    public static readonly IconDescriptor NotificationsNone = new IconDescriptor(@"NotificationsNone", "NotificationsNoneIconStyle");
    public static readonly IconDescriptor NotificationsOff = new IconDescriptor(@"NotificationsOff", "NotificationsOffIconStyle");
    public static readonly IconDescriptor NotificationsPaused = new IconDescriptor(@"NotificationsPaused", "NotificationsPausedIconStyle");
    public static readonly IconDescriptor Pages = new IconDescriptor(@"Pages", "PagesIconStyle");
    public static readonly IconDescriptor PartyMode = new IconDescriptor(@"PartyMode", "PartyModeIconStyle");
    public static readonly IconDescriptor People = new IconDescriptor(@"People", "PeopleIconStyle");
    public static readonly IconDescriptor PeopleOutline = new IconDescriptor(@"PeopleOutline", "PeopleOutlineIconStyle");
    public static readonly IconDescriptor Person = new IconDescriptor(@"Person", "PersonIconStyle");
    public static readonly IconDescriptor PersonAdd = new IconDescriptor(@"PersonAdd", "PersonAddIconStyle");
    public static readonly IconDescriptor PersonOutline = new IconDescriptor(@"PersonOutline", "PersonOutlineIconStyle");
    public static readonly IconDescriptor PlusOne = new IconDescriptor(@"PlusOne", "PlusOneIconStyle");
    public static readonly IconDescriptor Poll = new IconDescriptor(@"Poll", "PollIconStyle");
    public static readonly IconDescriptor Public = new IconDescriptor(@"Public", "PublicIconStyle");
    public static readonly IconDescriptor School = new IconDescriptor(@"School", "SchoolIconStyle");
    /// <summary>
    /// The five Sentiment entries follow alphabetical order, not degree. So Neutral sits between
    /// Dissatisfied and Satisfied, and the Very pair comes last.
    /// </summary>
    public static readonly IconDescriptor SentimentDissatisfied = new IconDescriptor(@"SentimentDissatisfied", "SentimentDissatisfiedIconStyle");
    public static readonly IconDescriptor SentimentNeutral = new IconDescriptor(@"SentimentNeutral", "SentimentNeutralIconStyle");
    public static readonly IconDescriptor SentimentSatisfied = new IconDescriptor(@"SentimentSatisfied", "SentimentSatisfiedIconStyle");
    public static readonly IconDescriptor SentimentVeryDissatisfied = new IconDescriptor(@"SentimentVeryDissatisfied", "SentimentVeryDissatisfiedIconStyle");
    public static readonly IconDescriptor SentimentVerySatisfied = new IconDescriptor(@"SentimentVerySatisfied", "SentimentVerySatisfiedIconStyle");
    public static readonly IconDescriptor Share = new IconDescriptor(@"Share", "ShareIconStyle");
    public static readonly IconDescriptor Whatshot = new IconDescriptor(@"Whatshot", "WhatshotIconStyle");
}
