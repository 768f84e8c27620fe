using UnityEngine;

namespace Game6
{
    /// <summary>
    /// The bank page used where LoginManager.IsBankRequireRule: a portrait page, turned a quarter
    /// when it opens on a landscape screen.
    /// </summary>
    public class UIBankPageForVertical : UIBankPage
    {
        public void OpenBankPage(bool showRoom, bool showMask, string roomId, bool landscape)
        {
            OpenBankPage(showRoom, showMask, roomId);
            transform.localEulerAngles = new Vector3(0f, 0f, landscape ? 90f : 0f);
        }
    }
}
