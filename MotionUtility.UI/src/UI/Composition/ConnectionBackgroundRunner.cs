/*
 * Runs first among background runners. When the table control reports hardware, it starts a
 * fire-and-forget loop that checks every five seconds for another process with a fixed name; when
 * one is found, it calls Connect with null on the table control and asks this process's main
 * window to close. StartAsync returns at once, and StopAsync does nothing.
 */
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvsaLix;
using M2.Interfaces.TableControl;

namespace MotionUtility.UI.Composition
{
	internal class ConnectionBackgroundRunner : IBackgroundRunner
	{
		public Sequence Sequence => Sequence.First;

		public ITableControl TableControl { get; }

		public ConnectionBackgroundRunner(ITableControl connector)
		{
			TableControl = connector;
		}

		public Task StartAsync(IProgressChangeHandler progressChangeHandler, CancellationToken cancellationToken)
		{
			if (TableControl.IsHardware)
			{
				Task.Run(() =>
				{
					var currProc = Process.GetCurrentProcess();
					
					// The condition is re-read on each pass, so polling ends once IsHardware turns
					// false.
					while (TableControl.IsHardware)
					{
						var proc = Process.GetProcessesByName("M2.UI").FirstOrDefault();
						if (proc != null)
						{
							TableControl.Connect(null);
							currProc.CloseMainWindow();
						}
						Thread.Sleep(5000);
					}
				}).Forget();
			}
			
			return Task.CompletedTask;
		}

		public Task StopAsync(CancellationToken cancellationToken) 
			=> Task.CompletedTask;
	}
}
