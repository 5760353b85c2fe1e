/*
 * Connects to a chosen IRFIDInfo and reports it as CurrentRFID together with lens detection; it is
 * persistent.
 */
using EvsaLix.Configuration;
using Fenreria.TreePattern.Interfaces;

namespace M2.Interfaces.RFIDControl
{
	public interface IRFIDSelectConnect : ISupportServerChange, IPersistent
	{
		bool LensDetected { get; }
		void Connect(IRFIDInfo tInfo);
		IRFIDInfo CurrentRFID { get; }
    }
}
