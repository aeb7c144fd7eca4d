/*
 * Implemented by types that expose a settable list of child LocalDBClassBase records.
 */
using System.Collections.Generic;

namespace QUAVORIX.FrontEnd.DataClasses
{
    public interface IChildBearer
    {
        List<LocalDBClassBase> Children { get; set; }
    }
}
