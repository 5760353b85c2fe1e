using System.Collections.Generic;

namespace M2.Interfaces.ResultEngine
{
    /// <summary>
    /// Provide a list of Z locations for a Run.
    /// </summary>
    public interface IAutomaticZPointDistributor
    {
        /// <summary>
        /// TotalPointCount and AddFixedPoint only have setters, so callers cannot read back what
        /// they set.
        /// </summary>
        void AddInterval(double start, double end);
        IList<double> AllPoints { get; }
        int TotalPointCount { set; }
        double AddFixedPoint { set; }
    }
}
