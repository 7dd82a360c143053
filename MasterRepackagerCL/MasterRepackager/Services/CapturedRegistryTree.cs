using System.Collections.Generic;
using MasterRepackager.Snapshots;

namespace MasterRepackager.Services
{
    /// <summary>
    /// The captured registry values that the exclusions leave in.
    /// </summary>
    public class CapturedRegistryTree
    {
        public List<CapturedRegistryValue> IncludedRegistries { get; set; } = new List<CapturedRegistryValue>();
    }
}
