/*
 * Checks whether a lens is inserted, taking a noRailDefault flag, and exposes the lens settings;
 * it is disposable.
 */
using System;
using M2.Interfaces.RFIDControl;
using Fenreria.TreePattern.Interfaces;

namespace M2.Interfaces.ResultEngine
{
    public interface ILensChecker : IDisposable, ISupportServerChange
    {
        bool LensInserted(bool noRailDefault);
        ILensSettings LensSettings { get; }
    }
}
