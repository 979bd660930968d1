// Written by hand for what Xamarin generates from Resources/: the names the screens use.
namespace StockCommander;

public class Resource
{
    public class Id
    {
        public const int AjouterButton = 0x7f050000;
        public const int BackButton = 0x7f050001;
        public const int ErrorTextView = 0x7f050002;
        public const int NumOperationEditText = 0x7f050003;
        public const int OperationCommentaireEditText = 0x7f050004;
        public const int OperationQteEditText = 0x7f050005;
        public const int ValidationButton = 0x7f050006;
        public const int listView = 0x7f050007;
    }

    public class Layout
    {
        public const int AddCmdDepannage = 0x7f030000;
        public const int AddCmdDepannageQTE = 0x7f030001;
        public const int PrintCmdDepannage = 0x7f030002;
    }
}
