/*
 * Checks and applies license keys and signals license changes; IsLicensed returns a nullable bool,
 * so it can answer neither yes nor no.
 */
using System.Reactive;

namespace EvsaLix.UI.Controllers;

public interface ILicensingController
{
	IObservable<Unit> LicenseChange { get; }

	bool? IsLicensed();

	LicenseResult License(string licenseKey);

	string ValidateLicenseKey(string licenseKey);
}
