/*
 * One-way callback that carries whether a curve fit is available, instead of only the sender as
 * the other callbacks do.
 */
using System.Runtime.Remoting.Messaging;
using Fenreria.TreePattern.Interfaces;

namespace M2.Interfaces.ResultEngine
{
    public interface ICurveFitAvailable : IServerChange, IUniqueKey
    {
        [OneWay]
        void FitAvailable (bool available);
    }
}
