namespace EvsaLix.Configuration;

/// <summary>
/// Allows a class to provide a "typed" name that can be used to instantiate the type.
/// </summary>
public interface IDiscriminatedType
{
    /// <summary>
    /// Gets the type discriminator.
    /// </summary>
    /// <value>
    /// The type discriminator.
    /// </value>
    string TypeDiscriminator { get; }
}
