/*
 * Contract for a grid of POS buttons whose visibility can be toggled as a whole or filtered by
 * PopupLayerKeyFilter arrays, plus key translation and cleanup.
 */
using System.Windows.Forms;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;

namespace QUAVORIX.FrontEnd.UserInterface
{
    public interface IPosButtonGrid
    {
        void TranslateKeys(int languageID);
        bool IsVisible();
        void SetVisible(bool visible);
        void ShowButtonsWithFunction(PopupLayerKeyFilter[] functions);
        void HideButtonsWithFunction(PopupLayerKeyFilter[] functions);
        int VisibleButtonsCount();
        void Clean();
        bool EvaluatePossibleDeadlock(PopupLayerKeyFilter[] filters);
    }
}
