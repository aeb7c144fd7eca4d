/*
 * Record type for TILL_LAYER_SCHEDULING, with a FldName constant beside each field that repeats
 * its column name. Each row pairs a till with a layer between StartTime and EndTime, which are
 * stored as plain integers rather than DateTime, so their unit is set by whatever code reads them.
 */
using QUAVORIX.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.FrontEnd.UserInterface;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.FrontEnd.UserInterface.WPF.Controls;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace Plugin.BrareVik.Frontend
{
    [DbTable("TILL_LAYER_SCHEDULING")]
    public class DbTillLayerScheduling : LocalDBClassBase
    {
        public const string TblName = "TILL_LAYER_SCHEDULING";
        public const string FldNameId = "ID";
        [DbField("ID")]
        public int Id;
        public const string FldNameTillId = "TILL_ID";
        [DbField("TILL_ID")]
        public int TillId;
        public const string FldNameStartTime = "START_TIME";
        [DbField("START_TIME")]
        public int StartTime;
        public const string FldNameEndTime = "END_TIME";
        [DbField("END_TIME")]
        public int EndTime;
        public const string FldNameLayerId = "LAYER_ID";
        [DbField("LAYER_ID")]
        public int LayerId;
    }
}
