using System;
using System.Globalization;
using System.Linq;

namespace MasterPackager.Database
{
    /// <summary>
    /// A row of a table: one value a column, in the table's column order.
    /// </summary>
    public class Row
    {
        private readonly Table table;

        private readonly string[] values;

        internal Row(Table table, object[] values)
        {
            if (values.Length != table.Columns.Count)
            {
                throw new ArgumentException($"Table {table.Name} has {table.Columns.Count} columns, not {values.Length}");
            }

            this.table = table;
            this.values = values.Select(ToText).ToArray();
            Key = string.Join("\u0000", table.PrimaryKeys.Select(k => this.values[table.IndexOf(k)]));
        }

        public MsiValue this[string column]
        {
            get { return new MsiValue(values[table.IndexOf(column)]); }
        }

        /// <summary>
        /// Sets a column other than the primary key's, as Windows Installer updates rows; numbers
        /// are written in invariant form and null reads as empty.
        /// </summary>
        public void SetValue(string column, object value)
        {
            var index = table.IndexOf(column);
            if (table.PrimaryKeys.Contains(column))
            {
                throw new InvalidOperationException($"{column} is part of the primary key of table {table.Name} and can't be changed");
            }

            values[index] = ToText(value);
        }

        internal string[] Values
        {
            get { return values; }
        }

        internal string Key { get; }

        private static string ToText(object value)
        {
            return Convert.ToString(value, CultureInfo.InvariantCulture) ?? string.Empty;
        }
    }
}
