/*
 * Grid arithmetic for pages of xMax columns by yMax rows, turning item counts and indexes into
 * page numbers, cell positions and cell sizes. Only the two dimensions are shared state.
 */
using System;
using System.Drawing;

namespace QUAVORIX.FrontEnd.UserInterface
{
    class SplitFormHelper
    {
        public int xMax;
        public int yMax;

        public SplitFormHelper(int xMax, int yMax)
        {
            this.xMax = xMax;
            this.yMax = yMax;
        }

        /// <summary>
        /// Treats the index as 1-based. With 3x2 there are 6 per page, so 6 gives page 1 and 7
        /// gives page 2.
        /// </summary>
        public int Page(int selectedIndex)
        {
            int selected = selectedIndex;
            int page = 1;
            while (selected > xMax * yMax)
            {
                selected -= xMax * yMax;
                page++;
            }
            return page;
        }

        /// <summary>
        /// Places the last of transactionCount items. With 3x2 and a count of 8, index 7 gives row
        /// 2 and column 1, so the result is (1,0) on page 2.
        /// </summary>
        public Point Next(int transactionCount, out int page)
        {
            int next = transactionCount - 1;
            int mod;
            int row = Math.DivRem(next, xMax, out mod);

            int pg = 1;
            while (row >= yMax)
            {
                row -= yMax;
                pg++;
            }

            page = pg;

            return new Point(mod, row);
        }

        /// <summary>
        /// Row count is ceil((count-1)/xMax), capped at yMax. For example, 3 columns and a count of
        /// 5 give 2 rows, and a count of 1 or less returns 0.
        /// </summary>
        public int Height(int transactionCount, int maxHeight)
        {
            int height = 0;
            int mod = transactionCount - 1;
            while (mod > 0)
            {
                mod -= xMax;
                height++;
            }
            if (height > yMax)
            {
                height = yMax;
            }
            if (height == 0)
            {
                return 0;
            }
            return (maxHeight / height);
        }

        /// <summary>
        /// Divides by that uncapped row count plus one, e.g. 3 columns and a count of 5 give
        /// maxWidth/3.
        /// </summary>
        public int Width(int transactionCount, int maxWidth)
        {
            int height = 0;
            int mod = transactionCount - 1;
            while (mod > 0)
            {
                mod -= xMax;
                height++;
            }
            return maxWidth / (height + 1);
        }
    }
}
