using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using MasterPackager.Commons;

namespace MasterRepackager.Exclusions
{
    /// <summary>
    /// Exclusion patterns read from a file, one a line. Environment variables in a pattern are
    /// expanded, "*" stands for any text and "?" for one character, "\" and "/" for either
    /// separator. A pattern excludes the path it matches and everything beneath it; case is ignored.
    /// </summary>
    public abstract class ExclusionConfig
    {
        private readonly List<Regex> patterns;

        protected ExclusionConfig(string exclusionFilePath)
        {
            this.patterns = File.ReadAllLines(exclusionFilePath)
                .Select(line => line.Trim())
                .Where(line => line.IsNotEmpty())
                .Select(line => ToRegex(line.ExpandEnvVars().TrimEnd('\\', '/')))
                .ToList();
        }

        public bool IsExcluded(string path)
        {
            return this.patterns.Any(pattern => pattern.IsMatch(path));
        }

        private static Regex ToRegex(string pattern)
        {
            var regex = new StringBuilder("^");
            foreach (var c in pattern)
            {
                switch (c)
                {
                    case '*':
                        regex.Append(".*");
                        break;
                    case '?':
                        regex.Append('.');
                        break;
                    case '\\':
                    case '/':
                        regex.Append(@"[\\/]");
                        break;
                    default:
                        regex.Append(Regex.Escape(c.ToString()));
                        break;
                }
            }

            regex.Append(@"([\\/].*)?$");
            return new Regex(regex.ToString(), RegexOptions.IgnoreCase);
        }
    }
}
