namespace MasterPackager.Licensing
{
    /// <summary>
    /// One check of a licence; it gives back the licence as it found it, its status and, when it
    /// is not valid, the reason.
    /// </summary>
    public interface ILicenseValidator
    {
        LicenseValidationAttempt Validate(License license);
    }
}
