/*
 * Register keeps the business logic and subscribes to record modification, so it must run before
 * the handler can query. For each till record passed in, the handler looks up that till's latest
 * planned switch dated up to now. It overwrites the till's template and default price level with
 * that switch's positive values.
 */
using System;
using System.Linq;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.BusinessLogic.Plugins;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.DbHelper;
using QUAVORIX.Debug;


namespace Plugin.TillTemplatesAndPricelevelsChange.Frontend
{
	public class Registration : IPlugin
	{

		private BLogic BL;


		public void Register(BLogic bl, PluginManager PM)
		{
			BL = bl;

			PM.OnModifyRecordData += new ModifyRecordDataEvent(PM_OnModifyRecordData);
		}

		private void PM_OnModifyRecordData(LocalDBClassBase record)
		{
			int newTillTemplateID = 0;
			int newPricelevelID = 0;

			// Any record that is not a DbTill passes through untouched.
			DbTill till = record as DbTill;
			if (till != null)
			{
				try
				{
					// Newest-first sorting puts the most recent switch already due at index 0.
					// With switches from yesterday and last week, yesterday's wins.
					string filter = string.Format("SELECT switch_date, till_template_id, pricelevel_id FROM till_tpl_pl_planning_switches WHERE switch_date <= " + SqlHelper.TO_DATE(DateTime.Now) + " AND till_id = {0} ORDER BY switch_date DESC", till.ID);
					DbTillTemplatesPricelevelsPlanning[] switchEntries = BL.DB.SelectObjectArray<DbTillTemplatesPricelevelsPlanning>(filter, int.MaxValue, false);
					
					if ((switchEntries != null) && (switchEntries.Count() > 0))
					{

						// Only the latest row counts. A zero field there keeps the till's setting,
						// and older rows do not fill it in.
						if (switchEntries[0].NewPricelevelID > 0)
						{
							newPricelevelID = switchEntries[0].NewPricelevelID;
						}
						if (switchEntries[0].NewTillTemplateID > 0)
						{
							newTillTemplateID = switchEntries[0].NewTillTemplateID;
						}

					}

				}
				catch(Exception e)
				{
					// A failed query is logged, and the till keeps its settings.
					Trace.LogException(e);
				}

				if (newTillTemplateID > 0)
				{
					till.TillTemplateID = newTillTemplateID;
				}

				if (newPricelevelID > 0)
				{
					till.DefaultPricelevelID = newPricelevelID;
				}

			}

		}

	}

}
