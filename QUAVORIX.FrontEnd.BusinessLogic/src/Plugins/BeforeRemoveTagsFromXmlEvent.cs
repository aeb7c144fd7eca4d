/*
 * The handler can edit the shared filteredTags list in place.
 */
using System.Collections.Generic;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    public delegate void BeforeRemoveTagsFromXmlEvent(List<string> filteredTags);
}
