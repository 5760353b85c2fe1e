/*
 * Holds five shared IconDescriptor instances, built like the image ones: each gets its field's
 * nameof text and that text followed by "IconStyle".
 */
namespace EvsaLix.UI.Icons
{
	public static class LogoIcons
	{
		public static readonly IconDescriptor CymenexLogo = new(nameof(CymenexLogo), "CymenexLogoIconStyle");
		public static readonly IconDescriptor CymenexMivelinLogo = new(nameof(CymenexMivelinLogo), "CymenexMivelinLogoIconStyle");
		public static readonly IconDescriptor MivelinBanner = new(nameof(MivelinBanner), "MivelinBannerIconStyle");
		public static readonly IconDescriptor MivelinLogo = new(nameof(MivelinLogo), "MivelinLogoIconStyle");
		public static readonly IconDescriptor SplashTemplate = new(nameof(SplashTemplate), "SplashTemplateIconStyle");
	}
}
