/*
 * Event data holding which setting key changed and its new value, boxed as object.
 */
using System;
using JetBrains.Annotations;

namespace EvsaLix.Results
{
	[PublicAPI]
	public class CalculationSettingChangeEventArgs : EventArgs
	{
		public CalculationSettingKey Key { get; }

		public object Value { get; }

		public CalculationSettingChangeEventArgs(CalculationSettingKey key, object value)
		{
			Key = key;
			Value = value;
		}
	}
}
