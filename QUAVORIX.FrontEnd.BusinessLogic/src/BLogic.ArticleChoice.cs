/*
 * Lets an operator pick articles and menus from choice lists. It covers a description search, a
 * dietary filter dialog that adds matching articles and menus to a transaction, and code lookups
 * that can ask the operator to choose when one code matches several articles. ChooseArticle first
 * calls CreateChoiceListHeader, which gets column widths from CreateColumns and decides between a
 * grid and plain text; PopulateChoiceList then fills the rows using those same widths and that
 * mode. Each dialog disables the barcode reader (and, in the dietary flow, the card readers)
 * before it opens and re-enables it in a finally block, so the devices come back even when an
 * exception is thrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters.Repositories;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Translation;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
  /// <summary>
  /// This class provides the backend functions for the frontend
  /// </summary>
  public partial class BLogic : MarshalByRefObject, IDisposable, IArticleLogic, IBarcodeLogic, ITransactionLogic, IVersionRepository
  {
    /// <summary>
    /// Returns the code of the article the operator picks among the description search results. It
    /// returns null when the search is aborted, nothing matches or no article is chosen. Only a
    /// showArticlePrice value of 1 shows prices; any other value hides them.
    /// </summary>
    public string ShowArticleChoiceListAndGetArticleCode(string description, int searchType, int showArticlePrice, out bool isAborted)
    {
      string myArticleCode = null;
      isAborted = false;

      try
      {
        // The "Please wait" warning stays up during the search and is closed in the finally block
        // whatever the outcome.
        WarningInformation(Trl.T("Please wait"));

        // Get Articles by standard search option
        DbArticle[] articles = DB.GetArticlesByDescription(description, searchType, true, out isAborted);

        // On an abort, no message or list is shown, and isAborted is passed back to the caller as
        // set by the search.
        if (!isAborted)
        {
          if (articles.Length == 0)
          {
            MsgWarning(Trl.T("No article found"), int.MaxValue);
          }
          else
          {
            ChooseArticle(articles, showArticlePrice == 1, false, out myArticleCode);
          }
        }
      }
      finally
      {
        WarningClose(false);
      }
      return myArticleCode;
    }

    
    #region ItemsByDietary
    /// <summary>
    /// Runs a two-step dialog. First a multi-select list of dietary attributes grouped under "With
    /// these" and "Without these" headers; the selected IDs are split into properties and
    /// allergens. FillItemsByDietaryList then builds the list of matching items, and the chosen
    /// articles and menus are added to the transaction. A null transaction returns before any
    /// device is touched.
    /// </summary>
    private void ProcessSearchItemsByDietary(Transaction transaction)
    {
      if (null == transaction) return;
      try
      {
        // Both readers stay off for the whole dialog and are re-enabled in the finally block at
        // the end of the method.
        CoordinEvent(BLogicEvents.BarcodeReaderCommand, BarcodeReaderCommand.Disable, null);
        CoordinEvent(BLogicEvents.DisableCardReaders, null, null);
        var itemChoice = new ChoiceListParameters(Trl.T("Choose the dietary filters desired"), false, "ProcessSearchItemsByDietaryChooseFilter")
        {
          HeightPercent = 180,
          MultiSelect = true
        };

        // Selects every custom attribute whose category is the dietary properties or dietary
        // allergens category in system_parameters. Names and category texts come in the current
        // language, then the system language, then the untranslated column, via COALESCE over the
        // two language joins ({0} is the current language ID, {1} the system one).
        var sqlString = string.Format("SELECT DISTINCT (ca.id), cac.id category_id, cac.code category_code, ca.attribute_type, " +
                                      "COALESCE(lcal.description, lcam.description, ca.attribute_name) AS attribute_name, " +
                                      "COALESCE(lal.description, lel.description, cac.description) AS category_desc " +
                                      "FROM custom_attributes ca " +
                                      "INNER JOIN custom_attr_categories cac ON(cac.id = ca.category_id) " +
                                      "LEFT JOIN lan_custom_attr_categories lal ON (lal.field_name = 'DESCRIPTION' AND lal.language_id = {0} AND lal.parent_id = cac.id) " +
                                      "LEFT JOIN lan_custom_attr_categories lel ON (lel.field_name = 'DESCRIPTION' AND lel.language_id = {1} AND lel.parent_id = cac.id) " +
                                      "LEFT JOIN lan_custom_attributes lcal ON (lcal.field_name = 'ATTRIBUTE_NAME' AND lcal.language_id = {0} AND lcal.parent_id = ca.id) " +
                                      "LEFT JOIN lan_custom_attributes lcam ON (lcam.field_name = 'ATTRIBUTE_NAME' AND lcam.language_id = {1} AND lcam.parent_id = ca.id) " +
                                      "WHERE (EXISTS(SELECT * FROM system_parameters WHERE dietary_properties_id = cac.id) " +
                                      "OR EXISTS(SELECT * FROM system_parameters WHERE dietary_allergens_id = cac.id)) " +
                                      "ORDER BY ca.id ASC", Trl.CurrentLanguageID, Trl.SystemLanguageID);

        var attributes = LocalDBClassBase.ConvertDataTable<DbCustomAttribute>(DB.ExecuteDataTable(sqlString)).ToList();
        var hasProperties = false;
        // The first attribute of the properties category also writes the group header: a strikeout
        // line, a caption carrying the category ID, and another strikeout line. Headers pass false
        // as the third argument and attribute rows pass true.
        foreach (var attribute in attributes.Where(attribute => attribute.CategoryID == DB.SystemParameters.DietaryPropertiesId))
        {
          if (!hasProperties)
          {
            hasProperties = true;
            itemChoice.AddItem("*StrikeoutLine*");
            itemChoice.AddItem(Trl.T("With these ") + attribute.CategoryDescription, attribute.CategoryID, false);
            itemChoice.AddItem("*StrikeoutLine*");
          }
          itemChoice.AddItem("   " + attribute.Name, attribute.ID, true);
        }
        // The flag is reset so that the allergens group writes its own header before its first
        // attribute.
        hasProperties = false;
        foreach (var attribute in attributes.Where(attribute => attribute.CategoryID == DB.SystemParameters.DietaryAllergensId))
        {
          if (!hasProperties)
          {
            hasProperties = true;
            itemChoice.AddItem("*StrikeoutLine*");
            itemChoice.AddItem(Trl.T("Without these ") + attribute.CategoryDescription, attribute.CategoryID, false);
            itemChoice.AddItem("*StrikeoutLine*");
          }
          itemChoice.AddItem("   " + attribute.Name, attribute.ID, true);
        }
        Trace.Trc("Open dietary choice list");
        object attributeSelected = ChoiceList(itemChoice);
        var propertiesSelected = new List<int>();
        var allergensSelected = new List<int>();
        // A multi-select result arrives as an object array. A null, non-array or empty result
        // leaves both lists empty, which ends in the "Select at least one filter" message.
        if (null != attributeSelected && attributeSelected is object[] && (attributeSelected as object[]).Length > 0)
        {
          // Each element is cast to int, so a non-int element throws InvalidCastException, which
          // the outer catch logs. IDs matching no attribute of either dietary category are
          // dropped.
          foreach (int itemID in ((object[])attributeSelected))
          {
            foreach (var attribute in attributes.Where(attribute => attribute.CategoryID == DB.SystemParameters.DietaryPropertiesId))
            {
              if (attribute.ID == itemID)
              {
                propertiesSelected.Add(attribute.ID);
              }
            }
            foreach (var attribute in attributes.Where(attribute => attribute.CategoryID == DB.SystemParameters.DietaryAllergensId))
            {
              if (attribute.ID == itemID)
              {
                allergensSelected.Add(attribute.ID);
              }
            }
          }
        }
        // At least one property or allergen must be chosen before any item search runs.
        if (propertiesSelected.Count > 0 || allergensSelected.Count > 0)
        {
          var itemList = new ChoiceListParameters(Trl.T("Items found"), false, "GenerateItemInfoListItemsFound")
          {
            HeightPercent = 180,
            Printable = true,
            MultiSelect = true
          };

          WarningInformation(Trl.T("Search for items in progress, please wait!"));
          try
          {
            // The progress warning is closed in finally, so it also disappears if filling throws.
            FillItemsByDietaryList(itemList, allergensSelected, propertiesSelected);
          }
          finally
          {
            WarningClose(true);
          }
          // When no item passes the filters, the operator is told so and the second list never
          // opens.
          if (0 == itemList.IDs.Count)
          {
            MsgInfo(Trl.T("No items matching the selected filter were found."));
            return;
          }
          Trace.Trc("Open the list of items filtered by dietary");
          ChoiceListWithObjectResult(itemList, out ChoiceListResult choiceListResult);
          // Every selected article is added as manually entered and every selected menu by its ID;
          // any other object type is ignored. The transaction view is refreshed once, after all
          // additions.
          if (null != choiceListResult.SelectedObject && 0 < ((object[])choiceListResult.SelectedObject).Length)
          {
            foreach (var selectedObject in (object[])choiceListResult.SelectedObject)
            {
              if (selectedObject is DbArticle dbArticle)
              {
                transaction.AddArticle(this, null, dbArticle, null, TransItem.EnterMode.Manually, Trl.T("Article not found"));
              }
              else if (selectedObject is DbMenu dbMenu)
              {
                transaction.AddMenu(this, dbMenu.ID);
              }
            }
            RefreshTransactionItems(false);
          }
        }
        else
        {
          MsgInfo(Trl.T("Select at least one filter."));
        }
      }
      catch (Exception exc)
      {
        // Errors are logged and swallowed; the finally block still re-enables the readers.
        Trace.LogException(exc);
      }
      finally
      {
        CoordinEvent(BLogicEvents.BarcodeReaderCommand, BarcodeReaderCommand.Enable, null);
        CoordinEvent(BLogicEvents.EnableCardReaders, null, null);
      }
    }

    /// <summary>
    /// Makes two passes, articles first and then menus. For each pass, the allergen query yields
    /// IDs free of every selected allergen and the property query yields IDs having at least one
    /// selected property. Both sets are intersected when both filters are present. Each candidate
    /// is then loaded and kept only when it has all selected properties. A caption for the pass is
    /// added before its first kept item.
    /// </summary>
    private void FillItemsByDietaryList(ChoiceListParameters list, List<int> allergensSelected, List<int> propertiesSelected)
    {
      try
      {
        for (int iType = 0; iType < 2; iType++)
        {
          Type type = typeof(DbArticle);
          if (iType == 1)
          {
            type = typeof(DbMenu);
          }
          // Builds a comma-separated ID list: allergens 4 and 9 give "4,9," and then "4,9" once
          // the trailing comma is removed. The Remove call is safe because the list holds at least
          // one ID.
          var filters = "";

          var allergenArticles = new List<int>();
          if (allergensSelected.Count > 0)
          {
            foreach (var allergenId in allergensSelected)
            {
              filters += allergenId.ToString() + ",";
            }
            filters = filters.Remove(filters.Length - 1, 1);
            string sql;
            if (type == typeof(DbArticle))
            {
              // NOT IN keeps articles that have none of the selected allergens stored with value
              // '1'. The IS NOT NULL condition keeps rows without an article ID out of the
              // subquery.
              sql = "SELECT a.id ID FROM articles a " +
                    "WHERE a.id NOT IN(SELECT cad.article_id FROM custom_attr_data cad " +
                    "WHERE cad.CUSTOM_ATTRIBUTE_VALUE = '1' AND cad.CUSTOM_ATTRIBUTE_ID IN(" + filters + ") AND cad.article_id IS NOT NULL)";
            }
            else
            {
              // The same exclusion as for articles, applied through the menu_id column of
              // custom_attr_data.
              sql = "SELECT m.id ID FROM menus m " +
                    "WHERE m.id NOT IN(SELECT cad.menu_id FROM custom_attr_data cad " +
                    "WHERE cad.CUSTOM_ATTRIBUTE_VALUE = '1' AND cad.CUSTOM_ATTRIBUTE_ID IN(" + filters + ") AND cad.menu_id IS NOT NULL)";
            }
            var dataTable = DB.ExecuteDataTable(sql);
            if (null != dataTable)
            {
              foreach (DataRow row in dataTable.Rows)
              {
                allergenArticles.Add(Convert.ToInt32(row["ID"]));
              }
            }
          }
          var propertiesArticles = new List<int>();
          if (propertiesSelected.Count > 0)
          {
            filters = "";
            foreach (var propertyId in propertiesSelected)
            {
              filters += propertyId.ToString() + ",";
            }
            filters = filters.Remove(filters.Length - 1, 1);
            string sql;
            if (type == typeof(DbArticle))
            {
              // Because custom_attributes is inner-joined on cad's attribute ID, only items with
              // at least one selected property stored as '1' are returned. The EXISTS clause
              // limits matches to the dietary properties category.
              sql = "SELECT DISTINCT a.id ID, a.code FROM articles a " +
                    "LEFT JOIN custom_attr_data cad ON(cad.article_id = a.id AND cad.custom_attribute_value = '1') " +
                    "INNER JOIN custom_attributes ca ON(ca.id = cad.custom_attribute_id) " +
                    "INNER JOIN custom_attr_categories cac ON(cac.id = ca.category_id) " +
                    "WHERE ca.id IN (" + filters + ") " +
                    "AND EXISTS(SELECT * FROM system_parameters WHERE dietary_properties_id = cac.id) " +
                    "ORDER BY a.code ASC";
            }
            else
            {
              sql = "SELECT DISTINCT m.id ID, m.code FROM menus m " +
                    "LEFT JOIN custom_attr_data cad ON(cad.menu_id = m.id AND cad.custom_attribute_value = '1') " +
                    "INNER JOIN custom_attributes ca ON(ca.id = cad.custom_attribute_id) " +
                    "INNER JOIN custom_attr_categories cac ON(cac.id = ca.category_id) " +
                    "WHERE ca.id IN (" + filters + ") " +
                    "AND EXISTS(SELECT * FROM system_parameters WHERE dietary_properties_id = cac.id) " +
                    "ORDER BY m.code ASC";
            }
            var dataTable = DB.ExecuteDataTable(sql);
            if (null != dataTable)
            {
              foreach (DataRow row in dataTable.Rows)
              {
                propertiesArticles.Add(Convert.ToInt32(row["ID"]));
              }
            }
          }
          // Without allergens, the candidates are the property hits alone. With both filters, only
          // allergen-free IDs that are also property hits survive: for example, allergen-free
          // {1,2,3} and property hits {2,5} give {2}. With allergens but no property hits, the
          // allergen-free list stays whole, and the all-properties check below does the filtering.
          if (allergensSelected.Count == 0)
          {
            allergenArticles = propertiesArticles;
          }
          else
          {
            if (propertiesArticles.Count > 0)
            {
              // The IDs to drop are collected first, because removing from allergenArticles while
              // enumerating it would throw InvalidOperationException.
              var remaining = new List<int>();
              foreach (var propertie in allergenArticles)
              {
                if (!propertiesArticles.Contains(propertie))
                {
                  remaining.Add(propertie);
                }
              }
              foreach (var propertie in remaining)
              {
                allergenArticles.Remove(propertie);
              }
            }
          }
          bool isPropertiesCaptionFilled = false;
          // allergenArticles now holds the final candidate IDs of the current pass, whether they
          // are articles or menus.
          foreach (var articleId in allergenArticles)
          {
            var attributes = new List<DbCustomAttribute>();
            DbArticle article = null;
            DbMenu menu = null;
            if (type == typeof(DbArticle))
            {
              // Each candidate is loaded by ID to read its custom attributes and to get the object
              // stored with the list row.
              article = DB.GetArticleByID(articleId);
              attributes = article.CustomAttributes;
            }
            else if (type == typeof(DbMenu))
            {
              menu = DB.GetMenuByID(articleId);
              attributes = menu.CustomAttributes;
            }
            if (propertiesSelected.Count > 0)
            {
              // An item is skipped when fewer of its properties match than were selected. A
              // property matches when it is in the properties category, its Value equals the
              // translated "Yes", and its ID was selected. For example, with properties {7,8}
              // selected, an item with only 7 set to Yes counts 1, which is less than 2, so it is
              // skipped.
              if (propertiesSelected.Count > attributes.Where(attribute => attribute.CategoryID == DB.SystemParameters.DietaryPropertiesId
                                                                  && attribute.Value == Trl.T("Yes")
                                                                  && propertiesSelected.Contains(attribute.ID)).Count())
              {
                continue;
              }
            }
            // The "Articles" or "Menus" caption (ID 0, flag false) is written only once an item of
            // that pass is kept, so a pass with no hits adds no header.
            if (!isPropertiesCaptionFilled)
            {
              isPropertiesCaptionFilled = true;
              list.AddItem("*StrikeoutLine*");
              if (type == typeof(DbArticle))
              {
                list.AddItem(Trl.T("Articles"), 0, false);
              }
              else if (type == typeof(DbMenu))
              {
                list.AddItem(Trl.T("Menus"), 0, false);
              }
              list.AddItem("*StrikeoutLine*");
            }
            if (null != article)
            {
              list.AddItem("   " + article.Code + " - " + article.Description, article);
            }
            else if (null != menu)
            {
              list.AddItem("   " + menu.Code + " - " + menu.Description, menu);
            }
          }
        }
      }
      catch (Exception exc)
      {
        // Errors are logged and swallowed, and the list keeps whatever rows were added before the
        // failure.
        Trace.LogException(exc);
      }
    }
    #endregion
    /// <summary>
    /// Returns the chosen article and sets myArticleCode to its code, or leaves both null. A null
    /// array returns null at once. A single article is taken without a dialog only when DEM is
    /// disabled and the till's AutoSwap is off; otherwise a list is shown even for one article.
    /// </summary>
    public DbArticle ChooseArticle(DbArticle[] articles, bool showArticlePrice, bool showArticleVisibility, out string myArticleCode)
    {
      DbArticle article = null;

      myArticleCode = null;
      if (articles != null)
      {
        if (DEM.IsEnabled == false && articles.Length == 1 && DB.Till.AutoSwap == false)
        {
          article = articles[0];
        }
        else
        {
          try
          {
            // Above 15 articles the price column is dropped. Without visibility this shrinks the
            // grid to two columns, which also switches the list to plain text mode.
            if (DEM.IsEnabled == false && showArticlePrice == true && articles.Length > 15)
            {
              if (DEM.IsEnabled == false)
              {
                MsgWarning(Trl.T("Too many articles: prices won't be shown"), int.MaxValue);
              }
              showArticlePrice = false;
            }
            CoordinEvent(BLogicEvents.BarcodeReaderCommand, BarcodeReaderCommand.Disable, null);

            var list = new ChoiceListParameters(Trl.T("Choose article"), true, "ChooseArticleBusinessLogic")
            {
              HeightPercent = 200
            };
            // The header must come first: it sets CellLines and the useGraphic mode, and it
            // produces the widths that PopulateChoiceList relies on.
            List<int> columnPercentages = CreateChoiceListHeader(showArticlePrice, showArticleVisibility, list, out bool useGraphic);
            // A transaction without a price level passes null as the price level ID.
            PopulateChoiceList(articles, showArticlePrice, showArticleVisibility, list, columnPercentages, useGraphic, CurrentTransaction.Pricelevel?.ID);
            WarningClose(false);
            // The object attached to the chosen row is cast back to DbArticle; a null result casts
            // to null without error.
            article = (DbArticle)ChoiceList(list);
            TraceArticleChoice(article, CurrentTransaction.Pricelevel?.ID, articles, "BLogic.ChooseArticle - operator selected article: ");
          }
          finally
          {
            CoordinEvent(BLogicEvents.BarcodeReaderCommand, BarcodeReaderCommand.Enable, null);
          }
        }
        if (article != null)
        {
          myArticleCode = article.Code;
        }
      }

      return article;
    }
    /// <summary> 
    /// Populates the dynamic articles list
    /// </summary>
    /// <param name="articles"></param>
    /// <param name="showArticlePrice"></param>
    /// <param name="showArticleVisibility"></param>
    /// <param name="list"></param>
    /// <param name="columnPercentages"></param>
    /// <param name="useGraphic"></param>
    private void PopulateChoiceList(DbArticle[] articles, bool showArticlePrice, bool showArticleVisibility, ChoiceListParameters list, List<int> columnPercentages, bool useGraphic, int? pricelevelId)
    {
      // In grid mode, each article becomes a row of code, description, optional price and optional
      // visibility cells; in plain mode, it becomes one text item built from its extended
      // description. The gray background for DEM-disabled articles is applied only in grid mode.
      for (int i = 0; i < articles.Length; i++)
      {
        var descriptions = GetArticleExtendedDescriptions(articles[i], pricelevelId, showArticlePrice);
        var isDisabled = DEM.IsDisabledArticle(articles[i]);
        if (useGraphic)
        {
          var line = new ChoiceListLine(articles[i], true);
          line.AddCell(columnPercentages[0], articles[i].Code, ContentAlignment.TopLeft, ChoiceListLineCellGrid.All);
          line.AddCell(columnPercentages[1], articles[i].Description, ContentAlignment.TopLeft, ChoiceListLineCellGrid.All);
          if (isDisabled)
          {
            line.BackgroundColor = Color.Gray;
          }
          if (showArticlePrice)
          {
            // A price of decimal.MaxValue is shown as an empty cell; any other price is formatted
            // with the current currency format and locale.
            line.AddCell(columnPercentages[2], (descriptions.Price == decimal.MaxValue ? "" : descriptions.Price.ToString(Trl.CurrencyFormatString, Trl.LocalFormat)), ContentAlignment.TopRight, ChoiceListLineCellGrid.All);
          }

          if (showArticleVisibility)
          {
            // Visibility always takes the last width, so the same index works with or without a
            // price column.
            line.AddCell(columnPercentages[columnPercentages.Count - 1], descriptions.VisibilityDescription, ContentAlignment.TopLeft, ChoiceListLineCellGrid.All);
          }

          list.CellLines.Add(line);
        }
        else
        {
          list.AddItem(descriptions.ArticleDescription, articles[i]);
        }
      }
    }

    /// <summary>
    /// Create the header of the dynamic articles list
    /// </summary>
    /// <param name="showArticlePrice"></param>
    /// <param name="showArticleVisibility"></param>
    /// <param name="listParams"></param>
    /// <param name="useGraphic"></param>
    /// <returns></returns>
    private List<int> CreateChoiceListHeader(bool showArticlePrice, bool showArticleVisibility, ChoiceListParameters listParams, out bool useGraphic)
    {
      // Returns the widths from CreateColumns and tells the caller through useGraphic whether grid
      // rows or plain items must be added. In grid mode it also resets CellLines, sets the font,
      // close-on-click and print options, and adds the caption row.
      ChoiceListLine line;
      var columnPercentages = CreateColumns(showArticlePrice, showArticleVisibility);

      // The graphic grid layout is used only when a third column (price or visibility) exists.
      // With just code and description, the plain text list built by AddItem is used instead.
      useGraphic = (columnPercentages.Count > 2);

      if (useGraphic)
      {
        listParams.CellLines = new List<ChoiceListLine>();
        listParams.ListFont = new Font("Arial", 11, FontStyle.Regular);
        listParams.CloseOnClick = true;
        listParams.Printable = true;
        listParams.PrintCaption = true;

        line = new ChoiceListLine(null, false);
        line.AddCell(columnPercentages[0], Trl.T("Code"), ContentAlignment.TopLeft, ChoiceListLineCellGrid.TopLeft);
        line.AddCell(columnPercentages[1], Trl.T("Description"), ContentAlignment.TopLeft, ChoiceListLineCellGrid.TopLeft);
        if (showArticlePrice)
        {
          line.AddCell(columnPercentages[2], Trl.T("Price"), ContentAlignment.TopRight, ChoiceListLineCellGrid.TopLeft);
        }
        if (showArticleVisibility)
        {
          line.AddCell(columnPercentages[columnPercentages.Count - 1], Trl.T("Visibility"), ContentAlignment.TopLeft, ChoiceListLineCellGrid.TopLeft);
        }
        listParams.CellLines.Add(line);
      }

      return columnPercentages;
    }

    /// <summary>
    /// Creates the columns for the dynamic articles list
    /// </summary>
    /// <param name="showArticlePrice"></param>
    /// <param name="showArticleVisibility"></param>
    /// <returns></returns>
    private List<int> CreateColumns(bool showArticlePrice, bool showArticleVisibility)
    {
      // Starts from raw weights of 20 for code and 50 for description, adds 30 for price and 50
      // for visibility, then scales the weights to whole percentages. With all four columns the
      // total is 150, giving 13, 33, 20 and 33. With price only, the widths stay 20, 50 and 30.
      // With neither, they become 29 and 71.
      List<int> myColumnPercentages = new List<int>()
      {
        20,
        50
      };
      if (showArticlePrice)
      {
        myColumnPercentages.Add(30);
      }
      if (showArticleVisibility)
      {
        myColumnPercentages.Add(50);
      }
      int DIV = 0;
      foreach (int i in myColumnPercentages)
      {
        DIV += i;
      }
      for (int i = 0; i < myColumnPercentages.Count; i++)
      {
        // Math.Round on a decimal rounds halves to the even neighbor, so the widths can add up to
        // slightly more or less than 100.
        myColumnPercentages[i] = Convert.ToInt32(Math.Round((decimal)(myColumnPercentages[i] * 100) / DIV, 0));
      }

      return myColumnPercentages;
    }

    /// <summary>
    /// Returns the chosen menu and sets myMenuCode to its code. A single menu is returned without a
    /// dialog, and null menus returns null. With only code and description weights, the widths
    /// become 29 and 71 and useGraphic is false, so the rows are added as plain descriptions
    /// through AddItem.
    /// </summary>
    public DbMenu ChooseMenu(DbMenu[] menus, out string myMenuCode)
    {
      DbMenu menu = null;

      myMenuCode = null;
      if (menus != null)
      {
        if (menus.Length == 1)
        {
          menu = menus[0];
        }
        else
        {
          try
          {
            CoordinEvent(BLogicEvents.BarcodeReaderCommand, BarcodeReaderCommand.Disable, null);

            ChoiceListParameters dlg = new ChoiceListParameters(Trl.T("Choose a menu"), true)
            {
              HeightPercent = 200
            };
            ChoiceListLine line;
            List<int> myColumnPercentages = new List<int>()
            {
              20,
              50
            };
            int DIV = 0;
            foreach (int i in myColumnPercentages)
            {
              DIV += i;
            }
            for (int i = 0; i < myColumnPercentages.Count; i++)
            {
              myColumnPercentages[i] = Convert.ToInt32(Math.Round((decimal)(myColumnPercentages[i] * 100) / DIV, 0));
            }
            bool useGraphic = (myColumnPercentages.Count > 2);
            if (useGraphic)
            {
              dlg.CellLines = new List<ChoiceListLine>();
              dlg.ListFont = new Font("Arial", 11, FontStyle.Regular);
              dlg.CloseOnClick = true;
              dlg.Printable = true;
              dlg.PrintCaption = true;

              line = new ChoiceListLine(null, false);
              line.AddCell(myColumnPercentages[0], Trl.T("Code"), ContentAlignment.TopLeft, ChoiceListLineCellGrid.TopLeft);
              line.AddCell(myColumnPercentages[1], Trl.T("Description"), ContentAlignment.TopLeft, ChoiceListLineCellGrid.TopLeft);
              dlg.CellLines.Add(line);
            }
            for (int i = 0; i < menus.Length; i++)
            {
              if (useGraphic)
              {
                line = new ChoiceListLine(menus[i], true);
                line.AddCell(myColumnPercentages[0], menus[i].Code.ToString(), ContentAlignment.TopLeft, ChoiceListLineCellGrid.All);
                line.AddCell(myColumnPercentages[1], menus[i].Description, ContentAlignment.TopLeft, ChoiceListLineCellGrid.All);
                dlg.CellLines.Add(line);
              }
              else
              {
                dlg.AddItem(menus[i].Description, menus[i]);
              }
            }
            WarningClose(false);
            menu = (DbMenu)ChoiceList(dlg);
          }
          finally
          {
            CoordinEvent(BLogicEvents.BarcodeReaderCommand, BarcodeReaderCommand.Enable, null);
          }
        }
        if (menu != null)
        {
          myMenuCode = menu.Code;
        }
      }
      return menu;
    }

    #region Obsolete
    /// <summary>
    /// Delegates with no price level and interactive selection allowed.
    /// </summary>
    [Obsolete("Use SelectArticleByCode instead")]
    public DbArticle GetArticleByCode(string code)
    {
      return SelectArticleByCode(code);
    }
    #endregion
    /// <summary>
    /// Selects an article by code.
    /// If there's more than one article matching code, one of them is choosen.
    /// If an operator is logged in and the selection is interactive, the operator chooses; otherwise the first one is taken.
    /// </summary>
    /// <param name="code">Code of the article</param>
    /// <param name="pricelevelId">Pricelevel Id</param>
    /// <param name="interactive">If false, force non-interactive selection (no choicelists, no messageboxes) even if there's an operator logged in</param>
    /// <returns></returns>
    public DbArticle SelectArticleByCode(string code, int? pricelevelId = null, bool interactive = true)
    {
      // Takes the first article, or null when the code matches none. When several match, an
      // interactive call with a logged-in operator shows a warning and then a list with price and
      // visibility columns. Otherwise the first article is kept and the choice is traced.
      // pricelevelId is used only in that trace.
      DbArticle[] articles = DB.GetArticlesByCode(code);
      DbArticle article = articles.FirstOrDefault();
      if (articles.Count() > 1)
      {
        if (CurrentOperator != null && interactive)
        {
          string text = Trl.T("Attention! More than one article having code '{0}' is defined in this shop:\nthis means that visibility criteria are not well-configured.\nPlease check visibility criteria for these articles!", code);
          MsgWarning(text);
          article = ChooseArticle(articles, true, true, out var dummy);
        }
        else
        {
          article = articles.FirstOrDefault();
          TraceArticleChoice(article, pricelevelId, articles, "LocalDB.ChooseArticle - automatically selected article: ");
        }
      }
      return article;
    }

    /// <summary>
    /// Retrieves the list of articles associated as containers to an article, using the pivot table for articles-containers.<br />
    /// If a container article is not visibile to the operator, it is simply ommited in the list.
    /// </summary>
    /// <param name="articleID">ID of the article</param>
    /// <returns>List of <see cref="DbArticle"/> that are associated as containers to the selected article.</returns>
    public List<DbArticle> GetArticleContainers(int articleID, int? pricelevelId)
    {
      // Reads the article's container links, turns each container ID into a code and resolves it
      // through SelectArticleByCode. An ambiguous code can therefore prompt the operator, and a
      // code that resolves to nothing is traced and skipped.
      var sql = string.Format("SELECT * FROM articles_art_containers WHERE article_id = {0}", articleID);
      var articlecontainers = DB.SelectObjectArray<DbGenericRecord>(sql);
      var outputarticles = new List<DbArticle>();

      for (int i = 0; i < articlecontainers.Length; i++)
      {
        int containerid = Convert.ToInt32(articlecontainers[i]["ARTICLE_CONTAINER_ID"]);
        string articlecode = DB.GetArticleCodeByID(containerid);
        var article = SelectArticleByCode(articlecode, pricelevelId);
        if (article != null)
        {
          outputarticles.Add(article);
        }
        else
        {
          Trace.TrcFull("The container article with ID {0} was not found.\nCheck the visibility criteria.", containerid);
        }
      }

      return outputarticles;
    }

    /// <summary>
    /// Returns an article, along with their prices, by a pricelevel ID and a shop ID (where the article is visible).
    /// </summary>
    /// <param name="articleCode">The article code</param>
    /// <param name="pricelevelId">The pricelevel ID</param>
    /// <param name="shopID">The shop ID</param>
    /// <param name="article">Returned article with that code, that abides for the visibility criteria</param>
    /// <param name="prices">Returned prices for the selected article</param>
    /// <param name="interactive">Specifies if visibility choicelists and messageboxes can be shown (yes: if true).</param>
    /// <returns>Whether the article was found or not</returns>
    public bool GetArticleAndPricesByCode(string articleCode, int pricelevelId, int shopID, out DbArticle article, out DbPrice[] prices, DateTime bookkeepingDate, bool interactive = true)
    {
      // Prices stay null when no article is found. Otherwise each loaded price is passed to
      // PM.ModifyRecordData before returning. The result reports only whether an article was
      // found, whatever the prices.
      prices = null;
      article = SelectArticleByCode(articleCode, pricelevelId, interactive);
      if (article != null)
      {
        prices = DB.GetPricesByArticleID(article.ID, pricelevelId, shopID, bookkeepingDate);
      }
      if (prices != null)
      {
        for (int iPrice = 0; iPrice < prices.Length; iPrice++)
        {
          PM.ModifyRecordData(prices[iPrice]);
        }
      }
      return (article != null);
    }
  }
}
