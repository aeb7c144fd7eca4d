using System;
using QUAVORIX.FrontEnd.BusinessLogic;

namespace Plugin.InteractiveQSR.SharedClasses.Pyramid
{
    /// <summary>
    /// Transaction line holding the pager (puck) handed to the customer: its number and the
    /// identifier the pager service knows it by.
    /// </summary>
    [Serializable]
    public class TransPuck : TransItem
    {
        public int PuckNumber { get; set; }
        public string PuckID { get; set; }
    }
}
