/*
 * Manages stacked popup layers identified by integer IDs, with closing, clearing and key
 * translation by language ID.
 */
using System.Windows.Forms;

namespace QUAVORIX.FrontEnd.UserInterface
{
    public interface IPopupLayerForm
    {
        bool Training { set; }
        bool IsLayerOpen(int popupLayerID);
        void ClearAllLayers();
        void CloseAllPopups();
        void CloseCurrentLayer();
        void TranslateKeys(int languageID, bool force);
    }
}
