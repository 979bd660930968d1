/*
 * Records one troubleshooting order line for the article that the list screen stored against this
 * device. It shows the article's label as the title, and it can prefill the quantity with the
 * article's stock minimum when the article's supplier is flagged for that. On Add, it validates
 * the quantity and builds a history record with today's date, the POS, the device, the quantity
 * and the comment. It saves that record, then returns on success or shows an error.
 */
using Common.Resources.Common;
using Common.Resources.Managers;
using Common.Resources.Objects;
using Common.Resources.Services;
using Common.Resources.Sync;
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Widget;
using Android.Views;
using Android.Text;

namespace StockCommander
{
    [Activity(Label = "AJOUT DEPANNAGE", ScreenOrientation = ScreenOrientation.Portrait)]
    public class AddCmdDepannageQTE : Activity
    {
        String DeviceID;
        String IDArticleCmd;


        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.AddCmdDepannageQTE);

            DeviceID = GetDeviceIDHelper.GetDeviceID(this.ContentResolver);
            // Reads the article ID written by AddCmdDepannage when an item was clicked. Everything
            // below depends on it.
            IDArticleCmd = DeviceMappingManager.getArticleCmdIDForDevice(DeviceID);

            String IDFournisseurCmd = ArticleCmdManager.GetFournisseurIDFromDBForArticleID(IDArticleCmd);
            // The supplier is found from the article, and its flag decides whether the quantity
            // field starts prefilled.
            Boolean isCommandeDepannageStockMin = FournisseurManager.GetisQTECmdDepannageCalculatedViaStockMinForID(IDFournisseurCmd);

            if (isCommandeDepannageStockMin)
            {
                EditText OperationQteEditText = FindViewById<EditText>(Resource.Id.OperationQteEditText);
                OperationQteEditText.Text = ArticleCmdManager.getStockMinForIDArticle(IDArticleCmd);
            }

            Title = "DEPANNAGE:" + ArticleCmdManager.GetArticleLibelleForID(IDArticleCmd);

            Button MyButtonBack = FindViewById<Button>(Resource.Id.BackButton);
            MyButtonBack.Text = "Retour";
            MyButtonBack.Click += MyButtonBack_Click;

            Button MyButtonAdd = FindViewById<Button>(Resource.Id.AjouterButton);
            MyButtonAdd.Text = "Ajouter";
            MyButtonAdd.Click += MyButtonAdd_Click;

            // Opens the soft keyboard on entry so the quantity can be typed at once.
            Window.SetSoftInputMode(SoftInput.StateVisible);
        }






        private void MyButtonAdd_Click(object sender, EventArgs e)
        {
            // Without an article mapped to the device there is nothing to save, so the click is
            // ignored.
            if (IDArticleCmd == null || IDArticleCmd=="")
            {
                return;
            }

            EditText MyTextQTE = FindViewById<EditText>(Resource.Id.OperationQteEditText);
            // An empty field, exactly "0" or text Int32.Parse cannot read is rejected; "00" or a
            // negative value passes.
            if (MyTextQTE.Text == "" || MyTextQTE.Text=="0" || !Int32.TryParse(MyTextQTE.Text, out _))
                {
                return;
                }

            EditText MyTextCommentaire = FindViewById<EditText>(Resource.Id.OperationCommentaireEditText);



            // The POS ID is looked up again from the device rather than kept from the list screen.
            String POSID = DeviceMappingManager.getPOSIDForDeviceStockCommander(DeviceID);
            // A non-empty ID is assumed numeric here. Int32.Parse throws if it is not.
            ArticleCmd articleCmd = ArticleCmdManager.GetArticleCmdForID(Int32.Parse(IDArticleCmd));


            // DateTime.Today carries only the date, with the time at midnight. The quantity was
            // already checked as parseable above.
            HISTORY_CmdDepannageArticles HCA = new HISTORY_CmdDepannageArticles(articleCmd, POSID, DateTime.Today, DeviceID, Int32.Parse(MyTextQTE.Text), MyTextCommentaire.Text);


            // The save result picks the branch. Success goes back to the previous screen.
            if (HCA.FnSaveToDB())
            {

                AlertDialog.Builder alert = new AlertDialog.Builder(this);

                alert.SetTitle("Demande Enregistrée : " + HCA.ToString());
                FnBackToMenu();

            }
            else
            {
                // On a failed save the user stays on this screen with the fields unchanged, so Add
                // can be pressed again.
                TextView txtErrorUpdate = FindViewById<TextView>(Resource.Id.ErrorTextView);
                txtErrorUpdate.Text = "ERREUR";
            }
        }

        private void MyButtonBack_Click(object sender, EventArgs e)
        {
            OnBackPressed();
        }

        private void FnBackToMenu()
        {
            OnBackPressed();
        }

    }
}
