using System.Windows.Forms;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.UserInterface;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Translation;

namespace QUAVORIX.FrontEnd
{
    public partial class Coordinator : IMessageFilter
    {
        /// <summary>
        /// Refreshes the touch keyboard content, setting up every layer with its keys, info panels,
        /// graphic controls and ABC areas.
        /// </summary>
        private void RefreshKeyboardKeys()
        {
            if (touchForm.Visible)
                touchForm.ShowWaitWindow();
            try
            {
                // Info texts are read once and shared by every layer.
                var textDetail = BL.DB.GetAvailableInfoTexts();
                for ( int layer = 0; layer < touchForm.NumLayers; layer++ )
                {
                    var enhancedKeys = BL.DB.GetKeyboardEnhancedKeys( layer );
                    var infoPanels = BL.DB.GetKeyboardInfoPanels( layer );
                    var graphicControls = BL.DB.GetKeyboardGraphicControls( layer );
                    var abcAreas = BL.DB.GetKeyboardAbcAreas( layer );
                    var layerParameters = BL.DB.GetLayerParameters( layer );
                    // A layer is set up only when at least one of its key sets, panels, controls,
                    // ABC areas or parameters exists; fully empty layers keep their current
                    // content.
                    if ( enhancedKeys.Length > 0 || infoPanels.Length > 0 || graphicControls.Length > 0 || abcAreas.Length > 0 || layerParameters != null )
                        touchForm.SetupLayer( layer, layerParameters, enhancedKeys, infoPanels, textDetail, graphicControls, abcAreas );
                }

                // The second argument is true only when the customer language differs from the
                // system language.
                touchForm.TranslateKeys( Trl.CurrentLanguageID, Trl.CustomerLanguageID != Trl.SystemLanguageID );
            }
            finally
            {
                touchForm.HideWaitWindow();
            }
        }

        private void TableSelection_AssignedVisibility( SelectTableResult tableBill, TableSelectionLogic.AssignVisibilityTypes assignmentType, int[] ids )
        {
            // Any assignment type other than AssignOperator is treated as a table group
            // assignment.
            if ( assignmentType == TableSelectionLogic.AssignVisibilityTypes.AssignOperators )
                BL.AssignOperatorsToTableTransaction( tableBill.TableID, tableBill.BillNumber, ids );
            else
                BL.AssignTableGroupsToTableTransaction( tableBill.TableID, tableBill.BillNumber, ids );
        }

        private void TableSelection_TransferredTableOwnership( SelectTableResult tableBill, DbOperator destinationOperator )
        {
            bool modified = false;
            // The modified flag is required by the call but its result is not used here.
            BL.SetTableOwnership( tableBill.TableID, tableBill.BillNumber, destinationOperator.ID, true, ref modified );
        }

        /// <summary>
        /// Perform the operator selection.
        /// </summary>
        /// <param name="title">Title of the table selection user interface</param>
        /// <param name="operators">The list of operators to choose from</param>
        /// <param name="selectedOperator">The selected operator</param>
        /// <returns>True if an operator was selected, false otherwise</returns>
        private bool TableSelection_ChooseOperatorFromList( string title, DbOperator[] operators, out DbOperator selectedOperator )
        {
            return BL.ChooseOperatorFromList( title, operators, out selectedOperator );
        }

        /// <summary>
        /// Perform the operators selection.
        /// </summary>
        /// <param name="title">Title of the table selection user interface</param>
        /// <param name="operators">The list of operators to choose from</param>
        /// <param name="multiSelect">true if multiple operators selection</param>
        /// <param name="selectedOperators">The selected operators</param>
        /// <returns>True if the operators were selected, false otherwise</returns>
        private bool TableSelection_ChooseOperatorsFromList( string title, DbOperator[] operators, bool multiSelect, out DbOperator[] selectedOperators )
        {
            return BL.ChooseOperatorsFromList( title, operators, multiSelect, out selectedOperators );
        }

        /// <summary>
        /// Initialize the user interface in the special version for the PocketPos terminal.
        /// These operations must be performed after the definition of salesForm.
        /// </summary>
        private void InitializeTerminalModeScreens()
        {
            if ( BL.DB.Till.TillType != DbTill.Types.PocketPos )
            {
                // A till of any other type stops the program here; the rest of the setup runs only
                // for a PocketPos till.
                BL.MsgError( Trl.T( "The configured till is not a PocketPos.\nApplication cannot continue!" ) );
                BL.TerminateProgram( BLogic.BLogicEvents.InvalidConfiguration );
                return;
            }

            // Retrieve the virtual keys panel (if any).
            if ( virtualKeysPopupCode > 0 )
            {
                // A missing popup layer is reported but not fatal: virtualKeys keeps its previous
                // value and setup continues.
                var virtualPopup = BL.DB.GetPopupLayerByCode( virtualKeysPopupCode );
                if ( virtualPopup == null )
                    BL.MsgError( Trl.T( "The KeysPopup layer {0} is not present", virtualKeysPopupCode ) );
                else
                    virtualKeys = BL.DB.GetEnhancedPopupLayerKeys( virtualPopup.ID );
            }

            // Setup the terminal touch form
            if (BL.DB.Till.TillType == DbTill.Types.PocketPos)
            {
                // Portrait is the default; only a template whose aspect ratio is Landscape
                // switches the application aspect ratio, while PortraitMode stays true.
                UserInterfaceHelper.IsPortraitTemplate = true;
                UserInterfaceHelper.ApplicationAspectRatio = UserInterfaceHelper.ScreenAspectRatios.Portrait;

                // A template ID or skin ID of 0 means none is assigned, so the current skin is
                // left unchanged.
                if (BL.DB.Till.TillTemplateID != 0)
                {
                    var template = BL.DB.GetTillTemplateByID(BL.DB.Till.TillTemplateID);
                    if (template != null)
                    {
                        if (template.AspectRatio == AspectRatios.Landscape)
                            UserInterfaceHelper.ApplicationAspectRatio = UserInterfaceHelper.ScreenAspectRatios.Landscape;
                        if (template.SkinID != 0)
                        {
                            // The skin ID is numeric, so the query text holds only digits after
                            // the equals sign.
                            var skin = DMQueriesLocalDB("SELECT * FROM skins WHERE id = " + template.SkinID);
                            var skinIcons = DMQueriesLocalDB("SELECT * FROM skin_icons WHERE skin_id = " + template.SkinID);
                            SkinHelper.SetCurrentSkin(skin, skinIcons);
                        }
                    }
                }

                var textDetail = BL.DB.GetAvailableInfoTexts();
                for (int layer = 0; layer < terminalTouchForm.NumLayers; layer++)
                {
                    var enhancedKeys = BL.DB.GetKeyboardEnhancedKeys(layer);
                    var infoPanels = BL.DB.GetKeyboardInfoPanels(layer);
                    var graphicControls = BL.DB.GetKeyboardGraphicControls(layer);
                    var layerParameters = BL.DB.GetLayerParameters(layer);
                    // Unlike the main touch form, this form is set up without ABC areas or graphic
                    // controls, although graphic controls still count when deciding whether a
                    // layer is set up.
                    if (enhancedKeys.Length > 0 || infoPanels.Length > 0 || graphicControls.Length > 0 || layerParameters != null)
                        terminalTouchForm.SetupLayer(layer, layerParameters, enhancedKeys, infoPanels, textDetail);
                }

                terminalTouchForm.TranslateKeys(Trl.CurrentLanguageID, Trl.CustomerLanguageID != Trl.SystemLanguageID);
            }

            // Print buttons are enabled after the screens are set up, so salesForm must already
            // exist when this method runs.
            salesForm.EnablePrintButtons( BillButtonEnabled, ReceiptButtonEnabled, InvoiceButtonEnabled, BL.DB.Till.PrintoutMandatory );
        }
    }
}
