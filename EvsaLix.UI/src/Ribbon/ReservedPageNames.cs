/*
 * Names held back for built-in ribbon pages; the later ones carry the Advanced and Factory
 * prefixes also used by the advanced and factory category names.
 */
namespace EvsaLix.UI.Ribbon
{
	public static class ReservedPageNames
	{
		public const string DATA_SOURCE = "DataSourcePage";
		public const string DATA = "DataPage";
		public const string VIEWS = "ViewsPage";
		public const string REPORTS_LOGGING = "ReportsLoggingPage";

		public const string ADVANCED_VIEWS = "AdvancedViewsPage";
		public const string ADVANCED_DATA_SOURCE = "AdvancedDataSourcePage";
		public const string ADVANCED_DATA = "AdvancedDataPage";
		public const string FACTORY_DATA_SOURCE = "FactoryDataSourcePage";
	}
}
