using System.Collections.Generic;
using System.Linq;
using MasterRepackager.Exclusions;
using MasterRepackager.Snapshots;

namespace MasterRepackager.Services
{
    /// <summary>
    /// Keeps the captured files that no exclusion matches; each installs where it was captured.
    /// </summary>
    public class CapturedFileTreeBuilder
    {
        public CapturedFileTree Build(List<CapturedFile> files, FileSystemExclusionConfig exclusions)
        {
            return new CapturedFileTree
            {
                IncludedPaths = files.Where(f => !exclusions.IsExcluded(f.Path))
                    .Select(f => new CapturedFilePath { SourcePath = f.Path, TargetPath = f.Path })
                    .ToList()
            };
        }
    }
}
