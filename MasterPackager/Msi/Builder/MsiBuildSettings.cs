using System;
using System.Collections.Generic;
using MasterPackager.Commons;
using MasterPackager.Package;

namespace MasterPackager.Msi.Builder
{
    public class MsiBuildSettings
    {
        public ProgressCallback ProgressCallback { get; set; }

        /// <summary>
        /// Given the files whose source can't be read; true builds on without them, false stops the
        /// build.
        /// </summary>
        public Func<IList<FileSystemEntry>, bool> HandleFileImportErrorsCallback { get; set; }
    }
}
