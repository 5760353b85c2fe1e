using System;

namespace M2.Interfaces.TableControl.Enumerations
{
	/// <summary>
	/// Bits of a motor status reply (MSTX, MSTY). Each flag has its own bit, so flags can be added.
	/// </summary>
	[Flags]
	public enum MotorStatus : byte
	{
		Active = 1,
		Holding = 2,
		Waiting = 4,
		LowLimit = 16,
		HighLimit = 32
	}
}
