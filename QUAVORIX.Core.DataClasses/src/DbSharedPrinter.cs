/*
 * Maps one row of shared_printers, describing a printer by model, port, queue timings and despool
 * timings, and builds from these fields the descriptor string returned by ToString. The
 * PrinterModels enum numbers fiscal models from 100 upward, which IsFiscal relies on.
 * SpoolingEnabled decides the CanDisable part of the descriptor. A static SystemPrinter instance
 * stands for the system printer. Equality and hashing use only ID, so two instances with the same
 * ID compare equal whatever their other fields hold.
 */
#pragma warning disable 1587
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;
using System.ComponentModel;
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
	[SerializationMapAttribute("DbSharedPrinter-41fb77a8-78aa-4d97-b5ce-51b3ed182c45")]
	[SerializationCompatibilityMapAttribute("QUAVORIX.FrontEnd.DataClasses.DbSharedPrinter")]
	[DbTable("shared_printers")]
	public class DbSharedPrinter:LocalDBClassBase
	{
		/// <remarks/>
		[SerializationMapAttribute("DbSharedPrinter+PrinterModels-7f74fe38-6e7c-459d-b3f2-f28584e5cbd7")]
		[SerializationCompatibilityMapAttribute("QUAVORIX.FrontEnd.DataClasses.DbSharedPrinter+PrinterModels")]
		public enum PrinterModels{
			/// 
			[Trl_T("The system printer")]
			LocalPrinter = 0,
			/// <remarks/>
			[Trl_T("Windows GDI printer.")]
			WindowsBill = 1,
			/// <remarks/>
			[Trl_T("Epson thermal printer TM-T88")]
			TM_T88 = 2,
			/// <remarks/>
			[Trl_T("Epson dot-matrix printer TM-U210")]
			TM_U210 = 3,
			/// <remarks/>
			[Trl_T("Epson dot-matrix printer TM-U300")]
			TM_U300 = 4,
			/// <remarks/>
			[Trl_T("Epson dot-matrix printer TM-U230")]
			TM_U230 = 5,
			/// <remarks/>
			[Trl_T("TM-T88 in graphical mode")]
			BITMAPTM_T88 = 6,
			/// <remarks/>
			[Trl_T("Toshiba B-EP")]
			TOSHIBAB_EP = 7,
			/// <remarks/>
			[Trl_T("Bixolon SPP-R200")]
			SPP_R200=8,
			/// <remarks/>
			[Trl_T("Epson thermal printer TM-T88BTI")]
			TM_T88BTI=9,
			/// <remarks/>
			[Trl_T("TM-M30")]
			PrinterEpsonTMM30_dll=10,
			
			/// Fiscal Printers
			/// 
			[Trl_T("IBM/Custom PD215 fiscal printer")]
			PD_215 = 100,
            /// <remarks/>
            [Trl_T("Networked Epson FP90III")]
            Plugin_EpsonFP90III_dll=101,
            /// <summary>
            /// System has the value 102, so it lies past PD_215 and IsFiscal returns true for it.
            /// </summary>
            System = 102,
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
		[DbField("visibility_criteria_id")]
		public int VisibilityCriteriaID;
		/// 
		[DbField("printer_port")]
		public string PrinterPort;
		/// 
		[DbField("printer_model")]
		public PrinterModels PrinterModel;
		/// 
		[DbField("additional_parameters")]
		public string AdditionalParameters;
		/// 
		[DbField("queue_polling_delay")]
		public int QueuePollingInterval;
		/// 
		[DbField("queue_timeout")]
		public int QueueTimeout;
		/// 
		[DbField("job_despool_interval")]
		public int JobDespoolInterval;
		/// 
		[DbField("job_despool_timeout")]
		public int JobDespoolTimeout;
		/// 
		public bool IsEnabled = true;

		/// <summary>
		/// A single static instance built at type initialization; its ID keeps the default 0, so by
		/// Equals it matches any printer whose ID is 0.
		/// </summary>
		public static DbSharedPrinter SystemPrinter = new DbSharedPrinter {
			PrinterModel = PrinterModels.LocalPrinter,
			Description = Trl.T("System printer")
		};

		/// <summary>
		/// Indica se la stampante selezionata è la stampante di sistema
		/// (nessuna stampante o l'istanza SystemPrinter)
		/// </summary>
		/// <param name="selectedPrinter"></param>
		/// <returns></returns>
		/// <remarks></remarks>
		public static bool IsSystemPrinter (DbSharedPrinter selectedPrinter)
		{
			// A null selection counts as the system printer too; otherwise the argument is
			// compared with SystemPrinter using ==.
			return ((selectedPrinter == null) || (selectedPrinter == SystemPrinter));
		}

		/// <summary>
		/// Indica se la stampante usa lo spooling
		/// (modello diverso dalla stampante locale e
		/// intervallo e timeout di despool positivi)
		/// </summary>
		/// <value></value>
		/// <returns></returns>
		/// <remarks>
		/// </remarks>
		public bool SpoolingEnabled
		{
			get
			{
				// All three conditions must hold; for example, a TM_T88 with JobDespoolInterval 5
				// and JobDespoolTimeout 0 does not spool.
				return (PrinterModel != PrinterModels.LocalPrinter) &&
				       (JobDespoolInterval > 0) &&
				       (JobDespoolTimeout > 0);
			}
		}

		/// <summary>
		/// Indica se una stampante è fiscale
		/// siccome l'enum delle stampanti fiscali
		/// è quelle successice alle altre, basta confrontare:
		/// printerModel >= PrinterModels.PD_215
		/// </summary>
		/// <value></value>
		/// <returns></returns>
		/// <remarks>
		/// </remarks>
		public bool IsFiscal
		{
			get
			{
				// Holds only while every fiscal model has a value of at least 100 and every other
				// model stays below 100; a new model is classed by its number alone.
				return PrinterModel >= PrinterModels.PD_215;
			}
		}

		public override string ToString()
		{
			// Later parts carry their own leading space, so the output reads, for example,
			// "PRINTER  Type=TM-T88" with a double space.
			var result = IsFiscal ? "FISCAL_PRINTER " : "PRINTER ";
			
			// A model whose enum name ends in dll, in any case, has underscores replaced by dots,
			// so PrinterEpsonTMM30_dll becomes Type=PrinterEpsonTMM30.dll. Other names use
			// hyphens, so TM_T88 becomes Type=TM-T88.
			if (PrinterModel.ToString().ToLower().EndsWith("dll")) {
				result += " Type=" + PrinterModel.ToString().Replace("_",".");
			}
			else {
				result += $" Type={PrinterModel.ToString().Replace("_","-")}";
			}
				
			
			// For WindowsBill the port field holds the printer name and is written as Name= even
			// when empty or null; other models add Port= only when the port has text.
			if (PrinterModel == PrinterModels.WindowsBill) {
				result += " Name=" + PrinterPort;
			}
			else {
				if (!String.IsNullOrEmpty(PrinterPort)) {
					result += " Port=" + PrinterPort;
				}
			}
			
			if (PrinterPort != null) {
				if ((PrinterPort.StartsWith(@"\\")) || (PrinterPort.ToLower().StartsWith("raw://")))					{
					result += $@" PollingDelay={QueuePollingInterval} JobTimeout={QueueTimeout * 1000} ";
				}
			}
				

			// Spooling printers get CanDisable=Spool; all others get CanDisable=yes.
			if (SpoolingEnabled) {
				result += " CanDisable=Spool ";
			}
			else {
				result += " CanDisable=yes ";
			}
			// Extra parameters are appended verbatim after the generated parts, followed by a
			// space.
			if (!String.IsNullOrEmpty(AdditionalParameters)) {
				result += AdditionalParameters + " ";
			}
			return result;
		}
      
		/// <summary>
		/// Equal only to another DbSharedPrinter with the same ID; null or an object of another
		/// type gives false.
		/// </summary>
		public override bool Equals(Object obj)
		{
			var dbs = obj as DbSharedPrinter;
			return ((dbs != null) && (dbs.ID == ID));
		}
			      
		public override int GetHashCode()
		{
			// Returns ID directly, matching Equals. Changing ID while the object is in a hash set
			// or used as a dictionary key leaves it in the wrong bucket.
			return ID;
		}
	}
}

#pragma warning restore 1587
