/*
 * Declares a disposable that exposes its disposed state and a Disposed event.
 */
using System;

namespace EvsaLix.Extensions
{
   public interface INotifyDisposed : IDisposable
   {
      bool IsDisposed { get; }
      event EventHandler? Disposed;
   }
}
