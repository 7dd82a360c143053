using System.Collections.Generic;
using System.Linq;
using MasterRepackager.Snapshots;

namespace MasterRepackager.Services
{
    /// <summary>
    /// Finds the files that the second snapshot adds or changes: those whose path, size or last
    /// write time the first snapshot doesn't hold.
    /// </summary>
    public class FileDiffCollector
    {
        public List<CapturedFile> GetDiff(Snapshot first, Snapshot second)
        {
            var firstFiles = first.Files.Select(f => (f.Path, f.Size, f.LastWriteTime)).ToHashSet();
            return second.Files.Where(f => !firstFiles.Contains((f.Path, f.Size, f.LastWriteTime))).ToList();
        }
    }
}
