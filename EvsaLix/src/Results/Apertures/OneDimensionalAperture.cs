namespace EvsaLix.Results.Apertures
{
  /// <summary>
  /// An 1D aperture
  /// </summary>
  /// <seealso cref="EvsaLix.Results.Apertures.IAperture" />
  public sealed class OneDimensionalAperture : IAperture
  {
    /// <summary>
    /// Name is not null-checked here, unlike ApertureEventArgs. Left and Right are stored without
    /// checking their order.
    /// </summary>
    public OneDimensionalAperture(ApertureName apertureName, int buffer, Percentage left, Percentage right)
    {
      Name = apertureName;
      Buffer = buffer;
      Left = left;
      Right = right;
    }

    /// <summary>
    /// Taken from the constructor argument as given.
    /// </summary>
    public ApertureName Name { get; }

    /// <summary>
    /// Gets the buffer.
    /// </summary>
    public int Buffer { get; }

    /// <summary>
    /// Gets the left edge from
    /// </summary>
    public Percentage Left { get; }

    /// <summary>
    /// Gets the right edge to.
    /// </summary>
    public Percentage Right { get; }

    /// <summary>
    /// Dispatches to the visitor's Accept overload for this type.
    /// </summary>
    public void Visit(IApertureVisitor apertureVisitor)
    {
      apertureVisitor.Accept(this);
    }
  }
}
