namespace Game6
{
    /// <summary>
    /// The bank page of the normal live app (other than on Windows).
    /// </summary>
    public class UIBankWlunixPage : UIBankPage
    {
        protected override string PageName
        {
            get { return GameCommon.GetWlunixBankPageName(); }
        }
    }
}
