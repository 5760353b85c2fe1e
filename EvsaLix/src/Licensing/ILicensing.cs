using EvsaLix.Application;

namespace EvsaLix.Licensing;

/// <summary>
/// Validates Licensing.
/// </summary>
public interface ILicensing
{
    /// <summary>
    /// Licenseds for.
    /// </summary>
    /// <param name="model">The model.</param>
    /// <param name="serialNumber">The serial number.</param>
    /// <param name="licenseKey">The license key.</param>
    /// <returns></returns>
    IReadOnlyList<ApplicationTypes> LicensedFor(string model, SerialNumber serialNumber, string licenseKey);
}
