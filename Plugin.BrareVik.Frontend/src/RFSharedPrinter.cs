/*
 * Plain data holders pair a shared printer or production center with a backup, each entry starting
 * active, alongside a plugin exception type whose personalization subclass builds a translated
 * message from a form and a reason.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using QUAVORIX.Debug;
using QUAVORIX.Translation;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.UserInterface.WPF.Controls;

namespace Plugin.BrareVik.Frontend
{
    public class RFSharedPrinter
    {
        public DbSharedPrinter SourcePrinter;

        public DbSharedPrinter BackupPrinter;

        public bool Active = true;

        /// <summary>
        /// Both lists start empty rather than null, so callers can add or enumerate without a null
        /// check.
        /// </summary>
        public List<int> ProdCenterPrinter1List = new List<int>();

        public List<int> ProdCenterPrinter2List = new List<int>();
    }

    public class RFProductionCenter
    {
        public DbProductionCenter SourceCenter;

        public DbProductionCenter BackupCenter;

        /// <summary>
        /// Defaults to true, matching RFSharedPrinter.Active.
        /// </summary>
        public bool Active = true;
    }

    public class BrareVikException : Exception
    {
        public BrareVikException() : base() { }
        public BrareVikException(string message, Exception innerException) : base(message, innerException) { }
    }

    public class BrareVikFormPersonalizationException : BrareVikException
    {
        /// <summary>
        /// The message is translated with the form and the reason filled in; no inner exception is
        /// passed.
        /// </summary>
        public BrareVikFormPersonalizationException(Form form, string message) : base(Trl.T("Could not personalize form {0}; {1}", form, message), null) { }
    }
}
