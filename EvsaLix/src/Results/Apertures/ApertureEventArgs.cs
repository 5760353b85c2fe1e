namespace EvsaLix.Results.Apertures
{
  using System;

  /// <summary>
  /// Event args for aperture settings
  /// </summary>
  public class ApertureEventArgs : AsyncEventArgs
  {
    /// <summary>Initializes a new instance of the <see cref="ApertureEventArgs" /> class.</summary>
    /// <param name="apertureName">Name of the aperture.</param>
    public ApertureEventArgs(ApertureName apertureName)
    {
      // A null name is rejected at construction, so handlers can read ApertureName without a null
      // check.
      ApertureName = apertureName ?? throw new ArgumentNullException(nameof(apertureName));
    }

    /// <summary>
    /// Gets the name of the aperture.
    /// </summary>
    /// <value>
    /// The name of the aperture.
    /// </value>
    public ApertureName ApertureName { get; }
  }
}
