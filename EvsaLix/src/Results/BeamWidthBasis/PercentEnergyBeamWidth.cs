namespace EvsaLix.Results.BeamWidthBasis
{
  /// <summary>
  /// Percent energy beamwidth algorithm
  /// </summary>

  /// <seealso cref="IBeamWidthBasis" />
  public class PercentEnergyBeamWidth : IBeamWidthBasis
  {
    /// <summary>
    /// Clip is stored unvalidated; any range checks are left to the consumer.
    /// </summary>
    public PercentEnergyBeamWidth(double clip)
    {
      Clip = clip;
    }

    public BeamWidthBasisType Type => BeamWidthBasisType.PercentEnergy;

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
