/*
 * Describes a table found by enumeration: model, DLL name, serial number and display name.
 */
namespace M2.Interfaces.TableControl
{
	public interface ITInfo
	{
		string ModelName { get; }

		string DLLname { get; }

		string SerialNumber { get; }

		string DisplayName();
	}
}
