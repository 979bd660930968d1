// Hand-written for what Xamarin generates from Resources/, with the values aapt gives.
namespace StockCommander;

public class Resource
{
    public class Id
    {
        public const int AjouterButton = 0x7f040006;
        public const int BackButton = 0x7f040003;
        public const int ErrorTextView = 0x7f040007;
        public const int NumOperationEditText = 0x7f040000;
        public const int OperationCommentaireEditText = 0x7f040005;
        public const int OperationQteEditText = 0x7f040004;
        public const int ValidationButton = 0x7f040002;
        public const int listView = 0x7f040001;
    }

    public class Layout
    {
        public const int AddCmdDepannage = 0x7f020000;
        public const int AddCmdDepannageQTE = 0x7f020001;
        public const int PrintCmdDepannage = 0x7f020002;
    }
}
