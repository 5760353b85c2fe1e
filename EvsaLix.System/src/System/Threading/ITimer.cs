/*
 * Declares a disposable timer that raises Tick at an interval after an optional first delay, and a
 * factory that creates timers.
 */
namespace System.Threading
{
   public interface ITimer : IDisposable
   {
      bool IsEnabled { get; }
      DateTime CurrentTime { get; }

      void Disable();
      event EventHandler<TimerEventArgs> Tick;
      void TickAtInterval(TimeSpan interval, TimeSpan? firstTickDelay = null);
   }


   public interface ITimerFactory
   {
      ITimer CreateTimer(object? state = null);
   }
}
