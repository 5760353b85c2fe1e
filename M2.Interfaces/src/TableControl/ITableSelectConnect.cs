/*
 * Persisted table selection: whether hardware was detected, a connect call, and the currently
 * selected table.
 */
using EvsaLix.Configuration;
using Fenreria.TreePattern.Interfaces;

namespace M2.Interfaces.TableControl
{
	public interface ITableSelectConnect : ISupportServerChange, IPersistent
	{
		bool HardwareDetected { get; }
		void Connect(ITInfo tInfo);
		ITInfo CurrentTable { get; }
	}
}
