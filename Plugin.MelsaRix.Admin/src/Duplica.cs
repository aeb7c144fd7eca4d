/*
 * Copies restaurant data inside the database: a hall record, the tables of a hall with their texts
 * and elements plus the hall's production-center overrides, and the prices of one price level into
 * another. DuplicaSala must run before DuplicaTavoli, because DuplicaTavoli finds the new hall
 * only by looking up the new code in restaurant_halls. Every method builds SQL text by
 * concatenation and runs it through Globals, one row at a time. Each new ID comes from an
 * Oracle-style sequence, and the new row is then read back by its code.
 */
using System;
using System.Linq;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.StandardForms;
using System.Data;
using System.Windows;

namespace Plugin.MelsaRix.Admin
{
    class Duplica
    {

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, for example
        /// O'Neil becomes O''Neil; null gives null, which concatenates as an empty string.
        /// </summary>
        private static string SqlText(object value)
        {
            return value == null ? null : value.ToString().Replace("'", "''");
        }

       /// <summary>
       /// Writes the new code into the caller's record itself, so the caller's record is changed,
       /// then inserts that record as a new row; the shown code always returns true.
       /// </summary>
       public static bool DuplicaSala(DbDataRecord datisaladuplicata, string nuovocodicesala )
        {
            
            datisaladuplicata["code"] = nuovocodicesala;
            Globals.InsertRecord(ref datisaladuplicata, true);

            return true;
        }

        /// <summary>
        /// Returns false when the new hall code is not found, or when a copied table cannot be read
        /// back. Rows inserted before that point stay in the database.
        /// </summary>
        public static bool DuplicaTavoli(DbDataRecord datisalaorigine, string nuovocodicesala)
        {
            string statement;
            DataTable datatavoli;
            DataTable datatesti;
            DataTable dataelementi;

            //recuparo id nuova sala
            statement = "SELECT ID FROM restaurant_halls WHERE code = '"+ SqlText(nuovocodicesala) + "'";
            DataTable datasala = Globals.SelectDataTable(statement);
            // No hall with the new code means nothing is copied at all.
            if (datasala.Rows.Count <= 0) return false;
            // When several halls share the code, the first row returned is used.
            string new_sala_id = datasala.Rows[0]["ID"].ToString();


            {
            
            statement = string.Format("SELECT * FROM restaurant_tables WHERE hall_id = '" + datisalaorigine["ID"] + "'");
            datatavoli = Globals.SelectDataTable(statement);

                if (datatavoli.Rows.Count > 0)
                {
                    foreach (DataRow row in datatavoli.Rows)
                    {
                        //text

                        statement = string.Format("SELECT * FROM table_texts WHERE table_id = '" + row["id"] + "'");

                        // Texts and elements are read by the original table id, before the copy
                        // exists.
                        datatesti = Globals.SelectDataTable(statement);

                        //elementi

                        statement = string.Format("SELECT * FROM tables_elements WHERE table_id = '" + row["id"] + "'");

                        dataelementi = Globals.SelectDataTable(statement);

                        //inserisca table

                        statement = "insert into RESTAURANT_TABLES (ID, CODE, HALL_ID, DESCRIPTION, DEFAULT_BILLS_NUM, LOCK_USED_TABLE, SHARED_TABLE, TABLE_GROUP_ID) values(seq_restaurant_tables.nextval, '";
                        // Code and description pass through SqlText; the remaining columns go in
                        // as quoted text of their current values.
                        statement = statement + SqlText(row["CODE"]) + "' , '";
                        // The copy is attached to the new hall instead of the original one.
                        statement = statement + new_sala_id + "' , '";
                        statement = statement + SqlText(row["DESCRIPTION"]) + "' , '";
                        statement = statement + row["DEFAULT_BILLS_NUM"] + "' , '";
                        statement = statement + row["LOCK_USED_TABLE"] + "' , '";
                        statement = statement + row["SHARED_TABLE"] + "' , '";
                        statement = statement + row["TABLE_GROUP_ID"] + "')";
                        Globals.Server.ExecuteSql(Globals.DbAlias, statement);

                  //recupero id
                        statement = "SELECT ID FROM RESTAURANT_TABLES WHERE code = '" + SqlText(row["CODE"]) + "' and hall_id= '" + new_sala_id + "'";
                        // The insert does not hand back the sequence value, so the new table is
                        // found again by code and new hall. This needs table codes to be unique
                        // within a hall.
                        DataTable idtavolo = Globals.SelectDataTable(statement);
                        if (idtavolo.Rows.Count <= 0) return false;
                        string new_tavolo_id = idtavolo.Rows[0]["ID"].ToString();

                  //inserisca text
                     if (datatesti.Rows.Count > 0)
                     {
                        foreach (DataRow rowtes in datatesti.Rows)
                        {
                                //text
                                statement = "insert into TABLE_TEXTS (ID, TABLE_ID, TEXT_TYPE, POSITION_X, POSITION_Y) values(seq_table_texts.nextval, '";
                                // Each copied text keeps its type and position but points to the
                                // new table.
                                statement = statement + new_tavolo_id + "' , '";
                                statement = statement + rowtes["TEXT_TYPE"] + "' , '";
                                statement = statement + rowtes["POSITION_X"] + "' , '";
                                statement = statement + rowtes["POSITION_Y"] + "')";
                                Globals.Server.ExecuteSql(Globals.DbAlias, string.Format(statement));
                        }
                     }

                        //inserisca elementi
                     if (dataelementi.Rows.Count > 0)
                     {
                        foreach (DataRow rowel in dataelementi.Rows)
                        {
                                //elementi
                                statement = "insert into TABLES_ELEMENTS (ID, TABLE_ID, ICON_ID, POSITION_X, POSITION_Y, POSITION_WIDTH, POSITION_HEIGHT) values(seq_tables_elements.nextval, '";
                                // Each copied element keeps its icon and geometry but points to
                                // the new table.
                                statement = statement + new_tavolo_id + "' , '";
                                statement = statement + rowel["ICON_ID"] + "' , '";
                                statement = statement + rowel["POSITION_X"] + "' , '";
                                statement = statement + rowel["POSITION_Y"] + "' , '";
                                statement = statement + rowel["POSITION_WIDTH"] + "' , '";
                                statement = statement + rowel["POSITION_HEIGHT"] + "')";
                                Globals.Server.ExecuteSql(Globals.DbAlias, string.Format(statement));
                        }
                     }
                    }
                }
            }

           {
               //hall prodcenter overide
            statement = string.Format("SELECT * FROM hall_prodcenter_overrides WHERE hall_id = '" + datisalaorigine["ID"] + "'");
            // Each override of the source hall is recreated for the new hall with the same from
            // and to production centers.
            DataTable overide = Globals.SelectDataTable(statement);
            if (overide.Rows.Count > 0)
            {
                foreach (DataRow row in overide.Rows)
                {
                    statement = "insert into hall_prodcenter_overrides (ID, HALL_ID, FROM_PROD_CENTER_ID, TO_PROD_CENTER_ID) values(SEQ_HALL_PRODCENTER_OVERRIDES.nextval, '";
                    statement = statement + new_sala_id + "' , '";
                    statement = statement + row["FROM_PROD_CENTER_ID"] + "' , '";
                    statement = statement + row["TO_PROD_CENTER_ID"] + "')";

                    Globals.Server.ExecuteSql(Globals.DbAlias, string.Format(statement));
                }
            }
            }
            return true;
        }


        /// <summary>
        /// Returns false when the destination level code is missing. Each source price replaces the
        /// destination price for the same article, and articles priced only in the destination
        /// stay. Example: source A=5, B=7 and destination A=4, C=9 end as A=5, B=7, C=9.
        /// </summary>
        public static bool DuplicaPrezzi(string codelistinoorigine, string codelistinodestinazione)
        {

                    ////recupero id nuova lista destinazione
                        string query = "SELECT ID FROM pricelevels WHERE code = '" + SqlText(codelistinodestinazione) + "'";
                        DataTable datalist = Globals.SelectDataTable(query);
                        if (datalist.Rows.Count == 0) return false;
                        string new_listino_id = datalist.Rows[0]["ID"].ToString();


                        {
            
                            // The source level is resolved by code inside a subquery; an unknown
                            // source code yields no rows, and the method still returns true.
                            query = "SELECT * FROM prices WHERE pricelevel_id = (select ID from pricelevels where code ='"+SqlText(codelistinoorigine)+"')";
                            DataTable datalistino = Globals.SelectDataTable(query);

                            if (datalistino.Rows.Count > 0)
                            {



                                foreach (DataRow row in datalistino.Rows)
                                {
                                         // Deleting first means the destination ends with one
                                         // price per copied article, whether or not it had one
                                         // before.
                                         query = "delete from prices where pricelevel_id='";
                                         query = query + new_listino_id+ "' and article_id= '";
                                         query = query + row["ARTICLE_ID"] + "'";
                                         Globals.Server.ExecuteSql(Globals.DbAlias, string.Format(query));



                                    query = "insert into PRICES(ID, ARTICLE_ID, PRICELEVEL_ID, PRICE) values(seq_PRICES.nextval,'";
                                    query = query + row["ARTICLE_ID"] + "' , '";
                                    query = query + new_listino_id + "' , '";
                                    query = query + row["PRICE"] + "')";
                                    Globals.Server.ExecuteSql(Globals.DbAlias, string.Format(query));
                                }
                            // Shown only when at least one price was copied, with the number of
                            // source rows.
                            MessageBox.Show("Copiato " + datalistino.Rows.Count.ToString()+" prezzi");

                        }
                        }

            return true;
        }
    }
}
