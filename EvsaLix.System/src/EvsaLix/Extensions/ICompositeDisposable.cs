/*
 * Declares a disposable contract that takes further IDisposable instances through AddDisposable.
 */
using System;

namespace EvsaLix.Extensions
{
   public interface ICompositeDisposable : IDisposable
   {
      void AddDisposable(IDisposable disposable);
   }
}
