/*
 * Assembly-level attribute, allowed many times, that stores the Type given to it.
 */
using System;

namespace EvsaLix.UI.Views
{
	[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
	public class UILoaderAttribute : Attribute
	{
		public UILoaderAttribute(Type type)
		{
			Type = type;
		}

		public Type Type { get; }
	}
}
