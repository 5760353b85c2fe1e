/*
 * Lists the tables that can be connected to.
 */
using System.Collections.Generic;

namespace M2.Interfaces.TableControl
{
	public interface ITableEnumerator
	{
		IList<ITInfo> Enumerate();
	}
}
