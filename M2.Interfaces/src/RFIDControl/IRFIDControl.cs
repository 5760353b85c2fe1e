/*
 * A lens control that can also connect through a given IRFIDInfo.
 */
using System;
using Fenreria.TreePattern.Interfaces;

namespace M2.Interfaces.RFIDControl
{
	public interface IRFIDControl : ILensControl, IDisposable, ISupportServerChange
    {
        void Connect(IRFIDInfo info);
    }
}
