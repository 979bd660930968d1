/*
 * Holds an article and an emergency request, and their ToString gives the text that list rows
 * show.
 */
using System;
using Common.Resources.Common;
using Microsoft.Data.Sqlite;

namespace Common.Resources.Objects;

/// <summary>An article to order; lists show its label.</summary>
public class ArticleCmd(Int64 ID, String Libelle)
{
    public Int64 ID = ID;

    public String GetDBID() => ID.ToString();

    public override String ToString() => Libelle;
}

/// <summary>An emergency order request.</summary>
public class HISTORY_CmdDepannageArticles(ArticleCmd Article, String POSID, DateTime DateCmd, String DeviceID, Int32 QTE, String Commentaire)
{
    public Boolean FnSaveToDB()
    {
        try
        {
            // NULL for ID lets SQLite assign the next row ID, and a null Article stores NULL. A
            // SqliteException, such as a trigger's abort, gives false.
            DBHelper.FnQuery("INSERT INTO HISTORY_CmdDepannageArticles VALUES(NULL, @p0, @p1, @p2, @p3, @p4, @p5)", Article?.ID, POSID, DateCmd, DeviceID, QTE, Commentaire);
            return true;
        }
        catch (SqliteException)
        {
            return false;
        }
    }

    /// <summary>
    /// Null parts print as empty, so a request with no comment reads "COCA : 4 ".
    /// </summary>
    public override String ToString() => Article + " : " + QTE + " " + Commentaire;
}
