/*
 * Holds two data shapes. The first is a mutable key-press result that is filled in through SetOk,
 * SetWarning or SetError and later shown by the message helper. The second maps rows of the
 * per-shop price level schedule table, which the library loads for the current shop.
 */
using System;
using QUAVORIX.Core.DataClasses;
using Plugin.PricelevelsDeployer.SharedClasses.Enums;

namespace Plugin.PricelevelsDeployer.SharedClasses.DataClasses
{
    public class BeforeKeyPressResult
    {
        public BeforeKeyPressResultStatus Status { get; set; }
        /// <summary>
        /// If true this key press will be marked as processed
        /// </summary>
        public bool Processed { get; set; }
        public string Message { get; set; }
        /// <summary>
        /// Passed unchanged to the message dialog as its timeout, and starts at 0.
        /// </summary>
        public int TimeOut { get; set; }
        public BeforeKeyPressResult()
        {
            Status = BeforeKeyPressResultStatus.Undefined;
            TimeOut = 0;
        }
        /// <summary>
        /// A null processed leaves Processed as it was. TimeOut always ends up equal to timeout,
        /// because the check only skips an assignment that would change nothing, so leaving timeout
        /// out resets TimeOut to 0.
        /// </summary>
        public void SetError(string message, bool? processed = null, int timeout = 0)
        {
            Status = BeforeKeyPressResultStatus.Error;
            Message = message;
            if (processed != null)
            {
                Processed = (bool)processed;
            }
            if (timeout != TimeOut)
            {
                TimeOut = timeout;
            }

        }
        /// <summary>
        /// Same rules as SetError for processed and timeout, but with Warning status.
        /// </summary>
        public void SetWarning(string message, bool? processed = null, int timeout = 0)
        {
            Status = BeforeKeyPressResultStatus.Warning;
            Message = message;
            if (processed != null)
            {
                Processed = (bool)processed;
            }
            if (timeout != TimeOut)
            {
                TimeOut = timeout;
            }
        }
        /// <summary>
        /// Same rules as SetError for processed and timeout, but with Ok status.
        /// </summary>
        public void SetOk(string message, bool? processed = null, int timeout = 0)
        {
            Status = BeforeKeyPressResultStatus.Ok;
            Message = message;
            if (processed != null)
            {
                Processed = (bool)processed;
            }
            if (timeout != TimeOut)
            {
                TimeOut = timeout;
            }
        }
    }

    /// <summary>
    /// Library loads these rows for the current shop and matches them to a price level by
    /// PricelevelID.
    /// </summary>
    [DbTable("shop_pricelevel_schedules")]
    public class DbShopPricelevelSchedule : LocalDBClassBase
    {
        [DbField("id")]
        public int ID;
        [DbField("shop_id")]
        public int ShopID;
        [DbField("is_deploy_enabled")]
        public bool IsDeployEnabled;
        [DbField("deploy_timestamp")]
        public DateTime DeployTimestamp;
        [DbField("pricelevel_id")]
        public int PricelevelID;
    }
}
