namespace QUAVORIX.FrontEnd.UserInterface
{
    using System.Collections.Generic;
    using QUAVORIX.Core.DataClasses;
    using QUAVORIX.FrontEnd.SharedClasses;
    using QUAVORIX.FrontEnd.UserInterface.Interfaces;
    using DialogResult = System.Windows.Forms.DialogResult;

    /// <summary>
    /// The tables map as TableSelectionLogic drives it: window members, state and hall/table setup.
    /// </summary>
    public interface ITableSelectionForm
    {
        System.Drawing.Rectangle Bounds { get; set; }
        int Left { get; set; }
        int Top { get; set; }
        bool Visible { get; set; }
        void Hide();
        void Show();
        DialogResult ShowDialog();
        bool Online { set; }
        bool P2POnline { set; }
        SelectTableResult ChosenTable { get; set; }
        void CreateHallsAndTables(DbHall[] halls, DbDecorativeElement[] decorativeElements, List<TableSelectionLogic.TableDisplayStructure> tables);
        void SetCurrentHall(int hallID);
        void SetHallButtonsVisible(bool visible);
        void SetText(string text);
        void RefreshAllSuspendedTables();
        void RefreshTablesVisibility();
        void SetButtonsPermissions(bool permMoveTableBill, bool permAddTableBill, bool permJoinTables, bool permAssignOperator,
            bool permAssignGroup, bool permLockTable, bool permLockTableWithText, bool permTransferTableOwnership);
        void ShowHideOperativeButtons(bool hide);
        void SetHiglightedButton(object highligthedButton = null);
        void StoreOriginalFormTexts();
        void TranslateForm();
        void RetranslateForm();
        void ResetZoom();
    }
}
