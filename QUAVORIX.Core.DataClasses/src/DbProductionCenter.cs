/*
 * Maps a row of production_centers, keyed by code together with the visibility criteria id. It
 * holds two printer and template pairs, printout behaviours for article creation and course calls,
 * dispenser and notify options, and order number counters. Notifications, CurrentOrderNum and
 * IsBackup carry no DbField attribute, so they are not declared as columns of the table.
 */
using System;
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    [DbTable("production_centers")]
    [Serializable]
    [SerializationMap("DbProductionCenter-e86b6b78-cacd-4ce2-bacd-37a4653d7b73")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbProductionCenter")]
    public class DbProductionCenter : LocalDBClassBase
    {
        [DbField("id")]
        public int ID;

        [DbField("code", IsUniqueKeyMember = true)]
        public int Code;

        [DbField("description")]
        public string Description;

        /// <summary>
        /// Code alone is not the key, so the same code may appear under different visibility
        /// criteria ids.
        /// </summary>
        [DbField("visibility_criteria_id", IsUniqueKeyMember = true)]
        public int VisibilityCriteriaID;

        [DbField("notes1")]
        public string Notes1;

        [DbField("printer1_id")]
        public int Printer1ID;

        [DbField("printer1_template_id")]
        public int Printer1TemplateID;

        [DbField("printer2_id")]
        public int Printer2ID;

        [DbField("printer2_template_id")]
        public int Printer2TemplateID;

        [DbField("article_creation_behavior")]
        public ProductionCenterPrintout ArticleCreationBehavior;

        [DbField("course_call_behavior")]
        public ProductionCenterPrintout CourseCallBehavior;

        [DbField("remove_double_printouts")]
        public bool RemoveDoublePrintouts;

        /// <summary>
        /// A null dispenser column is held as 0.
        /// </summary>
        [DbField("drink_dispenser_iD", Nullable = true, NullValue = 0)]
        public int DrinkDispenserID;

        [DbField("print_only_notifies")]
        public bool PrintOnlyNotifies;

        /// <summary>
        /// MaxOrderNum and LastOrderNum are int columns, while CurrentOrderNum below is a string
        /// with no column behind it.
        /// </summary>
        [DbField("max_order_num")]
        public int MaxOrderNum;

        [DbField("last_order_num")]
        public int LastOrderNum;

        [DbField("print_joined")]
        public ProductionCenterPrintJoinTypes PrintJoined;

        [DbField("join_comments")]
        public bool JoinComments;

        public DbProductionCenterNotification[] Notifications;

        public string CurrentOrderNum;
        /// <summary>
        /// IsBackup starts false for every new instance.
        /// </summary>
        public bool IsBackup = false;
    }
}
