/*
 * Shows today's emergency requests for the point of sale mapped to this device, found through the
 * device ID. A button returns to the previous screen.
 */
using Common.Resources.Common;
using Common.Resources.Managers;
using Common.Resources.Objects;
using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;

namespace StockCommander
{
    /// <summary>
    /// The emergency order: today's requests of this device's point of sale.
    /// </summary>
    [Activity(Label = "COMMANDE DEPANNAGE", ScreenOrientation = ScreenOrientation.Portrait)]
    public class PrintCmdDepannage : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.PrintCmdDepannage);

            // Runs after SetContentView, because the list view only exists once the layout is
            // loaded.
            FnLoadCmdDepannage();

            Button MyButtonBack = FindViewById<Button>(Resource.Id.BackButton);
            MyButtonBack.Text = "Retour";
            MyButtonBack.Click += (sender, e) => OnBackPressed();
        }

        private void FnLoadCmdDepannage()
        {
            // An unmapped device gives a null POSID, which matches no request, so the list is
            // empty.
            String POSID = DeviceMappingManager.getPOSIDForDeviceStockCommander(GetDeviceIDHelper.GetDeviceID(this.ContentResolver));
            FindViewById<ListView>(Resource.Id.listView).Adapter = new ArrayAdapter<HISTORY_CmdDepannageArticles>(this,
                Android.Resource.Layout.SimpleListItem1, ArticleCmdManager.GetListCmdDepannageAsObjectsForPOS(POSID, DateTime.Today));
        }
    }
}
