using System.Collections.Generic;
using System.Linq;
using MasterRepackager.Snapshots;

namespace MasterRepackager.Services
{
    /// <summary>
    /// Finds the registry values that the second snapshot adds or changes: those whose key, name,
    /// type or value the first snapshot doesn't hold.
    /// </summary>
    public class RegistryDiffCollector
    {
        public List<CapturedRegistryValue> GetDiff(Snapshot first, Snapshot second)
        {
            var firstValues = first.RegistryValues.Select(r => (r.Key, r.Name, r.Type, r.Value)).ToHashSet();
            return second.RegistryValues.Where(r => !firstValues.Contains((r.Key, r.Name, r.Type, r.Value))).ToList();
        }
    }
}
