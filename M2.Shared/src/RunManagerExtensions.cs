/*
 * Runs one frame-buffer run synchronously. It listens on a RunManagerRouter, switches the manager
 * to FRAMEBUFFER, starts the run and blocks until the status becomes RUN_FINISHED or ERROR.
 */
using EvsaLix.Extensions;
using M2.Interfaces.Run;
using M2.Shared.Routers;
using Fenreria.Interfaces.Events;
using System;
using System.Threading;

namespace M2.Shared
{
	public static class RunManagerExtensions
	{
		public static void RunBuffer(this IRunManager runManager)
		{
			var router = new RunManagerRouter();
			RunMethods? previousMethod = runManager.Method;

			try
			{
				using (var waitEvent = new ManualResetEventSlim(false))
				{
					router.StatusChanged += (sender) =>
					{
						if (runManager.Status == RunStatus.RUN_FINISHED)
						{
							// After a finished run the previous method is dropped, so the manager
							// stays in FRAMEBUFFER; after an error or an exception the finally
							// block restores it.
							previousMethod = null;
							waitEvent.Set();
						}
						if (runManager.Status == RunStatus.ERROR)
							waitEvent.Set();
					};
					if (!((IRunManager)runManager).AddCallback(router))
						throw new InvalidOperationException("Couldn't start a run because a callback could not be registered with the run manager");
					runManager.Method = RunMethods.FRAMEBUFFER;
					runManager.StartRun();
					waitEvent.Wait();
				}
			}
			finally
			{
				((IRunManager)runManager).RemoveCallback(router);
				if (previousMethod.HasValue)
					runManager.Method = previousMethod.Value;
			}
		}
	}
}
