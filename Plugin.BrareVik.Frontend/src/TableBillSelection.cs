/*
 * Plain holder that pairs a table and its hall with a bill number and a Selected flag; it has no
 * behaviour of its own.
 */
using System.Windows.Forms;

using QUAVORIX.Debug;
using QUAVORIX.Translation;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.FrontEnd.UserInterface;
using QUAVORIX.FrontEnd.UserInterface.WPF.Controls;

namespace Plugin.BrareVik.Frontend
{
    public class TableBillSelection
    {
        public DbTable Table;
        public DbHall Hall;
        public int BillNum;
        public bool Selected;
    }
}
