/*
 * Builds the news editing form from its designer layout, then adds menu card, icon and picture
 * image-type columns to the images grid.
 */
using QUAVORIX.Admin.Components;
using QUAVORIX.Core.DataClasses;

namespace Plugin.WebOrderAndDelivery.Admin {
    public partial class NewsManagementForm : FormBase {
        public NewsManagementForm() {
            InitializeComponent();
            // This must run second, because grdImages is created in InitializeComponent and is
            // still null before that call.
            InitializeImageGrid();
        }

        private void InitializeImageGrid() {
            this.grdImages.SetImageTypeColumnToGrid(ImageType.MenuCard, true);
            this.grdImages.SetImageTypeColumnToGrid(ImageType.Icon, true);
            this.grdImages.SetImageTypeColumnToGrid(ImageType.Picture, true);
        }
    }
}
