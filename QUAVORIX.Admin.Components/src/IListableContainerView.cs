/*
 * View side of a listable container: it exposes the control hosting the item views, the item views
 * themselves and its child controls, and creates the presenter that drives it.
 */
using System.Collections.Generic;
using DevExpress.XtraLayout;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.DbHelper;
using System.Windows.Forms;
using QUAVORIX.SharedData;

namespace QUAVORIX.Admin.Components
{
    public interface IListableContainerView
    {
        Control ListContainerControl { get; }
        /// <summary>
        /// The container presenter loads, creates, changes and removes these item views one at a
        /// time.
        /// </summary>
        List<IListableItemView> MediaUserControls { get; }
        Control.ControlCollection ControlList { get; }

        void Initialize(DbController dbController, IDataFactory dataFactory, IUserControlFactory userControlFactory);
        IListableContainerPresenter CreatePresenter(IListableContainerView view);
    }
}
