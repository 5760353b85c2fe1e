namespace EvsaLix.DataSource;

/// <summary>
/// The data encoding options
/// </summary>
public enum DataEncoding
{
    /// <summary>
    /// No explicit values are set, so each number follows declaration order. Inserting a member
    /// shifts every later value.
    /// </summary>
    L8,

    L12,

    L16,

    L16_8,

    L16_10,

    L16_12,

    L16_14,

    S16,

    S16_13,

    S16_14,

    S32,

    R16_8,

    R16_10,

    R16_12,

    R16_14,
}
