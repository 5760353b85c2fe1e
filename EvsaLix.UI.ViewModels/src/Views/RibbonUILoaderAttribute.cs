/*
 * Assembly-level UILoaderAttribute, usable many times, that passes its Type to the base.
 */
using System;

namespace EvsaLix.UI.Views
{
	[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
	public class RibbonUILoaderAttribute : UILoaderAttribute
	{
		public RibbonUILoaderAttribute(Type type) : base(type)
		{
		}
	}
}
