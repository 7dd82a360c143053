using System;
using System.Collections.Generic;
using System.Linq;
using WindowsInstaller;

namespace MasterPackager.Database
{
    /// <summary>
    /// An installer database: summary info, tables and streams. Save writes the database itself,
    /// or, with a transform open, only the transform, holding the table differences against the
    /// database as opened.
    /// </summary>
    public class MsiDatabase
    {
        private readonly List<Table> tables = new List<Table>();

        private readonly Dictionary<string, byte[]> streams = new Dictionary<string, byte[]>();

        // The tables as opened or last saved into the database file: a transform holds the
        // differences against these.
        private List<Table> openedTables = new List<Table>();

        // What was last opened or saved, for HasPendingChanges.
        private List<Table> savedTables = new List<Table>();

        private Dictionary<string, string> savedSummaryInfo = new Dictionary<string, string>();

        private Dictionary<string, byte[]> savedStreams = new Dictionary<string, byte[]>();

        private MsiDatabase(string path)
        {
            Path = path;
        }

        public string Path { get; }

        /// <summary>
        /// The transform that Save writes, or null where Save writes the database.
        /// </summary>
        public string TransformPath { get; private set; }

        public IDictionary<string, string> SummaryInfo { get; } = new Dictionary<string, string>();

        public IReadOnlyList<Table> Tables
        {
            get { return tables; }
        }

        public bool HasPendingChanges
        {
            get
            {
                return Differences(savedTables).Any()
                    || !SummaryInfo.OrderBy(p => p.Key).SequenceEqual(savedSummaryInfo.OrderBy(p => p.Key))
                    || streams.Count != savedStreams.Count
                    || streams.Any(s => !savedStreams.TryGetValue(s.Key, out var saved) || !saved.SequenceEqual(s.Value));
            }
        }

        /// <summary>
        /// A new, empty database that Save writes at the path.
        /// </summary>
        public static MsiDatabase Create(string path)
        {
            return new MsiDatabase(path);
        }

        public static MsiDatabase Open(string path)
        {
            var file = InstallerFile.Read<InstallerDatabaseFile>(path);
            var database = new MsiDatabase(path);
            foreach (var property in file.SummaryInfo)
            {
                database.SummaryInfo[property.Key] = property.Value;
            }

            foreach (var fileTable in file.Tables)
            {
                var table = database.CreateTable(fileTable.Name, fileTable.Columns, fileTable.PrimaryKeys.ToArray());
                fileTable.Rows.ForEach(values => table.AddRow(values.ToArray()));
            }

            foreach (var stream in file.Streams)
            {
                database.streams[stream.Key] = stream.Value;
            }

            database.openedTables = database.CopyTables();
            database.MarkSaved();
            return database;
        }

        public Table CreateTable(string name, IEnumerable<string> columns, params string[] primaryKeys)
        {
            if (FindTable(name) != null)
            {
                throw new InvalidOperationException($"Table {name} already exists");
            }

            var table = new Table(name, columns, primaryKeys);
            tables.Add(table);
            return table;
        }

        /// <summary>
        /// The table of that name, or null where the database has none.
        /// </summary>
        public Table FindTable(string name)
        {
            return tables.FirstOrDefault(table => table.Name == name);
        }

        /// <summary>
        /// Stores a stream, such as an embedded cabinet, under its name (without the "#" that
        /// the Media table puts before it).
        /// </summary>
        public void SetStream(string name, byte[] data)
        {
            streams[name] = data;
        }

        /// <summary>
        /// The stream of that name, or null where there is none.
        /// </summary>
        public byte[] GetStream(string name)
        {
            return streams.GetValueOrDefault(name);
        }

        /// <summary>
        /// Applies an existing transform's changes; Save then writes them, with any new ones,
        /// back into it.
        /// </summary>
        public void ApplyTransform(string mstPath)
        {
            foreach (var fileTable in InstallerFile.Read<InstallerTransformFile>(mstPath).Tables)
            {
                var table = FindTable(fileTable.Name) ?? CreateTable(fileTable.Name, fileTable.Columns, fileTable.PrimaryKeys.ToArray());
                fileTable.Rows.ForEach(values => table.SetRow(fileTable.Columns.Zip(values).ToDictionary(v => v.First, v => (object)v.Second)));
            }

            TransformPath = mstPath;
            MarkSaved();
        }

        /// <summary>
        /// Makes Save write a new transform at the path instead of the database.
        /// </summary>
        public void CreateNewTransform(string mstPath)
        {
            TransformPath = mstPath;
        }

        public void Save()
        {
            if (TransformPath != null)
            {
                InstallerFile.Write(TransformPath, new InstallerTransformFile { Tables = Differences(openedTables).Select(ToFileTable).ToList() });
            }
            else
            {
                InstallerFile.Write(Path, new InstallerDatabaseFile
                {
                    SummaryInfo = new Dictionary<string, string>(SummaryInfo),
                    Tables = tables.Select(ToFileTable).ToList(),
                    Streams = new Dictionary<string, byte[]>(streams)
                });
                openedTables = CopyTables();
            }

            MarkSaved();
        }

        /// <summary>
        /// Each table that is new since the given tables, or holds new or changed rows, with
        /// just those rows.
        /// </summary>
        private List<Table> Differences(List<Table> before)
        {
            var differences = new List<Table>();
            foreach (var table in tables)
            {
                var tableBefore = before.FirstOrDefault(t => t.Name == table.Name);
                var changedRows = table.Rows.Where(row => tableBefore?.FindRow(row.Key)?.Values.SequenceEqual(row.Values) != true).ToList();
                if (tableBefore == null || changedRows.Any())
                {
                    differences.Add(table.Copy(changedRows));
                }
            }

            return differences;
        }

        private void MarkSaved()
        {
            savedTables = CopyTables();
            savedSummaryInfo = new Dictionary<string, string>(SummaryInfo);
            savedStreams = new Dictionary<string, byte[]>(streams);
        }

        private List<Table> CopyTables()
        {
            return tables.Select(table => table.Copy(table.Rows)).ToList();
        }

        private static InstallerTable ToFileTable(Table table)
        {
            return new InstallerTable
            {
                Name = table.Name,
                Columns = table.Columns.ToList(),
                PrimaryKeys = table.PrimaryKeys.ToList(),
                Rows = table.Rows.Select(row => row.Values.ToList()).ToList()
            };
        }
    }
}
