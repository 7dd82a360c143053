using System;
using System.Collections.Generic;
using System.Linq;
using MasterPackager.Database;

namespace MasterPackager.Templates
{
    /// <summary>
    /// Applies a template's rows to the database that MsiDatabaseManager holds open: each row is
    /// set by its primary key and added where it is missing.
    /// </summary>
    public class TemplateService
    {
        public void ApplyTemplate(Template template)
        {
            var database = MsiDatabaseManager.GetDatabase();
            foreach (var row in template.Rows)
            {
                var table = database.FindTable(row.Table);
                if (table == null)
                {
                    throw new InvalidOperationException($"Template {template.TemplateName} sets a row of table {row.Table}, which the database does not hold");
                }

                table.SetRow(row.Values.ToDictionary(value => value.Key, value => (object)value.Value));
            }
        }
    }
}
