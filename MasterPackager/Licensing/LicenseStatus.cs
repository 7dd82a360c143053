/*
 * Outcome of one licence check; only Valid licences are stored or returned.
 */
namespace MasterPackager.Licensing
{
    public enum LicenseStatus
    {
        Valid,
        Refused
    }
}
