/*
 * Holds the Quran reader's current position and view state: sura, aya, recitation, reciter and
 * division ids starting at 1, the mushaf and its last page, and the page size. SetMoshafLastPage
 * sets the last page from a mushaf id. WidthHightQuranPage sizes the page from the main window.
 */
using System.Windows;

namespace MelroBex.Models
{
    public class QuranSetting
    {
        public long SuraID { get; set; } = 1;
        public long AyaID { get; set; } = 1;
        public long RewayID { get; set; } = 10;
        public long ReciterID { get; set; } = 1;
        public long QuarterID { get; set; } = 1;
        public long HizbID { get; set; } = 1;
        public long PartID { get; set; } = 1;
        public long langaugeID { get; set; } = 1;
        public long AyahSelect { get; set; } = 1;
        /// <summary>
        /// The default of 604 matches what SetMoshafLastPage gives most of the mushaf ids it lists.
        /// </summary>
        public long MoshafLastPage { get; set; } = 604;
        public long MoshafID { get; set; }
        public long PageID { get; set; }
        public long Width { get; set; }
        public long Hight { get; set; }
        public long SliderZoom { get; set; }
        public bool IsPageRightActive = true;

        /// <summary>
        /// Ids 11, 12 and 19, 17 and 21 map to 559, 521, 610 and 826 respectively; the other listed
        /// ids map to 604, and an unlisted id such as 5 leaves the current value unchanged.
        /// </summary>
        public void SetMoshafLastPage(long moshafID)
        {
            if (moshafID == 1)
            {
                this.MoshafLastPage = 604;
            }
            else if (moshafID == 2)
            {
                this.MoshafLastPage = 604;
            }
            else if (moshafID == 3)
            {
                this.MoshafLastPage = 604;
            }
            else if (moshafID == 4)
            {
                this.MoshafLastPage = 604;
            }
            else if (moshafID == 9)
            {
                this.MoshafLastPage = 604;
            }
            else if (moshafID == 11)
            {
                this.MoshafLastPage = 559;
            }
            else if (moshafID == 12)
            {
                this.MoshafLastPage = 521;
            }
            else if (moshafID == 13)
            {
                this.MoshafLastPage = 604;
            }
            else if (moshafID == 14)
            {
                this.MoshafLastPage = 604;
            }
            else if (moshafID == 15)
            {
                this.MoshafLastPage = 604;
            }
            else if (moshafID == 16)
            {
                this.MoshafLastPage = 604;
            }
            else if (moshafID == 17)
            {
                this.MoshafLastPage = 610;
            }
            else if (moshafID == 18)
            {
                this.MoshafLastPage = 604;
            }
            else if (moshafID == 19)
            {
                this.MoshafLastPage = 521;
            }
            else if (moshafID == 20)
            {
                this.MoshafLastPage = 604;
            }
            else if (moshafID == 21)
            {
                this.MoshafLastPage = 826;
            }
            else if (moshafID == 22)
            {
                this.MoshafLastPage = 604;
            }

        }

        public void WidthHightQuranPage()
        {
            // Application.Current.MainWindow must exist here, and only 72% of its height is
            // available to the page.
            var width = Application.Current.MainWindow.ActualWidth;
            var hight = Application.Current.MainWindow.ActualHeight * 0.72;

            double pdfWidth = 3;
            double pdfHight = 5;
            // Width and height grow from 3x5 in steps of 2 and 3 while both stay below the limits,
            // for at most 999 steps. For example, an 800x1000 window gives a height limit of 720,
            // and growth stops after 239 steps at 481x722, so the height can pass the limit by up
            // to 3.
            for (int i = 1; i < 1000; i++)
            {
                if (pdfWidth < width && pdfHight < hight)
                {
                    pdfWidth += 2;
                    pdfHight += 3;
                }
            }
            this.Width = (long)pdfWidth;
            this.Hight = (long)pdfHight;
        }
    }
}
