/*
 * Holds the programmable knife-edge beam-width basis with three parameters: a low clip, a high
 * clip and a multiplier. Visit passes it to the visitor's Accept overload for this type.
 */
namespace EvsaLix.Results.BeamWidthBasis
{
  /// <summary>
  /// Programmable True Knife edge beamwidth algorithm
  /// </summary>

  public class KnifeEdgeProgBeamWidth : IBeamWidthBasis
  {
    /// <summary>
    /// Stores the values as given, with no range check and no check that clip is below highClip.
    /// </summary>
    public KnifeEdgeProgBeamWidth(double clip, double highClip, double multiplier)
    {
      Clip = clip;
      HighClip = highClip;
      Multiplier = multiplier;
    }

    public BeamWidthBasisType Type => BeamWidthBasisType.KnifeEdgeProg;

    /// <summary>
    /// Gets the low clip.
    /// </summary>
    public double Clip { get; private set; }

    public double HighClip { get; private set; }

    public double Multiplier { get; private set; }

    public void Visit(IBeamWidthBasisVisitor beamWidthBasisVisitor)
    {
      beamWidthBasisVisitor.Accept(this);
    }
  }
}
