/*
 * Each value is matched against the exclusions as key\name, so a pattern naming a key drops all
 * its values and those of its subkeys.
 */
using System.Collections.Generic;
using System.Linq;
using MasterRepackager.Exclusions;
using MasterRepackager.Snapshots;

namespace MasterRepackager.Services
{
    /// <summary>
    /// Keeps the captured registry values that no exclusion matches.
    /// </summary>
    public class CapturedRegistryTreeBuilder
    {
        public CapturedRegistryTree Build(List<CapturedRegistryValue> values, RegistryExclusionConfig exclusions)
        {
            // The input order is kept, and an empty list gives an empty tree.
            return new CapturedRegistryTree
            {
                IncludedRegistries = values.Where(r => !exclusions.IsExcluded(r.Key, r.Name)).ToList()
            };
        }
    }
}
