/*
 * Wraps one customer search input, made of either local WinForms controls or remote terminal
 * controls, and turns its text into an SQL filter. A constructor takes the first settings record
 * and sets the label from its SearchFieldName. AddField attaches more records with the same
 * SearchFieldNameID, so one input can search several columns. Value, LabelText and BtnSearch read
 * the local control first and fall back to the remote one. SqlCustomersSearch builds one " AND
 * (... OR ...) " clause over all attached records, and MandatorySearchFilled checks the shared
 * text against any record marked mandatory.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.FrontEnd.Terminal;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.BusinessLogic;


namespace Plugin.AdvancedCustomerManagement.FrontEnd
{
  public class CustExtSearchField
  {
    // local controls
    private TextBox edSearch;
    private Label lblSearch;
    private PosButton2 btnSearch;

    // remote controls
    private RemoteTextEdit edSearchRemote;
    private RemoteLabel lblSearchRemote;
    private RemoteButton btnSearchRemote;

    /// <summary>
    /// Holds the first record's SearchFieldName, and AddField never changes it.
    /// </summary>
    private string fieldDescription;

    // which button is being used
    public Object BtnSearch
    {
      // The result is typed as object because it is either a PosButton2 or a RemoteButton, so
      // callers must test or cast it.
      get
      {
        if (btnSearch != null)
          return btnSearch;
        else if (btnSearchRemote != null)
          return btnSearchRemote;
        else
          return null;
      }
    }
    
    public string Value
    {
      get
      {
        if (edSearch != null)
          return edSearch.Text;
        else if (edSearchRemote != null)
          return edSearchRemote.Text;
        else
          return "";
      }
      // If neither edit control was set, the assignment is silently dropped.
      set
      {
        if (edSearch != null)
          edSearch.Text = value;
        else if (edSearchRemote != null)
          edSearchRemote.Text = value;
      }
    }

    // the db fields associated when a description is used like Zip and name
    public List<DbCustExtSearchFieldToShow> dataFields = new List<DbCustExtSearchFieldToShow>();
    /// <summary>
    /// Stays -1 until a constructor copies the first record's ID, and AddField compares every later
    /// record against it.
    /// </summary>
    public int SearchFieldNameID = -1;
    public CustExtSearchField(DbCustExtSearchFieldToShow dbData, TextBox tbSearch, Label lbSearch, PosButton2 pbtnSearch)
    {
      // A SearchField that converts to 0 means the column is not searchable, so the constructor
      // rejects it; GetMatchingMode treats 2 as BeginsWith.
      if (QUAVORIX.Utilities.SafeConvert.ToInt32(dbData.SearchField) == 0)
        throw new ApplicationException("Error: Trying to create CustExtSearchField " +
                              "with DbData.SearchField = 0 that means field is not enabled for search");

      dataFields.Add(dbData);
      edSearch = tbSearch;
      lblSearch = lbSearch;
      btnSearch = pbtnSearch;
      // The label is written directly, so lbSearch must not be null.
      lblSearch.Text = dbData.SearchFieldName;
      SearchFieldNameID = dbData.SearchFieldNameID;
      this.fieldDescription = dbData.SearchFieldName;
    }

    public CustExtSearchField(DbCustExtSearchFieldToShow dbData, RemoteTextEdit tbSearch, RemoteLabel lbSearch, RemoteButton pbtnSearch)
    {
      if (QUAVORIX.Utilities.SafeConvert.ToInt32(dbData.SearchField) == 0)
        throw new ApplicationException("Error: Trying to create CustExtSearchField " +
                              "with DbData.SearchField = 0 that means field is not enabled for search");

      dataFields.Add(dbData);
      edSearchRemote = tbSearch;
      lblSearchRemote = lbSearch;
      btnSearchRemote = pbtnSearch;
      lblSearchRemote.Text = dbData.SearchFieldName;
      SearchFieldNameID = dbData.SearchFieldNameID;
      this.fieldDescription = dbData.SearchFieldName;
    }

    public void AddField(DbCustExtSearchFieldToShow dbData)
    {
      // Only records in the same search group may share this input, because they all read the same
      // Value.
      if (dbData.SearchFieldNameID != SearchFieldNameID)
        throw new ApplicationException("Error: Trying to add a search field with different name");
      dataFields.Add(dbData);
    }

    public string LabelText
    {
      get
      {
        if (lblSearch != null)
          return lblSearch.Text;
        else if (lblSearchRemote != null)
          return lblSearchRemote.Text;
        else
          return "";
      }
    }

    public string Description
    {
      get
      {
        return this.fieldDescription;
      }
    }
   
    //checks if all mandatory search fields are filled
    public bool MandatorySearchFilled
    {
      get
      {
        bool retVal = true;
        foreach (DbCustExtSearchFieldToShow dbData in this.dataFields)
        {
          // Every record reads the same Value, so an empty text with any mandatory record gives
          // false, while no mandatory records always give true.
          retVal = retVal && (!dbData.MandatorySearch || (dbData.MandatorySearch && !string.IsNullOrEmpty(this.Value)));
        }
        return retVal;
      }
    }
    public static StringMatchingMode GetMatchingMode(string searchField)
    {
        int nSearchField = QUAVORIX.Utilities.SafeConvert.ToInt32(searchField);        
        // Only 2 selects BeginsWith; every other value, including an unparsable one, selects Like.
        return nSearchField == 2 ? StringMatchingMode.BeginsWith : StringMatchingMode.Like;
    }

    public string SqlCustomersSearch
    {
      get
      {
        string txtSearch = "";
        // The text is upper-cased to match the UPPER(column) comparison below.
        string search = Value.ToUpper();
        if (search != string.Empty)
        {
          txtSearch = " AND (";
          foreach (DbCustExtSearchFieldToShow dbData in this.dataFields)
          {
            bool handled = false;
            string wildcards = search + "%";
            // Example: "MAY" gives "%MAY%" in Like mode and "MAY%" in BeginsWith mode.
            string searchStr = GetMatchingMode(dbData.SearchField) == StringMatchingMode.Like ? "%" + wildcards : wildcards;

            // ANNIVERSARY and COMPANY_ID add the always-true (1=1), so when one of them is
            // attached the whole OR group matches every row.
            if (dbData.FieldIdentifier.Equals("ANNIVERSARY"))
            {
              handled = true;
              txtSearch += "(1=1)";

            }
            if (dbData.FieldIdentifier.Equals("COMPANY_ID"))
            {
              handled = true;
              txtSearch += "(1=1)";
            }
            if (!handled)
            {
              handled = true;
              // FieldIdentifier is used as the column expression as it stands, and only the search
              // value goes through SqlHelper.Quote.
              txtSearch += string.Format("UPPER({0}) LIKE {1}", dbData.FieldIdentifier, QUAVORIX.DbHelper.SqlHelper.Quote(searchStr));
            }
            txtSearch += " OR ";
          }
          // Removes the trailing " OR " (4 characters), for example giving " AND (UPPER(A) LIKE
          // '%X%' OR UPPER(B) LIKE '%X%') ".
          txtSearch = txtSearch.Substring(0, txtSearch.Length - 4) + ") ";

        }
        return txtSearch;
      }
    }
  }
}
