/*
 * Builds the catalogue of key types that can be assigned to keyboard keys. Each type is registered
 * through AddKeyType or AddKeyTypeCheck with a mask, a category, a numeric code and a translated
 * label, and optionally with a fixed CodeDescription option list or SQL queries that supply the
 * selectable values. Which types are offered depends on which data sets the CompactDataset reports
 * as defined, on the current KeyboardType and PopupType, on global and system parameters, and on
 * AddKeyTypeCheck results that gate types built on a parent type. Labels go through Trl, and the
 * SQL strings carry !!-prefixed tokens such as !!TillKeysFilter exactly as written.
 */
using DevExpress.XtraGrid.Columns;
using System;
using System.Collections.Specialized;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.SharedData;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;


namespace QUAVORIX.Admin
{
  public partial class KeyboardConfig: IDisposable
  {
    /// <summary>
    /// Registers every key type in one pass. It first reads the dataset flags and builds the layer
    /// and function lists that later calls reuse, then calls AddKeyType block by block.
    /// layerParametersTable may be null, in which case the layers keep their numbered default
    /// labels.
    /// </summary>
    public void DefineKeyTypes(QUAVORIX.Admin.Server.CompactDataset dataset, string layerParametersTable)
    {

      // Each flag records whether the dataset reports that data set as defined. Only
      // customersDefined, subsidiesDefined and restaurantTables gate key types directly in this
      // method; the others, together with customersDefined and restaurantTables, are only handed
      // to DefineFunctions.
      bool customersDefined = dataset.DataDefined("customers");
      bool subsidiesDefined = dataset.DataDefined("subsidies");
      bool primaryClosing = dataset.DataDefined("primary_closing");
      bool secondaryClosing = dataset.DataDefined("secondary_closing");
      bool creditCardsDefined = dataset.DataDefined("credit_cards");
      bool articlesDefined = dataset.DataDefined("articles");
      bool withdrawalsDefined = dataset.DataDefined("withdrawals");
      bool restaurantTables = dataset.DataDefined("restaurant_tables");


      // Layer codes run from 1 to TouchKeyboardLayers, so a layer's list index is its code minus
      // one, and the relabelling loop below relies on that. If TouchKeyboardLayers is zero or less
      // the list stays empty, and every row of the parameters table then fails the range check.
      CodeDescriptionList layers = new CodeDescriptionList();
      for (int i = 1; i <= TouchKeyboardLayers; ++i)
      {
        layers.Add(new CodeDescription(i, Trl.T("Layer {0}", i)));
      }
      if (layerParametersTable != null)
      {
        DbDataTable table = dataset.GetDbDataTable(layerParametersTable);
        // Relabelling needs both columns. If the table is missing or lacks either column, every
        // layer keeps its default label.
        if (table != null && table.FieldPresent("layer_num") && table.FieldPresent("label"))
        {
          foreach (DbDataRecord row in table)
          {
            int layer = Convert.ToInt32(row["layer_num"]);
            // Rows with a null label or a layer number outside 1..layers.Count are skipped. With 8
            // layers, a row with layer_num 3 and label Bar replaces index 2 with Trl.T("Layer {0}
            // - {1}", 3, "Bar"), while layer_num 0 or 9 changes nothing. A later row for the same
            // layer overwrites an earlier one.
            if (row["label"] != DBNull.Value && layer > 0 && layer <= layers.Count)
            {
              layers[layer - 1].Description = Trl.T("Layer {0} - {1}", layer, row["label"]);
            }
          }
        }
      }

      // Built once here, before any registration, and registered much later as the option list of
      // the Function key, code 7.
      CodeDescriptionList functions = DefineFunctions(customersDefined, primaryClosing, secondaryClosing,
        creditCardsDefined, articlesDefined, withdrawalsDefined, restaurantTables);

      // Debug mode for TPERS related keys
      if ( QUAVORIX.Admin.Components.Globals.UsePersistencePrototype ) {

         // Used only when Globals.UsePersistencePrototype is set. The codes 0 to 4 and 91 to 96
         // become the selectable options of key type 145.
         CodeDescriptionList persistence = new CodeDescriptionList() {
            new CodeDescription( 0, Trl.T( "Suspend / resume transaction" ) ),
            // debug
            new CodeDescription( 1, Trl.T( "Debug: undefined 1" ) ),
            new CodeDescription( 2, Trl.T( "Debug: undefined 2" ) ),
            new CodeDescription( 3, Trl.T( "Debug: undefined 3" ) ),
            new CodeDescription( 4, Trl.T( "Search transaction by Operator" ) ),
            new CodeDescription( 91, Trl.T("Debug: start ERL") ),
            new CodeDescription( 92, Trl.T("Debug: stop ERL") ),
            new CodeDescription( 93, Trl.T("Debug: init pers. layer") ),
            new CodeDescription( 94, Trl.T("Debug: create one time replica") ),
            new CodeDescription( 95, Trl.T("Debug: create continuous replica") ),
            new CodeDescription( 96, Trl.T("Debug: delete all replicas") )
         };
         // The translated "Persistence" text is passed where the other calls pass a category
         // constant such as catGeneric, so this type is registered under its own category label.
         AddKeyType( bitAll, Trl.T("Persistence"), 145, Trl.T("Persistence"), persistence );
      }

      // Generic keys
      AddKeyType(bitAll, catGeneric, 0, Trl.T("Not used"));
      AddKeyType(bitAll, catGeneric, 1, Trl.T("Character"));

      CodeDescriptionList searchOptions = new CodeDescriptionList()
      {
        new CodeDescription( 0, Trl.T("Search article by code")),
        new CodeDescription( 1, Trl.T("Search menu by code")),
        new CodeDescription( 2, Trl.T("Search article or menu by code"))
      };
      // The three options choose the search scope by code, where 2 covers both articles and menus.
      AddKeyType(bitAll, catGeneric, 4, Trl.T("Search by code"), searchOptions);
      AddKeyType(bitAll, catGeneric, 5, Trl.T("Backspace"));
      AddKeyType(bitAll, catGeneric, 6, Trl.T("Cancel"));

      // Item sale
      AddKeyType(bitAll, catItemSale, 2, Trl.T("Article"),
        "SELECT "+
          "articles.id, "+
          "code, "+
          $"COALESCE( "+
          $" (SELECT description FROM lan_articles WHERE parent_id = articles.id AND field_name = 'DESCRIPTION' AND language_id = !!TillKeysCurrentLanguageID ), "+
          $" (SELECT description FROM lan_articles WHERE parent_id = articles.id AND field_name = 'DESCRIPTION' AND language_id = !!MainLanguageID ), "+
          $" articles.description) AS description "+
        "FROM articles "+
        "WHERE is_valid=1 " +
          "AND articles.is_supplement = 0 " +
          "!!TillKeysFilter ORDER BY code");

      // Builds each label by concatenating the group code cast to text, the group description and
      // the unit description. For example, group 5 "Weight" with unit "kg" yields "5 Weight-kg".
      // Rows are sorted by group code and then by unit factor, so the units of a group stay
      // together in factor order.
      AddKeyType(bitAll, catItemSale, 113, Trl.T("Unit of Measure"),
        "SELECT " +
          "u.id, " +
          "CAST(g.code AS VARCHAR(20))||' '||g.description||'-'||u.description " +
          "unit_description FROM uom_units u, uom_groups g " +
        "WHERE u.uom_group_id = g.id ORDER BY g.code, u.factor");
      

      // The description uses the usual three-step COALESCE: the lan_menus translation for
      // !!TillKeysCurrentLanguageID, then the one for !!MainLanguageID, then the untranslated
      // menus.description when neither subquery returns a value. The other translated queries in
      // this method use the same pattern on their own lan_ table.
      if (
        AddKeyTypeCheck(
          bitAll,
          catItemSale,
          89,
          Trl.T("Menu"),
          "SELECT " +
            "id," +
            "code, " +
            $"COALESCE( " +
            $" (SELECT description FROM lan_menus WHERE parent_id = menus.id AND field_name = 'DESCRIPTION' AND language_id = !!TillKeysCurrentLanguageID ), " +
            $" (SELECT description FROM lan_menus WHERE parent_id = menus.id AND field_name = 'DESCRIPTION' AND language_id = !!MainLanguageID ), " +
            $" menus.description) AS description "+
          "FROM menus " +
          "WHERE is_valid=1 !!TillKeysFilter ORDER BY code"))
      {
        // Everything in this block, including the two Modify item types 90 and 91, is registered
        // only when AddKeyTypeCheck for the Menu type returns true.
        CodeDescriptionList keySettingOptions = new CodeDescriptionList()
        {
          new CodeDescription( 1, Trl.T("Satisfy minimum requirements") ),
          new CodeDescription( 2, Trl.T("Request optional items") )
        };
        AddKeyType(bitAll, catItemSale, 100, Trl.T("Specify article later"), keySettingOptions);
        AddKeyType(bitAll, catItemSale, 101, Trl.T("Replace menu selected item"));
        CodeDescriptionList promInfoOptions = new CodeDescriptionList()
        {
          new CodeDescription(1, Trl.T("Later item")),
          new CodeDescription(2, Trl.T("Later popup")),
          new CodeDescription(3, Trl.T("Later all - skip menu"))
        };
        AddKeyType(bitAll, catItemSale, 99, Trl.T("Later item"), promInfoOptions);
        AddKeyType(bitAll, catModifyItem, 90, Trl.T("Convert menu into articles"));
        AddKeyType(bitAll, catModifyItem, 91, Trl.T("Clone menu"));
      }
      // Sits outside the Menu check, so it is registered whatever that check returns.
      AddKeyType(bitAll, catItemSale, 92, Trl.T("Mark article for promotion"));
      AddKeyType(bitAll, catItemSale, 55, Trl.T("Discount"),
        "SELECT id,code,"+
          $"COALESCE( "+
          $" (SELECT description FROM lan_discounts WHERE parent_id = discounts.id AND field_name = 'DESCRIPTION' AND language_id = !!TillKeysCurrentLanguageID ), "+
          $" (SELECT description FROM lan_discounts WHERE parent_id = discounts.id AND field_name = 'DESCRIPTION' AND language_id = !!MainLanguageID ), "+
          $" discounts.description) AS description " +
          $"FROM discounts "+
          $"WHERE is_valid=1 !!TillKeysFilter ORDER BY code");
      // key_placeholders is queried without a validity column, so WHERE 1=1 only gives the
      // trailing !!TillKeysFilter token a WHERE clause to follow. The same 1=1 form recurs in
      // later queries.
      AddKeyType(bitAll, catItemSale, 20, Trl.T("Key placeholder"),
        "SELECT id,code, description FROM key_placeholders "+
        "WHERE 1=1 !!TillKeysFilter ORDER BY code");
      // Lists only valid promotions whose activation_mode equals 2.
      AddKeyType(bitAll, catItemSale, 58, Trl.T("Manual promotion"),
        "SELECT id,code, "+
        $"COALESCE( "+
        $" (SELECT description FROM lan_promotions WHERE parent_id = promotions.id AND field_name = 'DESCRIPTION' AND language_id = !!TillKeysCurrentLanguageID ), "+
        $" (SELECT description FROM lan_promotions WHERE parent_id = promotions.id AND field_name = 'DESCRIPTION' AND language_id = !!MainLanguageID ), "+
        $" promotions.description) AS description "+
        "FROM promotions " +
        "WHERE is_valid=1 AND activation_mode=2 !!TillKeysFilter ORDER BY code");
      AddKeyType(bitAll, catItemSale, 29, Trl.T("Article comment"),
        "SELECT id, code, "+
        $"COALESCE( "+
        $" (SELECT description FROM lan_comments WHERE parent_id = comments.id AND field_name = 'DESCRIPTION' AND language_id = !!TillKeysCurrentLanguageID ), "+
        $" (SELECT description FROM lan_comments WHERE parent_id = comments.id AND field_name = 'DESCRIPTION' AND language_id = !!MainLanguageID ), "+
        $" comments.description) AS description "+
        "FROM comments " +
        "WHERE 1=1 !!TillKeysFilter ORDER BY code");
      CodeDescriptionList codeTypes = new CodeDescriptionList()
      {
        new CodeDescription(0, Trl.T("Use numeric keypad")),
        new CodeDescription(1, Trl.T("Use alphanumeric keypad"))
      };
      // Options 0 and 1 choose between the numeric and the alphanumeric keypad for entering the
      // code.
      AddKeyType(bitAll, catItemSale, 36, Trl.T("Barcode"), codeTypes);
      AddKeyType(bitAll, catItemSale, 44, Trl.T("Barcode trigger"));
      AddKeyType(bitAll, catItemSale, 102, Trl.T("Manual tare"));

      CodeDescriptionList items = new CodeDescriptionList()
      {
        new CodeDescription(0, Trl.T("Search in any part of description")),
        new CodeDescription(1, Trl.T("Search at the beginning of description")),
        new CodeDescription(10, Trl.T("Search in any part of description and barcodes")),
        new CodeDescription(11, Trl.T("Search at the beginning of description and barcodes"))
      };

      // Each price option carries the items list as a nested option list, which makes the choice
      // two-level. For example, "Show article price" (1) combined with "Search at the beginning of
      // description and barcodes" (11) is one valid pair.
      CodeDescriptionList priceSettingType = new CodeDescriptionList() {
        new CodeDescription(0, Trl.T("Hide article price"),items ),
        new CodeDescription(1, Trl.T("Show article price"),items )
      };

      // Uses the two-level list built just above.
      AddKeyType(bitAll, catItemSale, 47, Trl.T("Search article by description"), priceSettingType);
      AddKeyType(bitAll, catItemSale, 142, Trl.T("Activate dietary filters"));
      AddKeyType(bitAll, catItemSale, 143, Trl.T("Search items by dietary"));

      // Modify item
      AddKeyType(bitAll, catModifyItem, 12, Trl.T("Delete transaction item"));
      AddKeyType(bitAll, catModifyItem, 110, Trl.T("Delete up to last article"));
      CodeDescriptionList modeSetting = new CodeDescriptionList()
      {
        new CodeDescription(0, Trl.T("Only one article")),
        new CodeDescription(1, Trl.T("All following articles"))
      };

      // Option 0 applies to one article only and option 1 to all following articles.
      AddKeyType(bitAll, catModifyItem, 22, Trl.T("Negative article"), modeSetting);
      AddKeyType(bitAll, catModifyItem, 109, Trl.T("Void article"));
      AddKeyType(bitAll, catModifyItem, 111, Trl.T("Void up to last article"));
      AddKeyType(bitAll, catModifyItem, 128, Trl.T("Void all items in transaction"));
      AddKeyType(bitAll, catModifyItem, 8, Trl.T("Price"));
      // This Info-category type is distinct from the "Show article price" entry inside
      // priceSettingType, which is only an option of the description search key.
      AddKeyType(bitAll, catInfo, 11, Trl.T("Show article price"));
      // Takes two query-and-label pairs: custom attribute categories paired with "All", and
      // printout templates with template_type 6 paired with "None". The second query builds each
      // label as the template code followed by its description.
      AddKeyType(bitAll, catInfo, 127, Trl.T("Show article custom attributes"), 
        "SELECT id, code, description FROM custom_attr_categories ORDER BY code", Trl.T("All"),
        "SELECT id, CAST(code AS VARCHAR(30))||' '||description descr FROM printout_templates "+
        "WHERE template_type = 6 !!TillKeysFilter ORDER BY code", Trl.T("None"));
      AddKeyType(bitAll, catModifyItem, 40, Trl.T("Apply old article price"));
      AddKeyType(bitAll, catModifyItem, 9, Trl.T("Quantity"));

      // Payment
      AddKeyType(bitAll, catPayment, 14, Trl.T("Subtotal"));
      AddKeyType(bitAll, catPayment, 13, Trl.T("Total"));
      AddKeyType(bitAll, catInfo, 25, Trl.T("Show suspension info"));
      AddKeyType(bitAll, catPayment, 19, Trl.T("Divide into"));
      CodeDescriptionList multisplitOptions = new CodeDescriptionList();
      // Each MultiSplitParameters value becomes one option whose code is the enum's integer value
      // and whose label is the translated enum name. The options follow the order returned by
      // Enum.GetValues.
      foreach (MultiSplitParameters msp in Enum.GetValues(typeof(MultiSplitParameters)))
      {
        multisplitOptions.Add(new CodeDescription((int)msp, Trl.TrlEnum(msp)));
      }
      AddKeyType(bitAll, catPayment, 45, Trl.T("Multi split"), multisplitOptions);
      AddKeyType(bitAll, catModifyItem, 37, Trl.T("Increment quantity"));
      AddKeyType(bitAll, catModifyItem, 38, Trl.T("Decrement quantity"));

      // Functions
      AddKeyType(bitAll, catGeneric, 7, Trl.T("Function"), functions);
      CodeDescriptionList pricelevelOptions = new CodeDescriptionList()
      {
        new CodeDescription(0, Trl.T("Show warning")),
        new CodeDescription(1, Trl.T("Change immediately")),
      };
      // The null sits in the label slot where the custom-attribute call passes "All". It is
      // followed by the two pricelevel options, 0 for showing a warning and 1 for changing at
      // once.
      AddKeyType(bitAll, catPayment, 57, Trl.T("Pricelevel"),
         "SELECT id,code, "+
         $"COALESCE( "+
         $" (SELECT description FROM lan_pricelevels WHERE parent_id = pricelevels.id AND field_name = 'DESCRIPTION' AND language_id = !!TillKeysCurrentLanguageID ), "+
         $" (SELECT description FROM lan_pricelevels WHERE parent_id = pricelevels.id AND field_name = 'DESCRIPTION' AND language_id = !!MainLanguageID ), "+
         $" pricelevels.description) AS description "+
         "FROM pricelevels "+
         "WHERE 1=1 !!TillKeysFilter ORDER BY code",
        null, pricelevelOptions);
      // The payment query excludes payment_type values 2, 4, 7 and 8 and carries no
      // !!TillKeysFilter token. "Reset payments" is registered only when this check returns true.
      if ( AddKeyTypeCheck( bitAll, catPayment, 3, Trl.T( "Payment" ),
      $"SELECT id,code, "+
       $"COALESCE( "+
       $" (SELECT description FROM lan_payments WHERE parent_id = payments.id AND field_name = 'DESCRIPTION' AND language_id = !!TillKeysCurrentLanguageID ), "+
       $" (SELECT description FROM lan_payments WHERE parent_id = payments.id AND field_name = 'DESCRIPTION' AND language_id = !!MainLanguageID ), "+
       $" payments.description) AS description "+
          $"FROM payments WHERE payment_type NOT IN (2,4,7,8) "+
          $"AND is_valid = 1 ORDER BY code" ) ) {
        AddKeyType( bitAll, catPayment, 59, Trl.T( "Reset payments" ) );
      }
      // Each ChangeVatMode value becomes an option coded by its integer value, and the whole list
      // is reused as the nested options of every VAT entry below.
      CodeDescriptionList vatModes = new CodeDescriptionList();
      foreach (QUAVORIX.Core.DataClasses.KeyData.ChangeVatMode m in Enum.GetValues(typeof(QUAVORIX.Core.DataClasses.KeyData.ChangeVatMode)))
      {
        vatModes.Add(new CodeDescription((int)m, Trl.TrlEnum(m)));
      }
      CodeDescriptionList changeVatOptions = new CodeDescriptionList()
      {
        new CodeDescription(0, Trl.T("Default VAT"), vatModes)
      };

      // Adds VAT 1 to VAT 4 after "Default VAT" (0), which gives five entries with codes 0 to 4.
      // Each entry shares the same vatModes sub-list.
      for (int i = 1; i <= 4; ++i)
      {
        changeVatOptions.Add(new CodeDescription(i, Trl.T("VAT {0}", i), vatModes));
      }
      AddKeyType(bitAll, catPayment, 46, Trl.T("Change VAT"), changeVatOptions);
      CodeDescriptionList changeVatWithRecalcOptions = new CodeDescriptionList()
      {
        new CodeDescription(1, Trl.T("Recalc for current transaction")),
        new CodeDescription(2, Trl.T("Recalc only one article")),
        new CodeDescription(3, Trl.T("Recalc all following articles")),
        new CodeDescription(4, Trl.T("Recalc for current transaction except for articles without VAT"))
      };


      // All vats rows come from the query, the label slot is null, and the four recalculation
      // scopes are passed as options.
      AddKeyType(bitAll, catPayment, 50, Trl.T("Change VAT with recalc."),
        "SELECT id, code, description FROM vats ORDER BY code", null, 
        changeVatWithRecalcOptions);
      CodeDescriptionList resetVatOptions = new CodeDescriptionList()
      {
        new CodeDescription(1, Trl.T("Reset for current transaction")),
        new CodeDescription(2, Trl.T("Reset only one article"))
      };
      // Only two reset scopes exist here: codes 1 and 2.
      AddKeyType(bitAll, catPayment, 141, Trl.T("Reset VAT"), resetVatOptions);

      // Registered only when Admin.AddTaxes is true.
      if (Admin.AddTaxes)
        AddKeyType(bitAll, catPayment, 53, Trl.T("Tax exemption"));
      AddKeyType(bitAll, catPayment, bitEnhancedTouch, Trl.T("Currency"),
        "SELECT id,code,description FROM currencies ORDER BY code");
      // This query filters with !!VisibilityChildFilter rather than !!TillKeysFilter.
      AddKeyType(bitAll, catPayment, 17, Trl.T("Vouchers"),
        "SELECT id, code, "+
        $"COALESCE( "+
        $" (SELECT description FROM lan_vouchers WHERE parent_id = vouchers.id AND field_name = 'DESCRIPTION' AND language_id = !!TillKeysCurrentLanguageID ), "+
        $" (SELECT description FROM lan_vouchers WHERE parent_id = vouchers.id AND field_name = 'DESCRIPTION' AND language_id = !!MainLanguageID ), "+
        $" vouchers.description) AS description "+
        "FROM vouchers WHERE is_valid = 1 !!VisibilityChildFilter ORDER BY code");
      // No filter token is added, so every transaction causal is listed.
      AddKeyType(bitAll, catPayment, 33, Trl.T("Transaction causal"),
        "SELECT id, code, "+
        $"COALESCE( "+
        $" (SELECT description FROM lan_transaction_causals WHERE parent_id = transaction_causals.id AND field_name = 'DESCRIPTION' AND language_id = !!TillKeysCurrentLanguageID ), "+
        $" (SELECT description FROM lan_transaction_causals WHERE parent_id = transaction_causals.id AND field_name = 'DESCRIPTION' AND language_id = !!MainLanguageID ), "+
        $" transaction_causals.description) AS description "+
        "FROM transaction_causals WHERE 1=1 ORDER BY code");
      AddKeyType(bitAll, catPayment, 41, Trl.T("Transaction comment"));

      // Special
      AddKeyType(bitAll, catGeneric, 21, Trl.T("Touch screen layer"), layers);
      AddKeyType(bitAll, catGeneric, 28, Trl.T("Return to previous touch screen layer"));
      // Chooses the popup_type values allowed for the "Popup layer" key. The first branch matches
      // EnhancedTouch in any case, or EnhancedPopupLayer with a TouchScreen or EnhancedPopup popup
      // type. The second branch matches EnhancedPocketPC in any case, or EnhancedPocketPCPopup
      // with a PocketPos or EnhancedPocketPopup popup type.
      string popupLayerCondition;
      if (KeyboardType == KeyboardTypes.EnhancedTouch ||
            (KeyboardType == KeyboardTypes.EnhancedPopupLayer &&
            (PopupType == PopupTypeEnum.TouchScreen || PopupType == PopupTypeEnum.EnhancedPopup)))
      {
         // Touch with popup enhanced
         popupLayerCondition = "(1,8)";
      }
      else if (KeyboardType == KeyboardTypes.EnhancedPocketPC ||
        (KeyboardType == KeyboardTypes.EnhancedPocketPCPopup &&
        (PopupType == PopupTypeEnum.PocketPos || PopupType == PopupTypeEnum.EnhancedPocketPopup)))
      {
        popupLayerCondition = "(4, 10)";
      }
      else
      {
        // Every other combination lands here. For example, EnhancedPopupLayer with a PocketPos
        // popup type, or any keyboard type not named above, lists all four values.
        popupLayerCondition = "(1,4,8,10)";
      }
      // The chosen text is spliced directly into the IN clause of the query.
      AddKeyType(bitAll, catGeneric, 30, Trl.T("Popup layer"),
        "SELECT id,code,"+
        $"COALESCE( "+
        $" (SELECT description FROM lan_popup_layers WHERE parent_id = popup_layers.id AND field_name = 'DESCRIPTION' AND language_id = !!TillKeysCurrentLanguageID ), "+
        $" (SELECT description FROM lan_popup_layers WHERE parent_id = popup_layers.id AND field_name = 'DESCRIPTION' AND language_id = !!MainLanguageID ), "+
        $" popup_layers.description) AS description " +
        $"FROM popup_layers " +
        $"WHERE popup_type in " + popupLayerCondition + "!!TillKeysFilter ORDER BY code");
      AddKeyType(36, catGeneric, 31, Trl.T("Close popup layer"));
      AddKeyType(36, catGeneric, bitEnhancedPopup, Trl.T("Close all popup layers"));
      // Both macro keys are withheld when the keyboard being configured is itself of type Macro.
      if (KeyboardType != KeyboardTypes.Macro)
      {
        AddKeyType(bitAll, catGeneric, 56, Trl.T("Keyboard macro"),
          "SELECT id,code,description FROM macros "+
          "WHERE 1=1 !!VisibilityChildFilter !!TillKeysFilter ORDER BY code");
        // The hidden variant differs from the visible one only by omitting
        // !!VisibilityChildFilter.
        AddKeyType(bitAll, catGeneric, 67, Trl.T("Hidden keyboard macro"),
          "SELECT id,code,description FROM macros " +
          "WHERE 1=1 !!TillKeysFilter ORDER BY code");
      }
      // "Stop macro" is offered only for the two popup-layer keyboard types.
      if (KeyboardType == KeyboardTypes.EnhancedPopupLayer || KeyboardType == KeyboardTypes.EnhancedPocketPCPopup)
      {
        AddKeyType(bitAll, catGeneric, 54, Trl.T("Stop macro"));
      }
      // Lists customers that have a card number, whose card number contains no question mark, and
      // whose valid_to is either in the future per GETDATE() or null.
      AddKeyType(bitAll, catCustomer, 26, Trl.T("Customer key"),
        "SELECT id,card_num,description FROM customers " +
        "WHERE card_num IS NOT NULL AND card_num NOT LIKE '%?%' AND (valid_to > GETDATE() OR valid_to IS NULL) " +
          "!!TillKeysFilter !!VisibilityChildFilter ORDER BY card_num");


      // Passes two queries, abc and abc_areas, each followed by a null label. The second query
      // labels each area as its code followed by its description.
      AddKeyType(bitAll, catGeneric, 126, Trl.T("Change abc"),
"SELECT id, code, description FROM abc ORDER BY code", null,
        "SELECT id, CAST(code AS VARCHAR(30))||' '||description descr FROM abc_areas ORDER BY code", null);
      // Customer key types that need the customers data set. "Customer key" (26) above is
      // registered even without it.
      if (customersDefined)
      {
        AddKeyType(bitAll, catCustomer, 15, Trl.T("Card number"));
        AddKeyType(bitAll, catCustomer, 77, Trl.T("List suspended transactions by customer"));
        CodeDescriptionList nameSearchParameter = new CodeDescriptionList()
        {
          new CodeDescription(0, Trl.T("Search in any part of name"), false ),
          new CodeDescription(1, Trl.T("Search at the beginning of name"), false ),
          new CodeDescription(2, Trl.T("Exact name") ), 
        };
        // Codes 0 and 1 choose the match position, and 2 asks for an exact name.
        AddKeyType(bitAll, catCustomer, 24, Trl.T("Search customer by name"), nameSearchParameter);
        // Builds a fixed four-row result with ids 0 to 3 by using UNION over single-row SELECTs
        // from DUAL. Each translated label is passed through SqlHelper.Quote before being
        // embedded.
        string searchCustomerParameters = $"SELECT 0 AS id, {SqlHelper.Quote(Trl.T("Numeric keypad"))} AS description FROM DUAL " +
          $"UNION SELECT 1 AS id, {SqlHelper.Quote(Trl.T("Alphanumeric keypad"))} AS description FROM DUAL " +
          $"UNION SELECT 2 AS id, {SqlHelper.Quote(Trl.T("Search by card number or description"))} AS description FROM DUAL " +
          $"UNION SELECT 3 AS id, {SqlHelper.Quote(Trl.T("Exact card number or exact description"))} AS description FROM DUAL ";

        CodeDescriptionList searchInformationParameter = new CodeDescriptionList() {
          new CodeDescription(0, Trl.T("All fields")),
          new CodeDescription(1, Trl.T("Synthetic Info"))
        };

        // The generated query supplies the keypad or search mode, and searchInformationParameter
        // chooses between all fields and the synthetic view.
        AddKeyType(bitAll, catCustomer, 43, Trl.T("Customer information"), searchCustomerParameters, null, searchInformationParameter);
        CodeDescriptionList suspendCustomerParameters = new CodeDescriptionList()
        {
          new CodeDescription(0, Trl.T("All shops")),
          new CodeDescription(1, Trl.T("Current shop"))
        };
        AddKeyType(bitAll, catCustomer, 27, Trl.T("Suspend customer"), suspendCustomerParameters);
        // Merges valid payments with payment_type 1 to 5 and all currencies into one list.
        // Currency ids are negated so they cannot collide with payment ids: currency 7 becomes -7,
        // labelled "Currency: " followed by its code and description. The ORDER BY on description
        // sorts the merged rows together.
        string prepaymentParameters = $"SELECT id, CAST(code AS VARCHAR(30))||' '||"+
          $"COALESCE( "+
          $" (SELECT description FROM lan_payments WHERE parent_id = payments.id AND field_name = 'DESCRIPTION' AND language_id = !!TillKeysCurrentLanguageID ), "+
          $" (SELECT description FROM lan_payments WHERE parent_id = payments.id AND field_name = 'DESCRIPTION' AND language_id = !!MainLanguageID ), "+
          $" payments.description) AS description  " +
          $"FROM payments WHERE is_valid = 1 " +
          $"AND payment_type in (1,2,3,4,5) " +
          $"UNION (SELECT (-1 * id) AS id, ({SqlHelper.Quote(Trl.T("Currency")+":")}" +
          $" || ' ' || code || ' ' || description) AS description" +
          $" FROM currencies) ORDER BY description";
        CodeDescriptionList prepaymentOptions = new CodeDescriptionList()
        {
          new CodeDescription(1, Trl.TrlEnum(PrepayMode.EnterListOnly)),
          new CodeDescription(2, Trl.TrlEnum(PrepayMode.AlsoEnterNumber))
        };
        // The prepayment mode options are passed only when the system country parameter equals
        // 380; otherwise null is passed.
        AddKeyType(bitAll, catCustomer, 51, Trl.T("Prepayment"), prepaymentParameters, null,
          (int)Admin.SystemParameters.Country != 380 ? null : prepaymentOptions);
        CodeDescriptionList creditOptions = new CodeDescriptionList()
        {
          new CodeDescription(0, Trl.T("No cost center request")),
          new CodeDescription(1, Trl.T("Request cost center"))
        };
        AddKeyType(bitAll, catCustomer, 49, Trl.T("From prepayment to credit"), creditOptions);
        AddKeyType(bitAll, catCustomer, 52, Trl.T("Force card mode to identification"));
        // Reuses nameSearchParameter as the options, with the company list supplied by the query.
        AddKeyType(bitAll, catCustomer, 138, Trl.T("Search customer by company"),
          "SELECT id, CAST(code AS VARCHAR(30))|| ' ' ||description AS descr FROM companies ORDER BY code",
          null, nameSearchParameter);
        AddKeyType(bitAll, catCustomer, 139, Trl.T("Search customer by cost center"),
          "SELECT id, CAST(code AS VARCHAR(30))|| ' ' ||description AS descr FROM cost_centers WHERE is_valid = 1 !!VisibilityChildFilter ORDER BY code",
          null, nameSearchParameter);
        AddKeyType(bitAll, catCustomer, 140, Trl.T("Search customer by extended info"));
      }
      // Needs only the subsidies data set, independent of customersDefined.
      if (subsidiesDefined)
      {
        AddKeyType(bitAll, catCustomer, 42, Trl.T("Toggle subsidized attribute"));
      }
      AddKeyType(bitAll, catInfo, 48, Trl.T("Show article notes"));

      // The derived table adds a "Reset to default" row with id and course_order -1, so it sorts
      // before the real courses. The outer SELECT then drops course_order again. With courses of
      // order 1 and 2, the list reads "Reset to default", "1 …", "2 …". "Next course" is the extra
      // label, and the course keys in this block are registered only if this check returns true.
      if (AddKeyTypeCheck(bitAll, catInfo, 62, Trl.T("Toggle current course"),
        "SELECT id, description FROM (" +
        "SELECT -1 AS id, -1 AS course_order, " + SqlHelper.Quote(Trl.T("Reset to default")) + " AS description FROM DUAL " +
        $"UNION SELECT id, course_order, CAST(course_order AS VARCHAR(30))||' '||"+
        $"COALESCE( "+
        $" (SELECT description FROM lan_courses WHERE parent_id = courses.id AND field_name = 'INDICATOR_TEXT' AND language_id = !!TillKeysCurrentLanguageID ), "+
        $" (SELECT description FROM lan_courses WHERE parent_id = courses.id AND field_name = 'INDICATOR_TEXT' AND language_id = !!MainLanguageID ), "+
        $" courses.indicator_text) AS description FROM courses) dummy ORDER BY course_order", Trl.T("Next course")))
      {
        // Uses the CALLER_TEXT translations and caller_text instead of the indicator text, and
        // lists only courses with immediate_print = 0.
        AddKeyType(bitAll, catTable, 63, Trl.T("Call course"),
          "SELECT id, CAST(course_order AS VARCHAR(30))||' '||"+
          $"COALESCE( "+
          $" (SELECT description FROM lan_courses WHERE parent_id = courses.id AND field_name = 'CALLER_TEXT' AND language_id = !!TillKeysCurrentLanguageID ), "+
          $" (SELECT description FROM lan_courses WHERE parent_id = courses.id AND field_name = 'CALLER_TEXT' AND language_id = !!MainLanguageID ), "+
          $" courses.caller_text) AS description FROM courses " +
          "WHERE immediate_print = 0 ORDER BY course_order", Trl.T("Next not called course"));
        AddKeyType(bitAll, catInfo, 60, Trl.T("Show course order numbers"));
        CodeDescriptionList courseDisplayModeOptions = new CodeDescriptionList()
        {
          new CodeDescription(0, Trl.T("Switch between display modes")),
          new CodeDescription(1, Trl.T("Go to transaction display mode")),
          new CodeDescription(2, Trl.T("Go to course display mode"))
        };
        AddKeyType(bitAll, catInfo, 61, Trl.T("Switch course display mode"), courseDisplayModeOptions);
        // Uses the same -1 prefix-row technique as "Toggle current course", here labelled "Last
        // called course", with "All courses" as the extra label.
        AddKeyType(bitAll, catTable, 64, Trl.T("Re-send course on production centers"),
          "SELECT allCourses.id, allCourses.description FROM (" +
          "  SELECT -1 AS id, -1 AS course_order, "+SqlHelper.Quote(Trl.T("Last called course"))+" AS description FROM DUAL " +
          "  UNION SELECT id, course_order, CAST(course_order AS VARCHAR(30))||' '||" +
          $" COALESCE( "+
          $" (SELECT description FROM lan_courses WHERE parent_id = courses.id AND field_name = 'INDICATOR_TEXT' AND language_id = !!TillKeysCurrentLanguageID ), "+
          $" (SELECT description FROM lan_courses WHERE parent_id = courses.id AND field_name = 'INDICATOR_TEXT' AND language_id = !!MainLanguageID ), "+
          $" courses.indicator_text) AS description " +
          " FROM courses " +
          $") allCourses ORDER BY allCourses.course_order", Trl.T("All courses"));
        // Unlike the other course queries, this one returns id, course_order and description as
        // three columns.
        AddKeyType(bitAll, catTable, 65, Trl.T("Don't send to production centers"),
          $"SELECT id, course_order, "+
          $"COALESCE( "+
          $" (SELECT description FROM lan_courses WHERE parent_id = courses.id AND field_name = 'INDICATOR_TEXT' AND language_id = !!TillKeysCurrentLanguageID ), "+
          $" (SELECT description FROM lan_courses WHERE parent_id = courses.id AND field_name = 'INDICATOR_TEXT' AND language_id = !!MainLanguageID ), "+
          $" courses.indicator_text) AS description " +
          $"FROM courses WHERE 1=1 ORDER BY course_order", Trl.T("All courses"));
        AddKeyType(bitAll, catTable, 66, Trl.T("Send now to production centers"));
        AddKeyType(bitAll, catInfo, 73, Trl.T("Show seat numbers."));
        CodeDescriptionList seatSelectionType = new CodeDescriptionList()
        {
          new CodeDescription( 0, Trl.T( "Select next numeric seat." ) ),
          new CodeDescription( 1, Trl.T( "Select numeric seat." ) ),
          new CodeDescription( 2, Trl.T( "Key Seat." ) ),
          new CodeDescription( 3, Trl.T( "Select alphanumeric seat." ) ),
          new CodeDescription( 4, Trl.T( "Reset current seat." ) ),
        };
        // Option codes 0 to 4 cover next, numeric, key, alphanumeric and reset seat selection.
        AddKeyType( bitAll, catInfo, 74, Trl.T("Select seat number."), seatSelectionType );
        CodeDescriptionList seatDisplayModeOptions = new CodeDescriptionList()
        {
          new CodeDescription( 0, Trl.T( "Switch between display modes" ) ),
          new CodeDescription( 1, Trl.T( "Go to transaction display mode" ) ),
          new CodeDescription( 2, Trl.T( "Go to seat display mode" ) )
        };
        AddKeyType( bitAll, catInfo, 80, Trl.T( "Switch seats display mode." ), seatDisplayModeOptions );
      }

      CodeDescriptionList dietaryTypes = new CodeDescriptionList()
      {
        new CodeDescription(0, Trl.T("Numeric keypad")),
        new CodeDescription(1, Trl.T("Alphanumeric keypad"))
      };
      // Uses a separate two-entry keypad list rather than the earlier codeTypes list.
      AddKeyType( bitAll, catInfo, 133, Trl.T( "Items dietary information" ), dietaryTypes ); 
      AddKeyType( bitAll, catGeneric, 70, Trl.T("Call external program"),
        "SELECT id, CAST(code AS VARCHAR(30))||' '||description descr FROM external_programs ORDER BY code");
      AddKeyType(bitAll, catTable, 39, Trl.T("Change guests number"));
      // Table key types need the restaurant_tables data set. "Change guests number" just above
      // does not.
      if (restaurantTables)
      {
        CodeDescriptionList chooseTableOptions = new CodeDescriptionList()
        {
          new CodeDescription(1, Trl.T("Only table number (current hall)")),
          new CodeDescription(2, Trl.T("Table number and bill number (current hall)")),
          new CodeDescription(3, Trl.T("Only table number (any hall)")),
          new CodeDescription(4, Trl.T("Table number and bill number (any hall)"))
        };
        AddKeyType(bitAll, catTable, 71, Trl.T("Choose table by number"), chooseTableOptions);
        AddKeyType(bitAll, catTable, 72, Trl.T("Change default hall"));
        // Set only for the six listed keyboard types. It gates both "Tables" (75) and the
        // read-only tables overview (79).
        bool tableCondition = false;
        if (KeyboardType == KeyboardTypes.EnhancedTouch || KeyboardType == KeyboardTypes.PocketPC ||
            KeyboardType == KeyboardTypes.EnhancedPocketPC || KeyboardType == KeyboardTypes.EnhancedPopupLayer ||
            KeyboardType == KeyboardTypes.EnhancedPocketPCPopup || KeyboardType == KeyboardTypes.KeyPlaceholderConversion)
        {
          tableCondition = true;
        }
        if (tableCondition)
        {
          AddKeyType(bitAll, catTable, 75, Trl.T("Tables"));
        }
        CodeDescriptionList tableListOptions = new CodeDescriptionList()
        {
          new CodeDescription(1, Trl.T("For every hall")),
          new CodeDescription(2, Trl.T("Only for current hall")),
        };
        AddKeyType(bitAll, catTable, 76, Trl.T("List suspended transactions by table"), tableListOptions);
        // "Read message" additionally needs a kitchen monitor number greater than zero.
        if (Admin.CurrentKitchenMonitorNumber > 0)
        {
          AddKeyType(bitAll, catTable, 78, Trl.T("Read message"));
        }
        if (tableCondition)
        {
          AddKeyType(bitAll, catTable, 79, Trl.T("Show tables overview (read-only)"));
        }

      }
      // Language options are coded by Trl.LanguageCodeToHash of each language key and labelled by
      // the dictionary value. Both language keys share the same list, and neither is registered
      // when no languages are available.
      StringDictionary languages = Trl.GetAvailableLanguages();
      if (languages.Count > 0)
      {
        CodeDescriptionList languageOptions = new CodeDescriptionList();
        foreach (string language in languages.Keys)
        {
          languageOptions.Add(new CodeDescription(
            Trl.LanguageCodeToHash(language), languages[language]));
        }
        AddKeyType(bitAll, catGeneric, 68, Trl.T("Change operator language"), languageOptions);
        AddKeyType(bitAll, catGeneric, 69, Trl.T("Change customer language"), languageOptions);
      }
      // The three Offer keys list article causals with causal_type 1. Each pairs the query with
      // "Choose from list" as its extra label.
      AddKeyType(bitAll, catModifyItem, 112, Trl.T("Offer article"),
        "SELECT id, code, "+
          $"COALESCE( "+
          $" (SELECT description FROM lan_article_causals WHERE parent_id = article_causals.id AND field_name = 'DESCRIPTION' AND language_id = !!TillKeysCurrentLanguageID ), "+
          $" (SELECT description FROM lan_article_causals WHERE parent_id = article_causals.id AND field_name = 'DESCRIPTION' AND language_id = !!MainLanguageID ), "+
          $" article_causals.description) AS description "+
        "FROM article_causals " +
        " WHERE causal_type = 1 ORDER BY code", Trl.T("Choose from list"));
      AddKeyType(bitAll, catModifyItem, 114, Trl.T("Offer transaction"),
        "SELECT id, code, "+
          $"COALESCE( "+
          $" (SELECT description FROM lan_article_causals WHERE parent_id = article_causals.id AND field_name = 'DESCRIPTION' AND language_id = !!TillKeysCurrentLanguageID ), "+
          $" (SELECT description FROM lan_article_causals WHERE parent_id = article_causals.id AND field_name = 'DESCRIPTION' AND language_id = !!MainLanguageID ), "+
          $" article_causals.description) AS description "+
        "FROM article_causals " +
        " WHERE causal_type = 1 ORDER BY code", Trl.T("Choose from list"));
      AddKeyType(bitAll, catModifyItem, 117, Trl.T("Offer last article"),
        $"SELECT id, code, "+
          $"COALESCE( "+
          $" (SELECT description FROM lan_article_causals WHERE parent_id = article_causals.id AND field_name = 'DESCRIPTION' AND language_id = !!TillKeysCurrentLanguageID ), "+
          $" (SELECT description FROM lan_article_causals WHERE parent_id = article_causals.id AND field_name = 'DESCRIPTION' AND language_id = !!MainLanguageID ), "+
          $" article_causals.description) AS description "+
        "FROM article_causals " +
        " WHERE causal_type = 1 ORDER BY code", Trl.T("Choose from list"));
      // The three Discard keys use the same query shape but filter on causal_type 2.
      AddKeyType(bitAll, catModifyItem, 115, Trl.T("Discard article"),
        "SELECT id, code, "+
          $"COALESCE( "+
          $" (SELECT description FROM lan_article_causals WHERE parent_id = article_causals.id AND field_name = 'DESCRIPTION' AND language_id = !!TillKeysCurrentLanguageID ), "+
          $" (SELECT description FROM lan_article_causals WHERE parent_id = article_causals.id AND field_name = 'DESCRIPTION' AND language_id = !!MainLanguageID ), "+
          $" article_causals.description) AS description "+
        "FROM article_causals " +
        " WHERE causal_type = 2 ORDER BY code", Trl.T("Choose from list"));
      AddKeyType(bitAll, catModifyItem, 116, Trl.T("Discard transaction"),
        "SELECT id, code, "+
          $"COALESCE( "+
          $" (SELECT description FROM lan_article_causals WHERE parent_id = article_causals.id AND field_name = 'DESCRIPTION' AND language_id = !!TillKeysCurrentLanguageID ), "+
          $" (SELECT description FROM lan_article_causals WHERE parent_id = article_causals.id AND field_name = 'DESCRIPTION' AND language_id = !!MainLanguageID ), "+
          $" article_causals.description) AS description "+
       "FROM article_causals " +
        " WHERE causal_type = 2 ORDER BY code", Trl.T("Choose from list"));
      AddKeyType(bitAll, catModifyItem, 118, Trl.T("Discard last article"),
        "SELECT id, code, "+
          $"COALESCE( "+
          $" (SELECT description FROM lan_article_causals WHERE parent_id = article_causals.id AND field_name = 'DESCRIPTION' AND language_id = !!TillKeysCurrentLanguageID ), "+
          $" (SELECT description FROM lan_article_causals WHERE parent_id = article_causals.id AND field_name = 'DESCRIPTION' AND language_id = !!MainLanguageID ), "+
          $" article_causals.description) AS description "+
        "FROM article_causals " +
        " WHERE causal_type = 2 ORDER BY code", Trl.T("Choose from list"));

      AddKeyType(bitAll, catGeneric, 120, Trl.T("Join articles on screen"));
      // Only the removable item types whose data exist are offered. With none of customers,
      // subsidies or restaurant tables defined, the list holds just codes 4, 5, 6 and 8. Codes 3
      // and 7 come and go together with restaurant tables.
      CodeDescriptionList reset = new CodeDescriptionList();
      if (customersDefined)
      {
        reset.Add(new CodeDescription(1, Trl.T("Customer")));
      }
      if (subsidiesDefined)
      {
        reset.Add(new CodeDescription(2, Trl.T("Subsidy")));
      }
      if (restaurantTables)
      {
        reset.Add(new CodeDescription(3, Trl.T("Table")));
        reset.Add(new CodeDescription(7, Trl.T("Course Caller")));
      }
      reset.Add(new CodeDescription(4, Trl.T("Discount")));
      reset.Add(new CodeDescription(5, Trl.T("Manual Promotion")));
      reset.Add(new CodeDescription(6, Trl.T("Transaction causal")));
      reset.Add(new CodeDescription(8, Trl.T("Payment")));
      AddKeyType(bitAll, catGeneric, 121, Trl.T("Remove item type"), reset);
      AddKeyType(bitAll, catPayment, 122, Trl.T("Manual Taxes"), "SELECT id, code, description FROM manual_taxes ORDER BY code",
         Trl.T("Choose from list"));
      AddKeyType(4, catGeneric, 123, Trl.T("Select last item"));
      AddKeyType(4, catGeneric, 124, Trl.T("Clear selection"));

      CodeDescriptionList resetPromotions = new CodeDescriptionList()
      {
        new CodeDescription(1, Trl.T("Remove transaction-level promotions")),
        new CodeDescription(3, Trl.T("Remove all manual promotions"))
      };
      AddKeyType(bitAll, catGeneric, 125, Trl.T("Reset promotions"), resetPromotions);

      CodeDescriptionList sellPointTypeOptions = new CodeDescriptionList()
      {
        new CodeDescription(1, Trl.T("Enter enable/disable mode")),
        new CodeDescription(2, Trl.T("Enable all keys"))
      };
      AddKeyType(bitAll, catGeneric, 129, Trl.T("Enable/disable keys"), sellPointTypeOptions);

      // These two key types are added only when the system country parameter equals 250.
      if ((int)Admin.SystemParameters.Country == 250)
      {
        CodeDescriptionList options = new CodeDescriptionList()
        {
          new CodeDescription(1, Trl.T("Single print")),
          new CodeDescription(2, Trl.T("Multiple print")),
        };
        // Both entries, codes 1 and 4, share the single-print or multiple-print options as a
        // nested second level.
        AddKeyType(bitAll, catGeneric, 130, Trl.T("Expenses note"), new CodeDescriptionList()
        {
          new CodeDescription(1, Trl.T("Bill (non fiscal)"), options),
          new CodeDescription(4, Trl.T("Receipt or invoice"), options),
        });

        AddKeyType(bitAll, catGeneric, 131, Trl.T("Certification Info"));
      }
      AddKeyType(bitAll, catGeneric, 132, Trl.T("Reconfigure till via QR Code"));
      // The option list is built inline: article, menu or transaction.
      AddKeyType(bitAll, catModifyItem, 144, Trl.T("Swap"), new CodeDescriptionList()
      {
        new CodeDescription(1, Trl.T("Article")),
        new CodeDescription(2, Trl.T("Menu")),
        new CodeDescription(3, Trl.T("Transaction"))
      });
      // This is the last registration, and unlike "Change VAT with recalc." it takes no query or
      // options.
      AddKeyType(bitAll, catPayment, 146, Trl.T("Reset VAT with recalc."));
    }
  }
}
