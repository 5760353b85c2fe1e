/*
 * One-way client callbacks for run-buffer changes: reset, frame removed, frame added and frame
 * served, so the server does not wait for handlers.
 */
namespace M2.Interfaces.ResultEngine {
	using System.Runtime.Remoting.Messaging;
	using Fenreria.TreePattern.Interfaces;

	public interface IRunBufferChange : IServerChange, IUniqueKey {
		[OneWay()]
		void ResetFrames(object sender);
		
		[OneWay()]
		void RemoveFrame(IM2Frame frame);
		
		[OneWay()]
		void AddFrame(IM2Frame frame);
		
		[OneWay()]
		void ServeFrame(IM2Frame frame);
	}
}
