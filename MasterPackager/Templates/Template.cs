using System.Collections.Generic;

namespace MasterPackager.Templates
{
    /// <summary>
    /// A named set of changes to an MSI database: each row is set by its primary key and added
    /// where it is missing.
    /// </summary>
    public class Template
    {
        public string TemplateName { get; set; }

        public List<TemplateRow> Rows { get; set; } = new List<TemplateRow>();
    }

    /// <summary>
    /// One row that a template sets: the table and the values by column name, primary key
    /// columns included.
    /// </summary>
    public class TemplateRow
    {
        public string Table { get; set; }

        public Dictionary<string, string> Values { get; set; } = new Dictionary<string, string>();
    }
}
