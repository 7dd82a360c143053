using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace MasterPackager.Templates
{
    /// <summary>
    /// Reads the templates, one JSON file each, from the folder that the settings file names
    /// (relative to the settings file's folder).
    /// </summary>
    public class TemplateManager
    {
        private readonly string templatesDirectory;

        public TemplateManager(string settingsFilePath)
        {
            var settings = JsonSerializer.Deserialize<TemplateSettings>(File.ReadAllText(settingsFilePath));
            this.templatesDirectory = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(settingsFilePath)), settings.TemplatesDirectory);
        }

        public List<Template> Templates
        {
            get
            {
                return Directory.GetFiles(this.templatesDirectory, "*.json")
                    .OrderBy(path => path)
                    .Select(path => JsonSerializer.Deserialize<Template>(File.ReadAllText(path)))
                    .ToList();
            }
        }

        private class TemplateSettings
        {
            public string TemplatesDirectory { get; set; }
        }
    }
}
