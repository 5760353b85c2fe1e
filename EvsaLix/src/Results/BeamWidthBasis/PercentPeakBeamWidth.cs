namespace EvsaLix.Results.BeamWidthBasis
{
  /// <summary>
  /// percent peak beamwidth algorithm
  /// </summary>
  public class PercentPeakBeamWidth : IBeamWidthBasis
  {
    /// <summary>
    /// Clip is stored unvalidated; any range checks are left to the consumer.
    /// </summary>
    public PercentPeakBeamWidth(double clip)
    {
      Clip = clip;
    }

    public BeamWidthBasisType Type => BeamWidthBasisType.PercentPeak;

    /// <summary>
    /// Gets the low clip.
    /// </summary>
    public double Clip { get; private set; }

    /// <summary>
    /// Dispatches to the visitor's Accept overload for this type.
    /// </summary>
    public void Visit(IBeamWidthBasisVisitor beamWidthBasisVisitor)
    {
      beamWidthBasisVisitor.Accept(this);
    }
  }
}
