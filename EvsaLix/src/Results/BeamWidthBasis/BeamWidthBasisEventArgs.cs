namespace EvsaLix.Results.BeamWidthBasis
{
  using System;

  /// <summary>
  /// Event args used for beam width algorithm changed.
  /// </summary>
  public class BeamWidthBasisEventArgs : AsyncEventArgs
  {
    /// <summary>Initializes a new instance of the <see cref="BeamWidthBasisEventArgs" /> class.</summary>
    /// <param name="beamWidthBasisType">Type of the beam width basis.</param>
    public BeamWidthBasisEventArgs(BeamWidthBasisType beamWidthBasisType)
    {
      // Carries only the basis type. Any parameters, such as clip values, stay on the
      // IBeamWidthBasis instances.
      Type = beamWidthBasisType;
    }

    /// <summary>
    /// Gets the basis algorithm
    /// </summary>
    public BeamWidthBasisType Type { get; }
  }
}
