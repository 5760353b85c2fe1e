/*
 * One-way callbacks that a frame analyzer sends when its status is set or when its
 * IgnoreBoundaries setting changes.
 */
using System.Runtime.Remoting.Messaging;
using Fenreria.TreePattern.Interfaces;

namespace M2.Interfaces
{
    public interface IFrameAnalyzerChange : IServerChange, IUniqueKey
    {
        [OneWay]
        void StatusSet (object sender);
        [OneWay]
        void IgnoreBoundariesChanged (object sender);
    }
}
