/*
 * Maps a SwapType to a new swap item, SwapArticle for articles and SwapMenu for menus, and throws
 * NotSupportedException for any other value.
 */
using System;

namespace QUAVORIX.Admin.StandardForms.SwapManager
{
    public class SwapFactory
    {
        public ISwapItem GetInstance(SwapType swapType)
        {
            switch (swapType)
            {
                case SwapType.Article:
                    return new SwapArticle();
                case SwapType.Menu:
                    return new SwapMenu();
                default:
                    throw new NotSupportedException();
            }
        }
    }
}
