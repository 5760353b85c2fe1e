namespace EvsaLix.Results.BeamWidthBasis
{
  /// <summary>
  /// 13.5% of peak intensity
  /// </summary>
  /// <seealso cref="IBeamWidthBasis" />
  public class PercentPeak135BeamWidth : IBeamWidthBasis
  {
    /// <summary>
    /// 13.5% of maximum intensity
    /// </summary>
    public BeamWidthBasisType Type => BeamWidthBasisType.PercentPeak135;

    /// <summary>
    /// Visits the specified algorithm visitor.
    /// </summary>
    /// <param name="beamWidthBasisVisitor">The algorithm visitor.</param>
    public void Visit(IBeamWidthBasisVisitor beamWidthBasisVisitor)
    {
      // Dispatches to the visitor's Accept overload for this type, so callers need no type switch.
      beamWidthBasisVisitor.Accept(this);
    }
  }
}
