/*
 * Names held back for built-in ribbon categories; as constants they are compiled into each caller.
 */
namespace EvsaLix.UI.Ribbon;

public static class ReservedCategoryNames
{
	public const string FACTORY = "FactoryCategory";
	public const string ADVANCED = "AdvancedCategory";
	public const string POWER_METER = "PowerMeter";
	public const string DATA_SOURCE = "DataSource";
}
