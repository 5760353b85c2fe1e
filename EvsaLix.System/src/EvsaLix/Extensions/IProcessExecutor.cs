/*
 * Declares the ways an ExecutableProcess is run: synchronously with an optional timeout,
 * asynchronously with an optional cancellation token, elevated, or started so that the Process
 * object is returned. Each method takes an optional callback that fills a ProcessArgumentBuilder.
 * Only the non-elevated variants accept a ProcessOutput. Execute methods return an int.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;

namespace EvsaLix.Extensions
{
   public interface IProcessExecutor
   {
      int Execute(
         ExecutableProcess process, 
         Action<ProcessArgumentBuilder>? argumentBuilder = null, 
         ProcessOutput? processOutput = null, 
         TimeSpan? timeout = null);

      Task<int> ExecuteAsync(
         ExecutableProcess process, 
         Action<ProcessArgumentBuilder>? argumentBuilder = null,
         ProcessOutput? processOutput = null,
         CancellationToken? cancellationToken = null);

      int ExecuteElevated(
         ExecutableProcess process, 
         Action<ProcessArgumentBuilder>? argumentBuilder = null, 
         TimeSpan? timeout = null);

      Task<int> ExecuteElevatedAsync(
         ExecutableProcess process, 
         Action<ProcessArgumentBuilder>? argumentBuilder = null, 
         CancellationToken? cancellationToken = null);

      Process Start(
         ExecutableProcess process, 
         Action<ProcessArgumentBuilder>? argumentBuilder = null,
         ProcessOutput? processOutput = null);

      Process StartElevated(
         ExecutableProcess process, 
         Action<ProcessArgumentBuilder>? argumentBuilder = null);
   }
}
