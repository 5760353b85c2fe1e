namespace EvsaLix.Results.BeamWidthBasis
{
  /// <summary>
  /// Moving Slit (percent energy) beamwidth algorithm
  /// </summary>
  public class MovingSlitBeamWidth : IBeamWidthBasis
  {
    /// <summary>
    /// Clip is stored unvalidated; any range checks are left to the consumer.
    /// </summary>
    public MovingSlitBeamWidth(double clip)
    {
      Clip = clip;
    }

    public BeamWidthBasisType Type => BeamWidthBasisType.MovingSlit;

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
