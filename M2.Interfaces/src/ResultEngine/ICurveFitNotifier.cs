/*
 * Exposes whether a curve fit is available, with change notification support.
 */
using Fenreria.TreePattern.Interfaces;

namespace M2.Interfaces.ResultEngine
{
    public interface ICurveFitNotifier : ISupportServerChange
    {
        bool IsAvailable { get; }
    }
}
