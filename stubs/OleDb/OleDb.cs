/*
 * Stand-in for the Windows-only Jet OLE DB provider (System.Data.OleDb): only the members that
 * MacRegisterLanguage calls. The Data Source of the connection string is opened read-only as a
 * SQLite database through Microsoft.Data.Sqlite, and the SQL is run as it is.
 */
namespace System.Data.OleDb
{
    using System.Data.Common;
    using Microsoft.Data.Sqlite;

    public class OleDbConnection
    {
        internal readonly SqliteConnection Connection;

        public OleDbConnection(string connectionString)
        {
            // Only Data Source is read here: Provider and any other keywords are ignored, unlike
            // System.Data.OleDb, which needs a Provider to open.
            var source = new DbConnectionStringBuilder { ConnectionString = connectionString }["Data Source"];
            Connection = new SqliteConnection(new SqliteConnectionStringBuilder
            {
                DataSource = (string)source,
                Mode = SqliteOpenMode.ReadOnly
            }.ToString());
        }
    }

    public class OleDbCommand
    {
        internal readonly string CommandText;
        internal readonly OleDbConnection Connection;

        public OleDbCommand(string commandText, OleDbConnection connection)
        {
            CommandText = commandText;
            Connection = connection;
        }
    }

    public class OleDbDataAdapter
    {
        private readonly OleDbCommand selectCommand;

        public OleDbDataAdapter(OleDbCommand selectCommand)
        {
            this.selectCommand = selectCommand;
        }

        public int Fill(DataSet dataSet)
        {
            SqliteConnection conn = selectCommand.Connection.Connection;
            bool wasClosed = conn.State == ConnectionState.Closed;
            if (wasClosed)
            {
                conn.Open();
            }
            try
            {
                using SqliteCommand comm = new SqliteCommand(selectCommand.CommandText, conn);
                using SqliteDataReader reader = comm.ExecuteReader();
                DataTable table = new DataTable();
                table.Load(reader);
                // Each call adds a new table to the DataSet, whereas the OleDb adapter fills a
                // table named Table and reuses it on later calls.
                dataSet.Tables.Add(table);
                return table.Rows.Count;
            }
            finally
            {
                if (wasClosed)
                {
                    conn.Close();
                }
            }
        }
    }
}
