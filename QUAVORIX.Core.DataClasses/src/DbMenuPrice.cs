/*
 * Holds one menu item's price at one price level, mapped to the menu_prices table, where menu and
 * price level together form the unique key. CompareTo ranks two prices by their price level's
 * priority, then its global flag, then its code, and the > and < operators delegate to it.
 */
using System;
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
  [Serializable]
  [DbTable("menu_prices")]
  [SerializationMap("DbMenuPrice-231c02cd-c395-4f72-8f79-287beeb6f611")]
  [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbMenuPrice")]
  public class DbMenuPrice: LocalDBClassBase
  {
    [DbField("id")] public int ID;
    [DbField("menu_id", IsUniqueKeyMember = true)] public int MenuID;
    [DbField("pricelevel_id", IsUniqueKeyMember = true)] public int PricelevelID;
    [DbField("price")] public decimal Price;
    [DbField("formula")] public string Fomula;

    public decimal? OriginalPrice;

    /// <summary>
    /// These price level details come from their own columns or from the full constructor, and
    /// CompareTo reads only these three.
    /// </summary>
    [DbField("Priority")] private decimal? pricelevelPriority;
    [DbField("PLIsGlobal")] private bool? pricelevelIsGlobal;
    [DbField("PLCode")] private string pricelevelCode;

    public DbMenuPrice()
    {
    }

    public DbMenuPrice(
      int menuId,
      decimal price, string formula, int pricelevelId,
      decimal pricelevelPriority, bool pricelevelIsGlobal, string pricelevelCode)

    {
      MenuID = menuId;
      Price = price;
      Fomula = formula;
      this.PricelevelID = pricelevelId;
      this.pricelevelPriority = pricelevelPriority;
      this.pricelevelIsGlobal = pricelevelIsGlobal;
      this.pricelevelCode = pricelevelCode;
    }

    public int CompareTo(DbMenuPrice newPrice)
    {
      // A higher priority wins outright. A null priority on either side makes this test false, so
      // null against 3 falls through to the later checks.
      if(pricelevelPriority > newPrice.pricelevelPriority)
        return 1;

      if(pricelevelPriority == newPrice.pricelevelPriority
         && pricelevelIsGlobal != null
         && pricelevelIsGlobal.Value == true
         && (newPrice.pricelevelIsGlobal == null || newPrice.pricelevelIsGlobal.Value == false))
        return 1;

      // With equal priority and flag, the code that sorts earlier ranks higher, so "A" against "B"
      // returns 1.
      if(pricelevelPriority == newPrice.pricelevelPriority
         && pricelevelIsGlobal == newPrice.pricelevelIsGlobal
         && pricelevelCode.CompareTo(newPrice.pricelevelCode) < 0)
        return 1;

      if(pricelevelPriority == newPrice.pricelevelPriority
         && pricelevelIsGlobal == newPrice.pricelevelIsGlobal
         && pricelevelCode == newPrice.pricelevelCode)
        return 0;

      // Reached when the other price ranks higher, including equal priority where only the other
      // price level is global.
      return -1;
    }

    public static bool operator >(DbMenuPrice lPrice, DbMenuPrice rPrice)
    {
      return lPrice.CompareTo(rPrice) > 0;
    }

    public static bool operator <(DbMenuPrice lPrice, DbMenuPrice rPrice)
    {
      return lPrice.CompareTo(rPrice) < 0;
    }

    public string PricelevelCode { get { return pricelevelCode; } }
  }
}
