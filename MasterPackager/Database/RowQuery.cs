using System.Collections.Generic;
using System.Linq;

namespace MasterPackager.Database
{
    /// <summary>
    /// Narrows a table's rows by exact, case-sensitive column values.
    /// </summary>
    public class RowQuery
    {
        private readonly IEnumerable<Row> rows;

        internal RowQuery(IEnumerable<Row> rows)
        {
            this.rows = rows;
        }

        public RowQuery Where(string column, string value)
        {
            return new RowQuery(rows.Where(row => row[column].ValueAsString() == (value ?? string.Empty)));
        }

        /// <summary>
        /// The one matching row, or null where none matches; more than one throws.
        /// </summary>
        public Row GetSingleResult()
        {
            return rows.SingleOrDefault();
        }
    }
}
