using System;
using System.Collections.Generic;
using System.Linq;

namespace MasterPackager.Database
{
    /// <summary>
    /// A table of the database: its columns, the columns that form its primary key, and rows
    /// that are unique by that key.
    /// </summary>
    public class Table
    {
        private readonly List<Row> rows = new List<Row>();

        private readonly Dictionary<string, Row> rowsByKey = new Dictionary<string, Row>();

        private readonly List<string> columns;

        internal Table(string name, IEnumerable<string> columns, IEnumerable<string> primaryKeys)
        {
            Name = name;
            this.columns = columns.ToList();
            PrimaryKeys = primaryKeys.ToList();
        }

        public string Name { get; }

        public IReadOnlyList<string> Columns
        {
            get { return columns; }
        }

        public IReadOnlyList<string> PrimaryKeys { get; }

        public IReadOnlyList<Row> Rows
        {
            get { return rows; }
        }

        /// <summary>
        /// Adds a row given one value a column, in column order; a row whose primary key is
        /// already there is refused.
        /// </summary>
        public Row AddRow(params object[] values)
        {
            var row = new Row(this, values);
            if (!rowsByKey.TryAdd(row.Key, row))
            {
                throw new InvalidOperationException($"Table {Name} already holds a row with the key of this one");
            }

            rows.Add(row);
            return row;
        }

        /// <summary>
        /// Sets the given columns of the row that the values' primary key names, adding the row
        /// (other columns empty) where it is missing.
        /// </summary>
        public Row SetRow(IDictionary<string, object> values)
        {
            var missingKey = PrimaryKeys.FirstOrDefault(key => !values.ContainsKey(key));
            if (missingKey != null)
            {
                throw new ArgumentException($"No value for {missingKey}, a primary key column of table {Name}");
            }

            var unknownColumn = values.Keys.FirstOrDefault(column => !Columns.Contains(column));
            if (unknownColumn != null)
            {
                throw new ArgumentException($"Table {Name} has no column {unknownColumn}");
            }

            var row = new Row(this, Columns.Select(column => values.TryGetValue(column, out var value) ? value : null).ToArray());
            var existing = FindRow(row.Key);
            if (existing == null)
            {
                return AddRow(row.Values);
            }

            foreach (var value in values.Where(value => !PrimaryKeys.Contains(value.Key)))
            {
                existing.SetValue(value.Key, value.Value);
            }

            return existing;
        }

        public RowQuery FindRows()
        {
            return new RowQuery(rows);
        }

        internal int IndexOf(string column)
        {
            var index = columns.IndexOf(column);
            if (index < 0)
            {
                throw new ArgumentException($"Table {Name} has no column {column}");
            }

            return index;
        }

        internal Row FindRow(string key)
        {
            return rowsByKey.GetValueOrDefault(key);
        }

        internal Table Copy(IEnumerable<Row> rowsToCopy)
        {
            var copy = new Table(Name, Columns, PrimaryKeys);
            foreach (var row in rowsToCopy)
            {
                copy.AddRow(row.Values);
            }

            return copy;
        }
    }
}
