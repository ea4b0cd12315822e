// Stand-in for the Jet database behind System.Data.OleDb: the Jet provider can't be had here, so
// the .mdb file that Data Source names is an SQLite database, opened through Mono.Data.Sqlite.
// Compiled into LorreRo as internal types, which the compiler takes over Mono's own.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    internal class OleDbConnection : IDisposable
    {
        internal SqliteConnection Connection;

        public OleDbConnection(string connectionString)
        {
            string dataSource = "";
            foreach (string part in connectionString.Split(';'))
            {
                string[] pair = part.Split(new char[] { '=' }, 2);
                if (pair.Length == 2 && pair[0].Trim().Equals("Data Source", StringComparison.OrdinalIgnoreCase))
                {
                    dataSource = pair[1].Trim().Replace('\\', Path.DirectorySeparatorChar);
                }
            }
            Connection = new SqliteConnection("Data Source=" + dataSource + ";FailIfMissing=True");
        }

        public ConnectionState State { get { return Connection.State; } }

        public void Open() { Connection.Open(); }

        public void Close() { Connection.Close(); }

        public OleDbTransaction BeginTransaction() { return new OleDbTransaction(Connection.BeginTransaction()); }

        public void Dispose() { Connection.Dispose(); }
    }

    internal class OleDbTransaction
    {
        internal SqliteTransaction Transaction;

        internal OleDbTransaction(SqliteTransaction transaction) { Transaction = transaction; }

        public void Commit() { Transaction.Commit(); }

        public void Rollback() { Transaction.Rollback(); }
    }

    internal class OleDbParameterCollection : List<object>
    {
        /// <summary>
        /// OleDb binds by position, so only the value is kept.
        /// </summary>
        public void AddWithValue(string parameterName, object value) { Add(value); }
    }

    internal class OleDbCommand
    {
        public OleDbConnection Connection { get; set; }
        public OleDbTransaction Transaction { get; set; }
        public CommandType CommandType { get; set; }
        public string CommandText { get; set; }
        public OleDbParameterCollection Parameters { get; } = new OleDbParameterCollection();

        public object ExecuteScalar()
        {
            using (SqliteCommand cmd = CreateCommand())
            {
                return cmd.ExecuteScalar();
            }
        }

        public int ExecuteNonQuery()
        {
            using (SqliteCommand cmd = CreateCommand())
            {
                return cmd.ExecuteNonQuery();
            }
        }

        private SqliteCommand CreateCommand()
        {
            // Each :name placeholder becomes ?, which SQLite binds by position.
            SqliteCommand cmd = new SqliteCommand(Regex.Replace(CommandText, @":\w+", "?"), Connection.Connection);
            if (Transaction != null)
            {
                cmd.Transaction = Transaction.Transaction;
            }
            foreach (object value in Parameters)
            {
                cmd.Parameters.Add(new SqliteParameter { Value = value });
            }
            return cmd;
        }
    }
}
