/*
 * Runs each query on a local SQLite file, opening and disposing a connection per call and creating
 * the four tables first if they are missing. The managers and the request object do all their
 * database work through FnQuery and FnScalar.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Provider;
using Microsoft.Data.Sqlite;

namespace Common.Resources.Common;

/// <summary>The local SQLite file, filled from outside the app.</summary>
public static class DBHelper
{
    const String Schema = @"CREATE TABLE IF NOT EXISTS Fournisseur(ID INTEGER PRIMARY KEY, Nom, isQTECmdDepannageCalculatedViaStockMin);
CREATE TABLE IF NOT EXISTS ArticleCmd(ID INTEGER PRIMARY KEY, POSID TEXT, Libelle, IDFournisseur, StockMin, isDepannage);
CREATE TABLE IF NOT EXISTS DeviceMapping(DeviceID PRIMARY KEY, POSIDStockCommander TEXT, IDArticleCmd TEXT);
CREATE TABLE IF NOT EXISTS HISTORY_CmdDepannageArticles(ID INTEGER PRIMARY KEY, IDArticleCmd, POSID, DateCmd, DeviceID, QTE, Commentaire);";

    // The values are bound as @p0, @p1...
    public static List<Object[]> FnQuery(String sql, params Object[] values)
    {
        using var cn = new SqliteConnection("Data Source=" + (Environment.GetEnvironmentVariable("STOCKCOMMANDER_DB")
            ?? Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "/StockCommander.db"));
        cn.Open();
        var cmd = new SqliteCommand(Schema + sql, cn);
        for (int i = 0; i < values.Length; i++)
            cmd.Parameters.AddWithValue("@p" + i, values[i] ?? DBNull.Value);
        var rows = new List<Object[]>();
        // Each successful Read adds an empty array, and the loop's step then fills it with
        // GetValues. No rows gives an empty list, and a NULL column arrives as DBNull.Value.
        for (var reader = cmd.ExecuteReader(); reader.Read(); reader.GetValues(rows[^1]))
            rows.Add(new Object[reader.FieldCount]);
        return rows;
    }

    /// <summary>
    /// Null when no row comes back, and DBNull.Value when the first column is NULL.
    /// </summary>
    public static Object FnScalar(String sql, params Object[] values) => FnQuery(sql, values).FirstOrDefault()?[0];
}

/// <summary>The Android ID, which keys the device's mapping.</summary>
public static class GetDeviceIDHelper
{
    public static String GetDeviceID(ContentResolver contentResolver) => Settings.Secure.GetString(contentResolver, Settings.Secure.AndroidId);
}
