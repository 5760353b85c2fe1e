/*
 * Builds the dependency graph for the utility. It creates the table client, picks a device and
 * connects it while composing. It then registers the client's table control, its sub-controls and
 * the select-connect as ready instances, followed by the controller, view models, connection
 * runner and ribbon loader. Configure adds nothing.
 */
using EvsaLix.Composition;
using EvsaLix.Configuration;
using EvsaLix.UI.Views;
using M2.Interfaces.TableControl;
using M2.TableControl;
using Microsoft.Extensions.Configuration;
using MotionUtility.UI.Table;
using MotionUtility.UI.ViewModels;

namespace MotionUtility.UI.Composition
{
	internal class MotionUtilityCompositionSource : ICompositionSource
	{
		public void Compose(CompositionGraph graph, IConfiguration configuration)
		{
			graph.RegisterSingleton<IAppSettings, InMemoryAppSettings>();
			
			// The trunks passed here only return defaults, so GetInterfaceX results come from the
			// client. The table control is the client's own, the one its select-connect wraps.
			var client = new TableControlCLT(new MotionUtilityCoreLogicTrunk());
			var connector = client.GetInterfaceX("TABLE_CONTROL") as ITableControl;
			var selectConnect = client.GetInterfaceX("HARDWARE") as ITableSelectConnect;
			var enumerator = client.GetInterfaceX("TABLE_ENUMERATOR") as ITableEnumerator;

			var devices = enumerator.Enumerate();

			// With two or more devices and the first reporting serial "0", the second is
			// connected; otherwise the first is. For example, serials ["0","123"] connect "123",
			// ["0"] alone connects "0", and an empty list connects nothing.
			if (devices.Count > 1 && devices[0].SerialNumber == "0")
				selectConnect.Connect(devices[1]);
			else if (devices.Count > 0)
				selectConnect.Connect(devices[0]);
			
			// These are registered after connecting, so TableController and the view models
			// receive this same connected instance and its sub-controls.
			graph.RegisterInstance<ITableControl>(connector);
			graph.RegisterInstance<IBeamStreamSettings>(connector.BeamStreamSettings);
			graph.RegisterInstance<IRailControl>(connector.RailControl);
			graph.RegisterInstance<IAttenuationControl>(connector.AttenuationControl);
			graph.RegisterInstance<IShutterControl>(connector.ShutterControl);
			graph.RegisterInstance<ITableSelectConnect>(selectConnect);

			graph.RegisterSingleton<ITableController, TableController>();
			graph.RegisterSingleton<AttenuationControlViewModel>();
			graph.RegisterSingleton<RailControlViewModel>();
			graph.RegisterSingleton<ShutterControlViewModel>();

			graph.RegisterSingleton<ConnectedTableViewModel>();

			graph.RegisterBackgroundRunner<ConnectionBackgroundRunner>();
			graph.Collection.Append<IUILoaderElement, TableControlsLoader>();
		}

		public void Configure(CompositionGraph compositionGraph, IConfiguration configuration)
		{
		}
	}
}
