/*
 * Result of one validator: the licence as the validator returned it, its status, and its message.
 */
namespace MasterPackager.Licensing
{
    public class LicenseValidationAttempt
    {
        public LicenseValidationAttempt(License license, LicenseStatus status, string validationMsg)
        {
            License = license;
            Status = status;
            ValidationMsg = validationMsg;
        }

        public License License { get; }

        public LicenseStatus Status { get; }

        public string ValidationMsg { get; }
    }
}
