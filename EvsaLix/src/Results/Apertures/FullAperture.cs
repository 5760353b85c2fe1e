namespace EvsaLix.Results.Apertures
{
  /// <summary>
  /// Aperture that represents a Full frame aperture for the camera, takes a border for failure
  /// </summary>
  public sealed class FullAperture : IAperture
  {
    /// <summary>
    /// Always named Full, so every full-frame aperture shares the same name.
    /// </summary>
    public ApertureName Name { get; } = ApertureName.Full;

    /// <summary>
    /// The buffer is stored as given; no range check is made here.
    /// </summary>
    public FullAperture(int buffer)
    {
      Buffer = buffer;
    }

    public int Buffer { get; }

    public void Visit(IApertureVisitor apertureVisitor)
    {
      apertureVisitor.Accept(this);
    }
  }
}
