/*
 * Declares async disposal contracts: a cancelable with a disposed flag, delegates for async
 * events, a composite taking sync or async disposables, and an async disposable reporting disposal
 * through an event.
 */
using System;
using System.Threading.Tasks;

namespace System
{
   public interface IAsyncCancelable : IAsyncDisposable
   {
      bool IsDisposed { get; }
   }

   public delegate void AsyncCancelEventHandler(object sender, AsyncCancelEventArgs e);
   public delegate void AsyncEventHandler(object sender, AsyncEventArgs e);
   public delegate void AsyncEventHandler<in TEventArgs>(object sender, TEventArgs e) where TEventArgs : AsyncEventArgs;
}

namespace EvsaLix.Extensions
{
   public interface ICompositeAsyncDisposable : IAsyncDisposable
   {
      ValueTask AddDisposable(IAsyncDisposable disposable);
      void AddDisposable(IDisposable disposable);
   }

   public interface INotifyAsyncDisposed : IAsyncDisposable
   {
      bool IsDisposed { get; }
      event AsyncEventHandler? Disposed;
   }
}
