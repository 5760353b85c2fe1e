namespace EvsaLix;

/// <summary>
/// Controls the license.
/// </summary>
public interface ILicenseControl
{
    /// <summary>
    /// Sets the license.
    /// </summary>
    /// <param name="license">The license.</param>
    /// <returns></returns>
    Task<string> SetLicense(string license);

    /// <summary>
    /// Gets the license.
    /// </summary>
    /// <returns></returns>
    Task<string> GetLicense();
}
