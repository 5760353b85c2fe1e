namespace EvsaLix.Results.Apertures
{
  /// <summary>
  /// An aperture that auto locates beam edge on left and right edges
  /// </summary>
  /// <seealso cref="EvsaLix.Results.Apertures.IAperture" />
  public sealed class OneDimensionalAutoAperture : IAperture
  {
    /// <summary>Initializes a new instance of the <see cref="OneDimensionalAutoAperture" /> class.</summary>
    /// <param name="apertureName">Name of the aperture.</param>
    /// <param name="buffer">The aperture buffer.</param>
    public OneDimensionalAutoAperture(ApertureName apertureName, int buffer)
    {
      // Only the name and buffer are stored; the edges are located elsewhere.
      Name = apertureName;
      Buffer = buffer;
    }

    public ApertureName Name { get; }
    public int Buffer { get; }

    /// <summary>
    /// Dispatches to the visitor's Accept overload for this type.
    /// </summary>
    public void Visit(IApertureVisitor apertureVisitor)
    {
      apertureVisitor.Accept(this);
    }
  }
}
