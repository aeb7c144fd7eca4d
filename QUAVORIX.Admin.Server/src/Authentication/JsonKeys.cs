/*
 * Holds a Keys list whose entries are dynamically typed.
 */
using System.Collections.Generic;

namespace QUAVORIX.Admin.Server.Authentication
{
    class JsonKeys
    {
        public List<dynamic> Keys { get; set; }
    }
}
