// Stand-in for the vendor's licence server, which can't be had here. The real validator sends the
// key and e-mail to that server, which answers with the licence's company, edition and type or
// refuses it. This stand-in always refuses, so no key activates and no stored licence validates.
namespace MasterPackager.Licensing
{
    public class LicenseServerValidator : ILicenseValidator
    {
        public LicenseValidationAttempt Validate(License license)
        {
            return new LicenseValidationAttempt(license, LicenseStatus.Refused, $"The license server refused the license key for {license.Email}: this build has no license server, only a stand-in that refuses every key.");
        }
    }
}
