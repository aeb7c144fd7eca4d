/*
 * Loads the current shop's price level schedules once, in the constructor, and answers two queries
 * from that array. One asks whether a price level's deploy is enabled and already due. The other
 * asks how long until a deploy later today, to shorten a refresh interval. The array stays null
 * when there is no shop or no schedule table, and both queries then return their defaults.
 */
using System;
using System.Linq;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.Core.DataClasses;
using Plugin.PricelevelsDeployer.SharedClasses.DataClasses;

namespace Plugin.PricelevelsDeployer.SharedClasses
{
    public class Library
    {
        protected readonly BLogic _bLogic;
        public DbShopPricelevelSchedule[] ShopPricelevelSchedules { get; private set; }
        public Library(BLogic bl)
        {
            // A null business logic throws at once, so later code uses _bLogic without checks.
            _bLogic = bl ?? throw new NullReferenceException("the instance of business logic in null");
            if (_bLogic.DB.Shop != null && _bLogic.DB.TableExists("shop_pricelevel_schedules"))
            {
                // The shop ID is an int, formatted straight into the query text.
                var sql = string.Format("SELECT * FROM shop_pricelevel_schedules WHERE shop_id = {0}", _bLogic.DB.Shop.ID);

                ShopPricelevelSchedules = bl.DB.SelectObjectArray<DbShopPricelevelSchedule>(sql, int.MaxValue, false);
            }
        }

        public bool IsActiveNextPricelevel(int pricelevelId)
        {
            var result = false;
            if (ShopPricelevelSchedules != null)
            {
                // When several schedules share a price level, only the first one is used.
                DbShopPricelevelSchedule tmpSchedule = ShopPricelevelSchedules.FirstOrDefault(x => x.PricelevelID == pricelevelId);

                if (tmpSchedule != null)
                {
                    result = tmpSchedule.IsDeployEnabled;
                    if (result)
                    {
                        // An enabled schedule whose timestamp is still in the future gives false.
                        result = tmpSchedule.DeployTimestamp < DateTime.Now;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// A nextUpdate of zero ticks is treated as having no interval yet, so any positive time
        /// until a deploy today replaces it.
        /// </summary>
        public TimeSpan GetNextUpdateTimeSpan(TimeSpan nextUpdate, int pricelevelId)
        {
            if (ShopPricelevelSchedules != null)
            {
                DbShopPricelevelSchedule tmpSchedule = ShopPricelevelSchedules.FirstOrDefault(x => x.PricelevelID == pricelevelId);

                // Only deploys later today count; past ones, and ones on later days, leave
                // nextUpdate as it is.
                if (tmpSchedule != null && tmpSchedule.DeployTimestamp > DateTime.Now && tmpSchedule.DeployTimestamp.Date == DateTime.Today)
                {
                    TimeSpan newTimeSpan = tmpSchedule.DeployTimestamp - DateTime.Now;
                    // For example, a deploy at 14:30 with the time now 14:00 gives 30 minutes.
                    // That replaces a nextUpdate of one hour or of zero, but not one of 10
                    // minutes.
                    if (newTimeSpan.Ticks != 0 && (nextUpdate.Ticks == 0 || newTimeSpan.Ticks < nextUpdate.Ticks))
                    {
                        nextUpdate = newTimeSpan;
                    }
                }

            }

            return nextUpdate;
        }

    }
}
