/*
 * Declares an empty internal class named DataClasses in the plugin's root namespace, with no
 * fields, methods or behavior of its own.
 */
using System.Windows.Forms;
using QUAVORIX.Translation;
using QUAVORIX.Debug;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.SharedClasses;
using System.Xml.Serialization;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.UserInterface;

namespace Plugin.VoucherManager
{
    class DataClasses
    {
    }
}
