/*
 * Loads the assembly's Composition/MotionUtility.xaml resource dictionary and merges it into the
 * application's resources, so its entries resolve from anywhere in the application.
 */
using System.Reflection;
using System.Windows;
using EvsaLix.Composition;
using EvsaLix.UI.Views;

namespace MotionUtility.UI.Composition
{
	public sealed class WpfInitializer : IWpfInitializer
	{
		public void Initialize(Application application)
		{
			ResourceDictionary dictionary = XamlHelper.LoadResourceDictionary(typeof(WpfInitializer).Assembly.GetResourceUri("Composition/MotionUtility.xaml"));
			application.Resources.MergeResources(dictionary);
		}
	}
}
