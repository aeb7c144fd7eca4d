/*
 * Holds one scheduled till action: which till, the day of week, the event time and the task to
 * run. The task is kept as a plain int in TaskID rather than as TaskType, so callers compare or
 * cast it against the nested enum.
 */
#pragma warning disable 1587
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;

using QUAVORIX.Serialization.XMLs;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.Core.DataClasses
{
   /// <remarks/>
   [SerializationMapAttribute("DbSchedulableTillTask-2d1fdd93-8b7b-4817-8165-15f04ebc2574")]
   [SerializationCompatibilityMapAttribute("QUAVORIX.FrontEnd.DataClasses.DbSchedulableTillTask")]
   public class DbSchedulableTillTask:LocalDBClassBase
   {
		/// <remarks/>      
      [SerializationMapAttribute("DbSchedulableTillTask+TaskType-e4fb5844-a9f8-4934-b148-b9b4c4e8c5b7")]
      [SerializationCompatibilityMapAttribute("QUAVORIX.FrontEnd.DataClasses.DbSchedulableTillTask+TaskType")]
      public enum TaskType{
		   /// <summary>
		   /// These numbers are stored as plain ints in the event_type column and read back through
		   /// TaskID, so existing values must keep their numbers. New task types need fresh numbers
		   /// appended after 10.
		   /// </summary>
		   DisconnectFromDB 				= 1,
      		/// <summary>
      		/// ConnectToDB through ForceDailyClosingWithCurrentShift run from 2 to 10 without gaps.
      		/// </summary>
      		ConnectToDB 						= 2,
       		Shutdown 							= 3,
      		Reboot 								= 4,
      		ReloadLocalDB 						= 5,
      		CopyJournalsToDB					= 6,
      		SendTransToDb						= 7,
      		ForceDailyClosing					= 8,
      		CopyTracesToDB						= 9,
			ForceDailyClosingWithCurrentShift		= 10,         	
			/// <summary>
			/// Values 11 to 14 follow, so a TaskID of 12 cast to TaskType gives HoldTransaction.
			/// </summary>
			ConnectAndSendJournals = 11,
			HoldTransaction = 12,
			HoldTransactionAndShutdown = 13,
			TerminateTransaction = 14,
			/// <summary>
			/// The last four are aliases: DisconnectFromServer is 1, SendJournals 6, SendTrace 9
			/// and DownloadSnapshot 5, so a switch on TaskType can list only one name of each pair.
			/// </summary>
			DisconnectFromServer = DisconnectFromDB,
			SendJournals = CopyJournalsToDB,
			SendTrace = CopyTracesToDB,
			DownloadSnapshot = ReloadLocalDB
      }

      /// 
      [DbField("id")]
      public int ID;
      /// 
      [DbField("till_id")]
      public int TillID;
      /// 
      [DbField("day_of_week")]
      public Days DayOfWeek;
      /// 
      [DbField("event_time")]
      public int EventTime;
      /// 
      [DbField("event_type")]
      public int TaskID;
   }
}

#pragma warning restore 1587
