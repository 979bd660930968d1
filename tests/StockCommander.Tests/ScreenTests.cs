/*
 * Drives the screens through the Android stub against a fresh database for each test, playing
 * typing and taps as lines and checking list rows, titles, field text and stored rows. The
 * constructor seeds one device on point of sale P1 and opens the article picker.
 */
using System;
using Android.App;
using Android.Widget;
using Common.Resources.Common;
using Xunit;

public class ScreenTests
{
    public ScreenTests()
    {
        // A new empty temp file for each test, so every test starts from the seeded rows alone.
        Environment.SetEnvironmentVariable("STOCKCOMMANDER_DB", System.IO.Path.GetTempFileName());
        Environment.SetEnvironmentVariable("ANDROID_ID", "dev1");
        // P1's emergency articles are COCA (supplier 1, whose quantity is prefilled from StockMin
        // 6) and CAFE (supplier 2, whose quantity is not). THE belongs to P2, and EAU isn't an
        // emergency article.
        DBHelper.FnQuery(@"INSERT INTO Fournisseur VALUES(1, '', 1), (2, '', 0); INSERT INTO DeviceMapping VALUES('dev1', 'P1', 2);
INSERT INTO ArticleCmd VALUES(1, 'P1', 'COCA', 1, 6, 1), (2, 'P1', 'CAFE', 2, 3, 1), (3, 'P2', 'THE', 1, 2, 1), (4, 'P1', 'EAU', 1, 9, 0)");
        // The screen stack is static, so it outlives each test.
        Activity.Stack.Clear();
        new Activity().StartActivity(new(null, typeof(StockCommander.AddCmdDepannage)));
    }

    static Activity Top => Activity.Stack[^1];
    static void Play(params String[] lines) => Array.ForEach(lines, Activity.Play);
    static String Text(String id) => ((TextView)Top.Views[id]).Text;
    static String Rows => String.Join("|", ((ListView)Top.Views["listView"]).Adapter);

    [Fact]
    public void PickerListsTheArticlesOfThePointOfSaleAndClearsTheChoice()
    {
        Assert.Equal("CAFE|COCA", Rows);
        Assert.Null(Common.Resources.Managers.DeviceMappingManager.getArticleCmdIDForDevice("dev1"));
    }

    [Fact]
    public void SearchNarrowsTheList()
    {
        Play("NumOperationEditText=co");
        Assert.Equal("COCA", Rows);
        Play("NumOperationEditText=");
        Assert.Equal("CAFE|COCA", Rows);
    }

    [Fact]
    public void TapPrefillsTheQuantityOnlyForStockMinSuppliers()
    {
        // Rows are sorted by label, so row 1 is COCA and row 0 is CAFE.
        Play("listView 1");
        Assert.Equal("DEPANNAGE:COCA 6", Top.Title + " " + Text("OperationQteEditText"));
        Play("BackButton", "listView 0");
        Assert.Equal("DEPANNAGE:CAFE ", Top.Title + " " + Text("OperationQteEditText"));
    }

    [Fact]
    public void AjouterSavesOneRequestButNoEmptyZeroUnreadableOrRefusedOne()
    {
        Play("listView 1", "OperationQteEditText=", "AjouterButton", "OperationQteEditText=0", "AjouterButton", "OperationQteEditText=-", "AjouterButton");
        // The trigger aborts the insert, so FnSaveToDB returns false and the screen is expected to
        // show ERREUR.
        DBHelper.FnQuery("CREATE TRIGGER t BEFORE INSERT ON HISTORY_CmdDepannageArticles BEGIN SELECT RAISE(ABORT, ''); END");
        Play("OperationQteEditText=4", "AjouterButton");
        Assert.Equal("ERREUR", Text("ErrorTextView"));
        DBHelper.FnQuery("DROP TRIGGER t");
        Play("OperationCommentaireEditText=vite", "AjouterButton", "ValidationButton");
        Assert.Equal("COCA : 4 vite", Rows);
        Assert.Equal("dev1", DBHelper.FnScalar("SELECT DeviceID FROM HISTORY_CmdDepannageArticles"));
    }

    [Fact]
    public void ValiderShowsTodaysRequestsOfThePointOfSaleAndRetourGoesBack()
    {
        // A P2 request from today and a P1 request from yesterday, both of which the summary must
        // leave out.
        DBHelper.FnQuery("INSERT INTO HISTORY_CmdDepannageArticles(IDArticleCmd, POSID, DateCmd) VALUES(3, 'P2', @p0), (1, 'P1', @p1)", DateTime.Today, DateTime.Today.AddDays(-1));
        Play("listView 0", "OperationQteEditText=2", "AjouterButton", "listView 1", "AjouterButton", "ValidationButton");
        // A NULL comment prints as empty, hence the trailing space.
        Assert.Equal("CAFE : 2 |COCA : 6 ", Rows);
        Play("BackButton", "BackButton");
        Assert.Empty(Activity.Stack);
    }
}
