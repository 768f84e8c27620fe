/*
 * Acts both as the switcher among four data pages and as the base type those pages derive from.
 * MyStart or InitPages finds the page components among the children and closes them all, which
 * leaves CurShowingPage null. From then on CurShowingPage tracks the single page opened through
 * these methods. ShowDataPage and SwitchPage close the current page before showing the requested
 * one, while the guarded openers act only when nothing is open. enDataPageType routes incoming
 * data to one page, and the query members compare CurShowingPage against the stored page
 * references.
 */
using UnityEngine;

namespace Game7
{
    public class UIGame7DataBase : MonoBehaviour
    {
        /// <summary>
        /// Picks one of the four stored page references in the routing switches below.
        /// </summary>
        public enum enDataPageType
        {
            Payout,
            Statistic,
            History,
            Limit
        }
        private UIGame7DataPayout mDataPayout;
        private UIGame7DataStatistic mDataStatistic;
        private UIGame7DataHistory mDataHistory;
        /// <summary>
        /// The Limit page has the payout page type; it is the second UIGame7DataPayout found under
        /// this object.
        /// </summary>
        private UIGame7DataPayout mDataLimit;

        /// <summary>
        /// The page currently shown, or null when none is; the openers check or replace it and the
        /// close-all methods reset it.
        /// </summary>
        private UIGame7DataBase CurShowingPage;

        /// <summary>
        /// Forwards data to the page matching pageType, and a value outside the four cases is
        /// ignored. The page fields must already be filled by MyStart or InitPages.
        /// </summary>
        public void ApplyPageData(UIGame7DataBase.enDataPageType pageType, object data)
        {
            switch (pageType)
            {
                case enDataPageType.Payout:
                    mDataPayout.SetData(data);
                    break;
                case enDataPageType.Statistic:
                    mDataStatistic.SetData(data);
                    break;
                case enDataPageType.History:
                    mDataHistory.SetData(data);
                    break;
                case enDataPageType.Limit:
                    mDataLimit.SetData(data);
                    break;
            }
        }

        public bool CurPageIsHistory
        {
            // This compares references. Before the page fields are set both sides are null, so it
            // also reads true then.
            get { return CurShowingPage == mDataHistory; }
        }

        public void MyStart()
        {
            // These lookups must run while the pages are still active, because these calls skip
            // inactive objects by default. The Close calls below therefore have to come after
            // them.
            mDataPayout = GetComponentInChildren<UIGame7DataPayout>();
            mDataStatistic = GetComponentInChildren<UIGame7DataStatistic>();
            mDataHistory = GetComponentInChildren<UIGame7DataHistory>();
            // Index 1 takes the second payout component in depth-first order, so the hierarchy
            // must hold at least two, and with only one this throws.
            mDataLimit = GetComponentsInChildren<UIGame7DataPayout>()[1];
            mDataStatistic.Init();

            // All pages start hidden and CurShowingPage stays null, so the guarded openers can
            // act.
            mDataPayout.Close();
            mDataStatistic.Close();
            mDataHistory.Close();
            mDataLimit.Close();
        }

        public void ClearData()
        {
            mDataHistory.ClearData();
        }

        public bool TryOpenPage(UIGame7DataBase.enDataPageType pageType)
        {
            // Opens without toggling, and only when nothing is shown. Otherwise it returns false
            // and leaves the current page as it is.
            if (CurShowingPage == null)
            {
                ShowDataPage(pageType, false);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Hides this page's whole GameObject; the switcher calls it on the page objects it holds.
        /// </summary>
        private void Close()
        {
            gameObject.SetActive(false);
        }

        public bool CurIsHistoryPageOpen()
        {
            return CurShowingPage == mDataHistory;
        }

        private void OnDestroy()
        {
            mDataPayout = null;
            mDataStatistic = null;
            mDataHistory = null;
            mDataLimit = null;
            CurShowingPage = null;
        }

        public bool CurIsStatisticPageOpen()
        {
            return CurShowingPage == mDataStatistic;
        }

        public bool IsHistoryOpen()
        {
            return CurShowingPage == mDataHistory;
        }

        public void ClearHistoryData()
        {
            mDataHistory.ClearData();
        }

        public void CloseAllPage()
        {
            // Clears the tracked page first and then closes all four pages, whether or not each
            // was open.
            CurShowingPage = null;
            mDataHistory.Close();
            mDataStatistic.Close();
            mDataPayout.Close();
            mDataLimit.Close();
        }

        private void ReleasePages()
        {
            mDataPayout = null;
            mDataStatistic = null;
            mDataHistory = null;
            mDataLimit = null;
            CurShowingPage = null;
        }

        /// <summary>
        /// Repeats the lookup and close sequence of MyStart, so it has the same need for the pages
        /// to be active when it runs.
        /// </summary>
        public void InitPages()
        {
            mDataPayout = GetComponentInChildren<UIGame7DataPayout>();
            mDataStatistic = GetComponentInChildren<UIGame7DataStatistic>();
            mDataHistory = GetComponentInChildren<UIGame7DataHistory>();
            mDataLimit = GetComponentsInChildren<UIGame7DataPayout>()[1];
            mDataStatistic.Init();

            mDataPayout.Close();
            mDataStatistic.Close();
            mDataHistory.Close();
            mDataLimit.Close();
        }

        public void OpenPayoutPage()
        {
            if (CurShowingPage == null)
            {
                // Payout opens only during the betting status. At any other status, or with a page
                // already open, nothing happens.
                if (UIGame7Root.Instance.GetCurScenceStatus() == enGameStatus.OnBetting)
                {
                    CurShowingPage = mDataPayout;
                    CurShowingPage.Show();
                }
            }
        }

        private void Show()
        {
            gameObject.SetActive(true);
        }

        /// <summary>
        /// Same guarded, non-toggling open as TryOpenPage.
        /// </summary>
        public bool SpecialOpen(enDataPageType pageType)
        {
            if (CurShowingPage == null)
            {
                ShowDataPage(pageType, false);
                return true;
            }

            return false;
        }

        public void HideAllPages()
        {
            // Same reset-then-close-all sequence as CloseAllPage.
            CurShowingPage = null;
            mDataHistory.Close();
            mDataStatistic.Close();
            mDataPayout.Close();
            mDataLimit.Close();
        }

        public bool IsShowingHistory
        {
            get { return CurShowingPage == mDataHistory; }
        }

        public void SetData(enDataPageType pageType, object data)
        {
            switch (pageType)
            {
                case enDataPageType.Payout:
                    mDataPayout.SetData(data);
                    break;
                case enDataPageType.Statistic:
                    mDataStatistic.SetData(data);
                    break;
                case enDataPageType.History:
                    mDataHistory.SetData(data);
                    break;
                case enDataPageType.Limit:
                    mDataLimit.SetData(data);
                    break;
            }
        }

        /// <summary>
        /// Same close-select-toggle sequence as ShowDataPage.
        /// </summary>
        public bool SwitchPage(UIGame7DataBase.enDataPageType pageType, bool toggle)
        {
            UIGame7DataBase page = null;
            if (CurShowingPage != null)
            {
                CurShowingPage.Close();
            }
            switch (pageType)
            {
                case enDataPageType.Payout:
                    page = mDataPayout;
                    break;
                case enDataPageType.Statistic:
                    page = mDataStatistic;
                    break;
                case enDataPageType.History:
                    page = mDataHistory;
                    break;
                case enDataPageType.Limit:
                    page = mDataLimit;
                    break;
            }
            if (toggle)
            {
                if (CurShowingPage != page)
                {
                    CurShowingPage = page;
                }
                else
                {
                    CurShowingPage = null;
                    return false;
                }
            }
            else
            {
                CurShowingPage = page;
            }
            CurShowingPage.Show();
            return true;
        }

        public bool IsStatisticOpen()
        {
            return CurShowingPage == mDataStatistic;
        }

        private void ShowSelf()
        {
            gameObject.SetActive(true);
        }

        public void OpenDefaultPage()
        {
            // Same betting-status guard as OpenPayoutPage, and the default page is Payout.
            if (CurShowingPage == null)
            {
                if (UIGame7Root.Instance.GetCurScenceStatus() == enGameStatus.OnBetting)
                {
                    CurShowingPage = mDataPayout;
                    CurShowingPage.Show();
                }
            }
        }

        /// <summary>
        /// Closes the current page first, then selects the requested one. With toggle set, asking
        /// for the page that was already open leaves it closed, clears the tracking and returns
        /// false. For example, with History open, ShowDataPage(History, true) hides History and
        /// returns false, while ShowDataPage(Statistic, true) hides History, shows Statistic and
        /// returns true. Without toggle, the requested page is shown again even if it was the
        /// current one.
        /// </summary>
        public bool ShowDataPage(enDataPageType pageType, bool toggle)
        {
            UIGame7DataBase page = null;
            if (CurShowingPage != null)
            {
                // Closing before the comparison means the toggle-off branch needs no close of its
                // own.
                CurShowingPage.Close();
            }
            switch (pageType)
            {
                case enDataPageType.Payout:
                    page = mDataPayout;
                    break;
                case enDataPageType.Statistic:
                    page = mDataStatistic;
                    break;
                case enDataPageType.History:
                    page = mDataHistory;
                    break;
                case enDataPageType.Limit:
                    page = mDataLimit;
                    break;
            }
            if (toggle)
            {
                if (CurShowingPage != page)
                {
                    CurShowingPage = page;
                }
                else
                {
                    // Toggle-off case: the page was already closed above, so only the tracking is
                    // cleared.
                    CurShowingPage = null;
                    return false;
                }
            }
            else
            {
                CurShowingPage = page;
            }
            CurShowingPage.Show();
            return true;
        }

        private void HideSelf()
        {
            gameObject.SetActive(false);
        }
    }
}
