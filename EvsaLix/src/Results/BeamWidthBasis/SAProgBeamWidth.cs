namespace EvsaLix.Results.BeamWidthBasis
{
  /// <summary>
  /// SAProg algorithm
  /// </summary>
  /// <seealso cref="IBeamWidthBasis" />
  public class SAProgBeamWidth : IBeamWidthBasis
  {
    /// <summary>
    /// The beam spot algorithm number
    /// </summary>
    public BeamWidthBasisType Type => BeamWidthBasisType.SAProg;

    /// <summary>
    /// Visit routine
    /// </summary>
    /// <param name="beamWidthBasisVisitor">The algorithm visitor.</param>
    public void Visit(IBeamWidthBasisVisitor beamWidthBasisVisitor)
    {
      // Dispatches to the visitor's Accept overload for this type.
      beamWidthBasisVisitor.Accept(this);
    }
  }
}
