using System.Collections.Generic;

namespace MasterRepackager.Services
{
    /// <summary>
    /// The captured files that the exclusions leave in.
    /// </summary>
    public class CapturedFileTree
    {
        public List<CapturedFilePath> IncludedPaths { get; set; } = new List<CapturedFilePath>();
    }
}
