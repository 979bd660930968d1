/*
 * Lists the troubleshooting ("depannage") articles for the point of sale linked to this device and
 * lets the user narrow the list, pick an article or move on to printing. The device ID is resolved
 * to a POS ID once, in OnCreate, and then used for every article query. Picking an article does
 * not pass it in the intent. Instead it is stored against the device ID in DeviceMappingManager,
 * and AddCmdDepannageQTE reads it back from there.
 */
using Common.Resources.Common;
using Common.Resources.Managers;
using Common.Resources.Objects;
using Common.Resources.Services;
using Common.Resources.Sync;
using System;
using System.Collections.Generic;
using System.Linq;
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
    public class AddCmdDepannage : Activity
    {
        String DeviceID;
        String POSID;
        /// <summary>
        /// Holds the rows currently bound to the list view. Each load replaces it, so a click
        /// position always indexes the same list the adapter is showing.
        /// </summary>
        List<ArticleCmd> listItems;


        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.AddCmdDepannage);

            DeviceID = GetDeviceIDHelper.GetDeviceID(this.ContentResolver);
            // The device is mapped to its POS with a null article until the user picks one in
            // ListViewArticle_ItemClick.
            POSID = DeviceMappingManager.getPOSIDForDeviceStockCommander(DeviceID);
            DeviceMappingManager.MapDeviceToIDArticle(DeviceID, null, POSID);

            FnLoadArticles();

            Button MyButtonBack = FindViewById<Button>(Resource.Id.BackButton);
            MyButtonBack.Text = "Retour";
            MyButtonBack.Click += MyButtonBack_Click;

            Button MyButtonNext = FindViewById<Button>(Resource.Id.ValidationButton);
            MyButtonNext.Text = "VALIDER ET COMMANDER";
            MyButtonNext.Click += mybtValidate_Click;



            EditText InputSearch = FindViewById<EditText>(Resource.Id.NumOperationEditText);
            InputSearch.TextChanged += InputSearch_TextChanged;

            ListView listview = FindViewById<ListView>(Resource.Id.listView);
            listview.ItemClick += ListViewArticle_ItemClick;


        }

        private void mybtValidate_Click(object sender, EventArgs e)
        {
            // ReorderToFront brings an existing instance of the print activity to the front of the
            // task instead of creating another.
            var PrintCmdDepannageintent = new Intent(this, typeof(PrintCmdDepannage))
                .SetFlags(ActivityFlags.ReorderToFront);
            this.StartActivity(PrintCmdDepannageintent);
        }

        private void InputSearch_TextChanged(object sender, Android.Text.TextChangedEventArgs e)
        {
            // TextChanged fires on every edit, so each keystroke reruns the filtered query and
            // rebuilds the adapter.
            String filter = ((EditText)sender).Text;
            FnLoadArticlesWithFilter(filter);
        }

        private void MyButtonBack_Click(object sender, EventArgs e)
        {
            FnBackToMenu();
        }

        private void FnBackToMenu()
        {
            OnBackPressed();
        }

        private void FnLoadArticlesWithFilter(String filter)
        {
            var lstView = FindViewById<ListView>(Resource.Id.listView);

            // Assigning listItems here, and not only building the adapter, keeps item clicks
            // aligned with the filtered rows.
            listItems = ArticleCmdManager.GetFilteredListArticleDepannageAsObjectsCmdForPOS(POSID, filter);

            var adapter = new ArrayAdapter<ArticleCmd>(this, Android.Resource.Layout.SimpleListItem1, listItems);
            lstView.Adapter = adapter;

        }

        /************************************
        *****LOADING ARTICLES IN LIST VIEW***
        ************************************/
        private void FnLoadArticles()
        {
            var lstView = FindViewById<ListView>(Resource.Id.listView);

            // The unfiltered list shown on entry, before any search text is typed.
            listItems = ArticleCmdManager.GetListArticleDepannageAsObjectsCmdForPOS(POSID);
                       
            var adapter = new ArrayAdapter<ArticleCmd>(this, Android.Resource.Layout.SimpleListItem1, listItems);
            lstView.Adapter = adapter;
        }

        /************************************
        *****ON ARTICLE SELECTED*************
        ************************************/
        private void ListViewArticle_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // The position is an index into the last loaded list. For example, position 2 after a
            // filter returns the third article of that filtered result.
            ArticleCmd a = listItems.ElementAt(e.Position);
            
            // Stores the chosen article's database ID against this device. The quantity activity
            // reads it back through getArticleCmdIDForDevice.
            DeviceMappingManager.MapDeviceToIDArticle(DeviceID, a.GetDBID(), POSID);
            

            var AddCmdDepannageQTEintent = new Intent(this, typeof(AddCmdDepannageQTE))
                .SetFlags(ActivityFlags.ReorderToFront);
            this.StartActivity(AddCmdDepannageQTEintent);            
        }
    }
}
