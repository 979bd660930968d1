/*
 * Wraps each lookup and list the screens need in one parameterized DBHelper query, turning rows
 * into ArticleCmd and HISTORY_CmdDepannageArticles objects or into strings. A missing row or NULL
 * value yields null where the result is cast with as String, and an empty string where it goes
 * through Convert.ToString.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Resources.Common;
using Common.Resources.Objects;

namespace Common.Resources.Managers;

/// <summary>The articles to order, and the emergency requests made of them.</summary>
public static class ArticleCmdManager
{
    public static List<ArticleCmd> GetListArticleDepannageAsObjectsCmdForPOS(String POSID) => GetFilteredListArticleDepannageAsObjectsCmdForPOS(POSID, "");

    // LIKE ignores case, as a search field is typed.
    public static List<ArticleCmd> GetFilteredListArticleDepannageAsObjectsCmdForPOS(String POSID, String filter) =>
        DBHelper.FnQuery("SELECT ID, Libelle FROM ArticleCmd WHERE POSID = @p0 AND isDepannage = 1 AND Libelle LIKE '%' || @p1 || '%' ORDER BY Libelle", POSID, filter)
            .Select(r => new ArticleCmd((Int64)r[0], (String)r[1])).ToList();

    public static ArticleCmd GetArticleCmdForID(Int32 ID) =>
        GetArticleLibelleForID(ID.ToString()) is String Libelle ? new ArticleCmd(ID, Libelle) : null;

    /// <summary>
    /// IDs arrive as text. SQLite converts them to a number when comparing them with the INTEGER ID
    /// column, so "1" finds article 1.
    /// </summary>
    public static String GetFournisseurIDFromDBForArticleID(String ID) => Convert.ToString(DBHelper.FnScalar("SELECT IDFournisseur FROM ArticleCmd WHERE ID = @p0", ID));

    public static String getStockMinForIDArticle(String ID) => Convert.ToString(DBHelper.FnScalar("SELECT StockMin FROM ArticleCmd WHERE ID = @p0", ID));

    public static String GetArticleLibelleForID(String ID) => DBHelper.FnScalar("SELECT Libelle FROM ArticleCmd WHERE ID = @p0", ID) as String;

    public static List<HISTORY_CmdDepannageArticles> GetListCmdDepannageAsObjectsForPOS(String POSID, DateTime DateCmd) =>
        DBHelper.FnQuery("SELECT IDArticleCmd, DeviceID, QTE, Commentaire FROM HISTORY_CmdDepannageArticles WHERE POSID = @p0 AND DateCmd = @p1 ORDER BY ID", POSID, DateCmd)
            .Select(r => new HISTORY_CmdDepannageArticles(GetArticleCmdForID(Convert.ToInt32(r[0])), POSID, DateCmd, r[1] as String, Convert.ToInt32(r[2]), r[3] as String)).ToList();
}

/// <summary>A device's point of sale and the article chosen on it.</summary>
public static class DeviceMappingManager
{
    public static String getPOSIDForDeviceStockCommander(String DeviceID) => DBHelper.FnScalar("SELECT POSIDStockCommander FROM DeviceMapping WHERE DeviceID = @p0", DeviceID) as String;

    public static void MapDeviceToIDArticle(String DeviceID, String IDArticleCmd, String POSID) =>
        DBHelper.FnQuery("INSERT OR REPLACE INTO DeviceMapping VALUES(@p0, @p1, @p2)", DeviceID, POSID, IDArticleCmd);

    public static String getArticleCmdIDForDevice(String DeviceID) => DBHelper.FnScalar("SELECT IDArticleCmd FROM DeviceMapping WHERE DeviceID = @p0", DeviceID) as String;
}

/// <summary>Whether a supplier's emergency quantity starts at the article's minimum stock.</summary>
public static class FournisseurManager
{
    public static Boolean GetisQTECmdDepannageCalculatedViaStockMinForID(String ID) =>
        DBHelper.FnScalar("SELECT 1 FROM Fournisseur WHERE ID = @p0 AND isQTECmdDepannageCalculatedViaStockMin = 1", ID) != null;
}
