// Stand-in for the game's SQLite helper (not the original plugin): SqliteDatabase/DataTable/DataRow on top of Microsoft.Data.Sqlite.
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Data.Sqlite;
using UnityEngine;

public class SqliteDatabase
{
    readonly string connectionString;

    // Working copy lives in Application.temporaryCachePath; if missing it is built from <streamingAssets>/<folder>/<dbName without extension>.sql.
    public SqliteDatabase(string dbName, string folder)
    {
        Directory.CreateDirectory(Application.temporaryCachePath);
        string path = Path.Combine(Application.temporaryCachePath, dbName);
        connectionString = new SqliteConnectionStringBuilder { DataSource = path, Mode = SqliteOpenMode.ReadWriteCreate, Pooling = false }.ToString();
        if (File.Exists(path)) return;

        string script = File.ReadAllText(Path.Combine(Application.streamingAssetsPath, folder, Path.GetFileNameWithoutExtension(dbName) + ".sql"));
        try
        {
            using (var connection = new SqliteConnection(connectionString))
            {
                connection.Open();
                using (var pragma = connection.CreateCommand())
                {
                    pragma.CommandText = "PRAGMA synchronous=OFF;";
                    pragma.ExecuteNonQuery();
                }
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = script;
                    command.ExecuteNonQuery();
                }
            }
        }
        catch
        {
            File.Delete(path); // do not leave a half-built database behind
            throw;
        }
    }

    public DataTable ExecuteQuery(string query)
    {
        var table = new DataTable();
        using (var connection = new SqliteConnection(connectionString))
        {
            connection.Open();
            using (var command = connection.CreateCommand())
            {
                command.CommandText = query;
                using (SqliteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var row = new DataRow();
                        for (int i = 0; i < reader.FieldCount; i++)
                        {
                            object value = reader.IsDBNull(i) ? DBNull.Value : reader.GetValue(i);
                            if (value is long l && l >= int.MinValue && l <= int.MaxValue) value = (int)l;
                            row.Set(reader.GetName(i), value);
                        }
                        table.Rows.Add(row);
                    }
                }
            }
        }
        return table;
    }
}

public class DataTable
{
    public List<DataRow> Rows { get; } = new List<DataRow>();
}

public class DataRow
{
    readonly Dictionary<string, object> cells = new Dictionary<string, object>();

    internal void Set(string column, object value) { cells.TryAdd(column, value); }

    public object this[string column]
    {
        get
        {
            if (column != null && cells.TryGetValue(column, out object value)) return value;
            throw new ArgumentException("No column named '" + column + "' in this row.", nameof(column));
        }
    }
}
