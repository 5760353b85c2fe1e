namespace EvsaLix.UI.Results
{
  using System;

  using EvsaLix.Extensions.ValueTypes;
  using EvsaLix.Results.Apertures;

  /// <summary>
  /// Stores information about a aperture for display purposes.
  /// </summary>
  public sealed class ApertureDisplayInfo : IEquatable<ApertureDisplayInfo>
  {
    public ApertureDisplayInfo(ApertureName apertureName, string displayName)
    {
      Name = apertureName;
      DisplayName = displayName;
      // Starts at the largest int, so when sorted ascending, entries without an explicit order
      // come after any assigned one.
      SortOrder = SortOrder.FromInt32(int.MaxValue);
    }

    /// <summary>
    /// Gets the aperture name
    /// </summary>
    public ApertureName Name { get; }

    /// <summary>
    /// Gets the aperture name to display
    /// </summary>
    public string DisplayName { get; }

    /// <summary>
    /// Gets or sets the order in which this display
    /// should be sorted in a collection of aperture display names.
    /// </summary>
    public SortOrder SortOrder { get; set; }

    /// <summary>
    /// Determines whether the specified instance is equal to another instance.
    /// </summary>
    /// <param name="other">Another instance to compare.</param>
    /// <returns>
    ///   <c>true</c> if a instances are same; <c>false</c>. otherwise.
    /// </returns>
    public bool Equals(ApertureDisplayInfo other)
    {
      if (other is null)
      {
        return false;
      }

      if (ReferenceEquals(this, other))
      {
        return true;
      }

      // SortOrder is left out of equality, so changing it does not change equality or the hash.
      return Name == other.Name && DisplayName == other.DisplayName;
    }

    /// <summary>
    /// Determines whether the specified object is equal to another object.
    /// </summary>
    /// <param name="obj">Another object to compare.</param>
    /// <returns>
    ///   <c>true</c> if instances are the same; <c>false</c> otherwise.
    /// </returns>
    public override bool Equals(object obj)
    {
      return ReferenceEquals(this, obj) || obj is ApertureDisplayInfo other && Equals(other);
    }

    /// <summary>
    /// Gets the hash code.
    /// </summary>
    /// <returns>The hash code.</returns>
    public override int GetHashCode()
    {
      // Uses the same two fields as Equals, keeping the hash stable while the mutable SortOrder
      // changes.
      return HashCode.Combine(Name, DisplayName);
    }

    /// <summary>
    /// Special == to see if two instances are equal.
    /// </summary>
    /// <param name="left">Left side of comparison.</param>
    /// <param name="right">Right side to compare.</param>
    /// <returns>True if <paramref name="left"/> equals <paramref name="right"/>.</returns>
    public static bool operator ==(ApertureDisplayInfo left, ApertureDisplayInfo right)
    {
      return Equals(left, right);
    }

    /// <summary>
    /// Special != to see if two instances are not equal.
    /// </summary>
    /// <param name="left">Left side of comparison.</param>
    /// <param name="right">Right side to compare.</param>
    /// <returns>True if <paramref name="left"/> does not equal <paramref name="right"/>.</returns>
    public static bool operator !=(ApertureDisplayInfo left, ApertureDisplayInfo right)
    {
      return !Equals(left, right);
    }
  }
}
