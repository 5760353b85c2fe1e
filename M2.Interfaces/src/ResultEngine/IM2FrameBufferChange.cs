/*
 * One-way client callbacks for frame-buffer Z locations being added, reset or served, so the
 * server does not wait for clients.
 */
namespace M2.Interfaces.ResultEngine {
	using System.Runtime.Remoting.Messaging;
	using Fenreria.TreePattern.Interfaces;
	 
	public interface IM2FrameBufferChange : IServerChange, IUniqueKey {
		[OneWay()]
		void AddLocation(ZLocation zLocation);
		
		[OneWay()]
		void ResetLocations(object sender);
		
		[OneWay()]
		void ServeLocation(ZLocation location);
	}
}
