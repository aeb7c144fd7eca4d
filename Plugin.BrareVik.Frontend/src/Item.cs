using System;
using System.Windows.Forms;
using System.Collections.Generic;

using QUAVORIX.Debug;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.FrontEnd.UserInterface.Controls;


namespace Plugin.BrareVik.Frontend
{
    internal class Item : IComparable
    {
        public int ID;
        public string Code;
        public string Description;
        public decimal Quantity;
        public decimal? Price;
        public bool Selected;
        public bool Selectable;

        /// <summary>
        /// Defaults are quantity 1, price 0 and selectable.
        /// </summary>
        public Item(int id)
        {
            this.Quantity = 1;
            this.Price = new decimal?(new decimal());
            this.Selectable = true;
            this.ID = id;
        }

        /// <summary>
        /// The defaults set first are then overwritten by the arguments, except Selectable which
        /// stays true.
        /// </summary>
        public Item(int id, string code, string description, decimal quantity, decimal price, bool selected)
        {
            this.Quantity = 1;
            this.Price = new decimal?(new decimal());
            this.Selectable = true;
            this.ID = id;
            this.Code = code;
            this.Description = description;
            this.Quantity = quantity;
            this.Selected = selected;
            this.Price = new decimal?(price);
        }

        /// <summary>
        /// Orders by ID only; the subtraction can overflow for IDs far apart in sign, giving the
        /// wrong order.
        /// </summary>
        public int CompareTo(object obj)
        {
            return this.ID - ((Item)obj).ID;
        }
    }

    internal class Article : Item
    {
        public long OriginalTransItemID;

        public Article(int id) : base(id)
        {
        }

        public Article(int id, string code, string description, decimal quantity, decimal price, bool selected, long originalTransItemID) : base(id, code, description, quantity, price, selected)
        {
            this.OriginalTransItemID = originalTransItemID;
        }
    }

    internal class Menu : Item 
    {
        /// <summary>
        /// All three dictionaries are keyed by menu line number and are filled together by
        /// AddLineItem, so a line present in one is present in all.
        /// </summary>
        public Dictionary<int, List<int>> articleIDsPerLines;

        public Dictionary<int, int> maxQuantitiesPerLines;

        public Dictionary<int, int> minQuantitiesPerLines;

        public Menu(int id) : base(id)
        {
            this.articleIDsPerLines = new Dictionary<int, List<int>>();
            this.maxQuantitiesPerLines = new Dictionary<int, int>();
            this.minQuantitiesPerLines = new Dictionary<int, int>();
        }

        public Menu(int id, string code, string description, decimal price) : base(id, code, description, 1, price, false)
        {
            this.articleIDsPerLines = new Dictionary<int, List<int>>();
            this.maxQuantitiesPerLines = new Dictionary<int, int>();
            this.minQuantitiesPerLines = new Dictionary<int, int>();
        }

        /// <summary>
        /// Only the first call for a line records its max and min quantities; later calls for that
        /// line just add article IDs not already listed.
        /// </summary>
        public void AddLineItem(int lineNum, int maxQuantity, int minQuantity, int articleID)
        {
            List<int> lineItems;
            if (this.articleIDsPerLines.ContainsKey(lineNum))
            {
                this.articleIDsPerLines.TryGetValue(lineNum, out lineItems);
                if (!lineItems.Contains(articleID))
                {
                    lineItems.Add(articleID);
                }
            }
            else
            {
                lineItems = new List<int>();
                lineItems.Add(articleID);

                this.articleIDsPerLines.Add(lineNum, lineItems);
                this.maxQuantitiesPerLines.Add(lineNum, maxQuantity);
                this.minQuantitiesPerLines.Add(lineNum, minQuantity);
            }
        }

        // Max quantity is no longer a single value, it depends on how many lines the menu has and on the max quantity per line:
        // e.g.: Max 3 items for starter, Max 1 for course, Max 1 for dessert -> max total quantity: 5
        public int GetMaxItems()
        {
            int totalMax = 0;

            foreach (int maxQuantityPerLine in this.maxQuantitiesPerLines.Values)
            {
                totalMax += maxQuantityPerLine;
            }

            return totalMax;
        }
    }

    class ArticleMenuAssociation : IComparable
    {
        readonly List<int> menuIDs;
        public int ID;

        public List<int> MenuIDs
        {
            get { return menuIDs; }
        }

        public ArticleMenuAssociation(int id, List<int> menus)
        {
            ID = id;
            menuIDs = menus;
        }

        public ArticleMenuAssociation(int id, int menuID)
        {
            ID = id;
            menuIDs = new List<int>();
            menuIDs.Add(menuID);
        }

        public void Merge(ArticleMenuAssociation item)
        {
            foreach (var curMenuID in item.menuIDs)
            {
                if (!menuIDs.Contains(curMenuID))
                    menuIDs.Add(curMenuID);
            }
        }

        /// <summary>
        /// A null source means no filtering and returns this object's own list, not a copy, so
        /// callers changing the result change this association; an empty source gives an empty
        /// result.
        /// </summary>
        public List<int> GetMenuIDsIntersection(List<int> sourceMenuIDs)
        {

            List<int> menuIDsIntersection = new List<int>();
            if (sourceMenuIDs == null)
                return menuIDs;
            if (sourceMenuIDs.Count == 0)
                return menuIDsIntersection;
            
            List<int> menuIDsSmaller, menuIDsBigger;

            // Loops over the shorter list and looks up in the longer one; the result keeps the
            // order of the shorter list.
            if (this.menuIDs.Count < sourceMenuIDs.Count)
            {
                menuIDsSmaller = this.menuIDs;
                menuIDsBigger = sourceMenuIDs;
            }
            else
            {
                menuIDsSmaller = sourceMenuIDs;
                menuIDsBigger = this.menuIDs;
            }

            foreach (int curMenuID in menuIDsSmaller)
            {
                if (menuIDsBigger.Contains(curMenuID))
                    menuIDsIntersection.Add(curMenuID);
            }

            return menuIDsIntersection;
        }

        /// <summary>
        /// Orders by ID only; the subtraction can overflow for IDs far apart in sign.
        /// </summary>
        public int CompareTo(object obj)
        {
            return ID - ((ArticleMenuAssociation)obj).ID;
        }
    }

    [DbTable("restauration_fr_parameters")]
    public class DbRestaurationFRParameters : LocalDBClassBase
    {
        [DbField("id")] public int ID;
        [DbField("move_amount_article_id")] public int MoveAmountArticleID;
        [DbField("basket_visualization_type")] public int BasketVisualizationType;
        [DbField("features_comment_id")]  public int ArticleFeatureCommentId;
        [DbField("rep_articles_filter")] public string TillReportArticlesFilter;
        [DbField("services_statistics")] public bool AddServicesStatistics;

        public bool OverrideMessageNotAllowedFunction { get; set; }
        public bool AskToChangeNoCourse { get; set; }
    }

    [DbTable("rest_fr_shop_services")]
    public class DbShopService : QUAVORIX.Core.DataClasses.LocalDBClassBase
    {
        [QUAVORIX.Core.DataClasses.DbFieldAttribute("ID")]
        public int ID;

        [QUAVORIX.Core.DataClasses.DbFieldAttribute("shop_id")]
        public int DbShopId;

        [QUAVORIX.Core.DataClasses.DbFieldAttribute("service_tag")]
        public int DbServiceTag;

        [QUAVORIX.Core.DataClasses.DbFieldAttribute("description")]
        public string DbServiceDescription;

        [QUAVORIX.Core.DataClasses.DbFieldAttribute("is_active")]
        public int DbIsActive;

        [QUAVORIX.Core.DataClasses.DbFieldAttribute("is_available")]
        public int DbIsAvailable;
    }

    [DbTable("restauration_fr_services")]
    public class DbServiceClosing : QUAVORIX.Core.DataClasses.LocalDBClassBase
    {
        [QUAVORIX.Core.DataClasses.DbFieldAttribute("ID")]
        public int ID;

        [QUAVORIX.Core.DataClasses.DbFieldAttribute("shop_id")]
        public int DbShopId;

        [QUAVORIX.Core.DataClasses.DbFieldAttribute("closing_till_id")]
        public int DbClosingTillId;

        [QUAVORIX.Core.DataClasses.DbFieldAttribute("reporting_till_id")]
        public int DbReportingTillId;

        [QUAVORIX.Core.DataClasses.DbFieldAttribute("operator_id")]
        public int DbOperatorId;

        [QUAVORIX.Core.DataClasses.DbFieldAttribute("service_tag")]
        public int DbServiceTag;

        [QUAVORIX.Core.DataClasses.DbFieldAttribute("bookkeeping_date")]
        public DateTime DbBookkeepingDate;

        [QUAVORIX.Core.DataClasses.DbFieldAttribute("solar_date")]
        public DateTime DbSolarDate;

        [QUAVORIX.Core.DataClasses.DbFieldAttribute("online_closing")]
        public int DbOnlineClosing;
    }
}
