namespace EvsaLix.Results.BeamWidthBasis
{
  /// <summary>
  /// 16-84% knife edge algorithm.
  /// </summary>
  public class KnifeEdge1684BeamWidth : IBeamWidthBasis
  {
    /// <summary>
    /// Shows 16-84% knife edge beam width.
    /// </summary>
    public BeamWidthBasisType Type => BeamWidthBasisType.KnifeEdge1684;

    /// <summary>
    /// Dispatches to the visitor's Accept overload for this type.
    /// </summary>
    public void Visit(IBeamWidthBasisVisitor beamWidthBasisVisitor)
    {
      beamWidthBasisVisitor.Accept(this);
    }
  }
}
