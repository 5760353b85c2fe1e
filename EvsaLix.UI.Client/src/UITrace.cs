/*
 * Exposes one shared trace helper, Builder, created once in the static constructor over a named
 * TraceSource.
 */
using System.Diagnostics;

namespace EvsaLix.UI
{
    public static class UITrace
    {
        static UITrace()
        {
            Builder = new EvsaLix.Diagnostics.TraceHelper(new TraceSource("Fenreria.UI.Builder.Trace"));
        }

        public static Diagnostics.TraceHelper Builder { get; }
    }
}
