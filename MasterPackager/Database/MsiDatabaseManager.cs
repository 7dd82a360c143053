namespace MasterPackager.Database
{
    /// <summary>
    /// Holds the one database that a job opens, reads or changes, and closes.
    /// </summary>
    public static class MsiDatabaseManager
    {
        private static MsiDatabase database;

        /// <summary>
        /// Opens the database at the path, applying the transform at mstPath where one is given.
        /// </summary>
        public static void OpenDatabase(string path, string mstPath = null)
        {
            database = MsiDatabase.Open(path);
            if (mstPath != null)
            {
                database.ApplyTransform(mstPath);
            }
        }

        public static MsiDatabase GetDatabase()
        {
            return database;
        }

        /// <summary>
        /// Closes the database; changes not saved are dropped.
        /// </summary>
        public static void CloseDatabase()
        {
            database = null;
        }
    }
}
