namespace EvsaLix.Results.BeamWidthBasis
{
  /// <summary>
  /// Percent Peak 50% of peak intensity beamwidth algorithm
  /// </summary>
  /// <seealso cref="IBeamWidthBasis" />
  public class PercentPeak50BeamWidth : IBeamWidthBasis
  {
    /// <summary>
    /// 50% of maximum intensity
    /// </summary>
    public BeamWidthBasisType Type => BeamWidthBasisType.PercentPeak50;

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
