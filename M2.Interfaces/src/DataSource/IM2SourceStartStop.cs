/*
 * Extends the basic source start and stop contract with overloads that also take whether to open
 * or close the shutter.
 */
using Fenreria.Interfaces.DataSourceManager;
using Fenreria.TreePattern.Interfaces;

namespace M2.Interfaces.DataSource
{
    public interface IM2SourceStartStop : ISourceStartStop, ISupportServerChange
    {
        void Start(bool openShutter);
        void Stop(bool closeShutter);
    }
}
