/*
 * Holds one row of the report_templates table, with each field bound to a column by DbField and
 * Code marked as the unique key member. The nested PrintModes and ReportStart enums type the
 * print_mode and start_date columns, so those columns hold the enum numbers. Each enum also
 * carries its own fixed serialization names.
 */
#pragma warning disable 1587
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.Serialization;
using QUAVORIX.Serialization.XMLs;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;
using DataRow = System.Data.DataRow;

namespace QUAVORIX.Core.DataClasses
{
	/// <remarks/>
	[DbTable("report_templates")]
	[SerializationMapAttribute("DbReportTemplate-3c7a1728-3305-4442-973d-c519d1a830d2")]
	[SerializationCompatibilityMapAttribute("QUAVORIX.FrontEnd.DataClasses.DbReportTemplate")]
	public class DbReportTemplate:LocalDBClassBase
	{
		/// <summary>
		/// Print preivw modality settings
		/// </summary>
		[SerializationMapAttribute("DbReportTemplate+PrintModes-9e150161-c085-484d-9f57-93cf3bebd169")]
		[SerializationCompatibilityMapAttribute("QUAVORIX.FrontEnd.DataClasses.DbReportTemplate+PrintModes")]
		public enum PrintModes:Int32{
			/// <summary>
			/// Sended to printer
			/// </summary>
			Print = 0,
			/// <summary>
			/// Show windows preview
			/// </summary>
			ShowPreview = 1,
			/// <summary>
			/// Only for saving in journals
			/// </summary>
			OnlyJournal = 2,
			/// <summary>
			/// Archive through Prompt continue the numbering from 3 to 6. PrintMode is stored as
			/// its number, so existing members must keep their values.
			/// </summary>
			Archive = 3,
			AutomaticPrint = 4,
			NeverPrint = 5,
			Prompt = 6,
			/// <summary>
			/// These four add names, not values: Preview and PrintPreview are 1, PrintOnly is 0 and
			/// NoPrinting is 5. A stored 1 therefore reads back equal to ShowPreview whichever name
			/// set it, and a switch may use only one name per number.
			/// </summary>
			Preview = ShowPreview,
			PrintPreview = ShowPreview,
			PrintOnly = Print,
			NoPrinting = NeverPrint
		}
       /// <summary>
       /// Report starting date
       /// </summary>
       [SerializationMapAttribute("DbReportTemplate+ReportStart-447a400c-90b2-4bc3-a635-9b6cc9fc47cb")]
       [SerializationCompatibilityMapAttribute("QUAVORIX.FrontEnd.DataClasses.DbReportTemplate+ReportStart")]      
       public enum ReportStart:int{
           /// <summary>
           /// Day opening date
           /// </summary>
           DayStart = 1,
           /// <summary>
           /// Current shift opening date
           /// </summary>
           PrimaryShiftStart=2,
           /// <summary>
           /// Currnet secondary shift opening date
           /// </summary>
           SecondaryShiftStart=3,
		   /// <summary>
		   /// Data from bookkeeping date
		   /// </summary>
		   BookkeepingDate = 4,           
		   /// <summary>
		   /// Values 5 to 8 continue after BookkeepingDate. There is no member for 0, so a new
		   /// template whose StartDate was never set holds 0, which matches no name here.
		   /// </summary>
		   LastPrimaryAndSecondaryShif = 5,
		   LastReport = 6,
		   LastReportZ = 7,
		   LastSecondaryAndPrimaryShif = 8
       }		

		/// 
		[DbField("id")]
		public int ID;
		/// 
		[DbField("code",IsUniqueKeyMember=true)]
		public int Code;
		/// 
		[DbField("description")]
		public string Description;
		/// 
		[DbField("template")]
		public string Template;
		/// 
		[DbField("use_local_db")]
		public bool UseLocalDB;
		/// 
		[DbField("operator_filter")]
		public bool OperatorFilter;
		/// 
		[DbField("till_filter")]
		public bool TillFilter;
		/// 
		[DbField("shop_filter")]
		public bool ShopFilter;
		/// 
		[DbField("can_edit_dates")]
		public bool CanEditDate;
		/// 
		[DbField("print_mode")]
		public PrintModes PrintMode;
		/// 
		[DbField("start_date")]
		public ReportStart StartDate;
		/// 
		[DbField("report_template_week")]
		public int ReportTemplateWeek;
	}
}

#pragma warning restore 1587
