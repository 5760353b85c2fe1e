/*
 * Lens access that tells whether a lens is detected and holds its settings; it is disposable and
 * supports change notifications.
 */
using System;
using Fenreria.TreePattern.Interfaces;

namespace M2.Interfaces.RFIDControl
{
    public interface ILensControl : IDisposable, ISupportServerChange
    {
        bool LensDetected { get; }
        ILensSettings LensSettings { get; set; }
    }
}
