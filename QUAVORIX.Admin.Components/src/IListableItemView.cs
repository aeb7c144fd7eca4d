using DevExpress.XtraLayout;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using QUAVORIX.DbHelper;
using QUAVORIX.SharedData.DbData;

namespace QUAVORIX.Admin.Components
{
    public interface IListableItemView
    {
        /// <summary>
        /// Click, Location, Size, BorderStyle and BackColor match members of UserControl, so an
        /// implementing UserControl meets them without extra code.
        /// </summary>
        event EventHandler Click;

        //Initialisiert den Usercontrol, der die Daten editieren kann.
        void Initialize(IListableContainerPresenter parentPresenter);

        // handles the given record.
        void LoadExtraRecordData(DbDataRecord dataRecord);
        /// <summary>
        /// These take the same record as the matching IListableItemModel methods.
        /// </summary>
        void SaveExtraRecordData(DbDataRecord dataRecord);
        void DeleteExtraRecordData(DbDataRecord dataRecord);

        // Nimmt controls des MediaUserControls auf
        void AddMediaContainerControl(Control control);

        //Gibt eine refernez auf eine Liste von DbControls an.
        List<IDbControl> DbControls { get; }

        // Gibt an, ob der Datenimport oder die Datenzeile nicht leer ist.
        bool IsEmpty { get; }

        //Gibt die Location im Parent an.
        Point Location { get; set; }

        //Gibt die Size im Parent an.
        Size Size { get; set; }

        // Gibt den BorderStyle im Parent an.
        BorderStyle BorderStyle { get; set; }

        // Gibt die BackColor im Parent an.
        Color BackColor { get; set; }
    }
}
