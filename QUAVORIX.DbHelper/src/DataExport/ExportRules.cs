/*
 * Keeps an ordered list of TableRule entries that can be built up, copied, stored as XML in a file
 * and searched by rule name. Load and Save use the XML serialization extension methods and log
 * failures instead of throwing. Load returns null for a missing, empty or unreadable file, and in
 * that case the filename constructor keeps its empty list.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.IO;

using QUAVORIX.Serialization.XMLs;
using System.Xml.Serialization;

namespace QUAVORIX.DbHelper.DataExport {

    public class ExportRules {
        public List<TableRule> Rules = new List<TableRule>(10);


        #region ***** constructors & static loader functions ******************
        public ExportRules() { }
        public ExportRules(string filename) {
            var er = ExportRules.Load(filename);
            if(er != null) {
                this.Rules = er.Rules;
            }
        }


        /// <summary>
        /// Copies each rule through TableRule's copy constructor, so the new list holds its own
        /// TableRule objects.
        /// </summary>
        public ExportRules(ExportRules er) {
            foreach(TableRule tr in er.Rules) {
                TableRule ltr = new TableRule(tr);
                this.Rules.Add(ltr);
            }
        }
        #endregion



        #region ***** Functions to add ******************
        /// <summary>
        /// The Add overloads ignore null arguments and store the given rule objects themselves,
        /// without copying.
        /// </summary>
        public void Add(TableRule tr) {
            if(tr != null) {
                this.Rules.Add(tr);
            }
        }

        public void Add(List<TableRule> ltr) {
            if(ltr != null) {
                this.Rules.AddRange(ltr);
            }
        }

        public void Add(ExportRules er) {
            if(er != null) {
                this.Rules.AddRange(er.Rules);
            }
        }

        /// <summary>
        /// Assigns a new list instead of clearing the old one, so a list obtained earlier from
        /// Rules keeps its contents.
        /// </summary>
        public void Clear() {
            if(Rules != null) {
                Rules = new List<TableRule>(10);
            }
        }
        #endregion



        #region ***** Load / Save ******************
        public static ExportRules Load(string filename) {
            ExportRules erules = null;
            if(!string.IsNullOrWhiteSpace(filename) && File.Exists(filename)) {
                try {
                    string content = File.ReadAllText(filename);
                    if(!string.IsNullOrWhiteSpace(content)) {
                        erules = content.FromStringXMLToObject<ExportRules>();
                    }
                } catch(Exception e) {
                    erules = null;
                    QUAVORIX.Core.Debug.Trace.LogException(e, "Error in ExportRules.Load() ");
                }
            }
            return erules;
        }


        /// <summary>
        /// Writes the rules as XML and replaces any existing file. Nothing is written when the
        /// filename or the serialized text is blank, and errors are logged rather than thrown.
        /// </summary>
        public static void Save(string filename, ExportRules rules) {
            if(!string.IsNullOrWhiteSpace(filename)) {
                try {
                    string output = rules.ToStringXML(true);
                    if(!string.IsNullOrWhiteSpace(output)) {
                        File.WriteAllText(filename, output);
                    }
                } catch(Exception e) {
                    QUAVORIX.Core.Debug.Trace.LogException(e, "Error in ExportRules.Save() ");
                }
            }
        }

        public void Save(string filename) {
            ExportRules.Save(filename, this);
        }
        #endregion


        #region ***** Search ******************
        /// <summary>
        /// Returns the first rule whose RuleName equals the name exactly, case-sensitively, or null
        /// for an empty name or when no rule matches.
        /// </summary>
        public TableRule GetRule(string rulename) {
            TableRule retrule = null;
            if(!string.IsNullOrEmpty(rulename) && this.Rules.Count > 0) {
                retrule = this.Rules.Cast<TableRule>().Where(tr => tr.RuleName == rulename).FirstOrDefault();
            }
            return retrule;
        }
        #endregion

    }
}
