/*
 * Lets callers register and unregister shutter overrides on a component.
 */
namespace M2.Interfaces.TableControl
{
	public interface IShutterOverrideable
	{
		void AddOverride(IShutterOverride shutterOverride);

		void RemoveOverride(IShutterOverride shutterOverride);
	}
}
