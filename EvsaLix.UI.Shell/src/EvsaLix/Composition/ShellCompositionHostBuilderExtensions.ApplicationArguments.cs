using System.Collections.Generic;
using EvsaLix.UI;

namespace EvsaLix.Composition;

public static partial class ShellCompositionHostBuilderExtensions
{
	/// <summary>
	/// Returns true whenever the key exists, even if the stored value is not a T. In that case the
	/// out value is null, as with TryRetrieveApplicationInfo.
	/// </summary>
	public static bool TryRetrieveApplicationArguments<T>(this IDictionary<object, object> properties, out T applicationArguments) where T : ApplicationArguments
	{
		if (properties.TryGetValue(ApplicationArgumentsKey, out var value))
		{
			applicationArguments = value as T;
			return true;
		}
		applicationArguments = null;
		return false;
	}
}
