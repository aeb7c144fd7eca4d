/*
 * Runs the toolbar commands of the touch keyboard editor for the current layer: background
 * picture, applying or removing the skin, alignment, clearing, autofill and scrolling. The skin
 * commands set `apply_skin` flags on the records held by `configurator` (Keys, InfoPanels,
 * AbcAreas, LayerParameters) and then call `RefreshLayer(-1, false)` to redraw. Every skin command
 * returns early while `refreshLayerInProgress` is set. It also returns early when no skin can be
 * chosen: `cbSkin` is hidden, `parentRecord` is null, or `parentRecord` has no `skin_id` field.
 * Alignment, clearing and scrolling work through `renderPanel`, which draws over `pnlButtons`.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.Server;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Messaging;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;
using QUAVORIX.Utilities.Win;
using DataMgr = QUAVORIX.DbHelper.DataMgr;

namespace QUAVORIX.Admin
{
	public partial class EnhancedTouchKeyboardForm : XtraForm
	{
		#region [UI ELEMENTS EVENTS]

		/// <summary>
		/// Opens the bitmap chooser with live preview through `ChooseImageChanged`. On OK it writes
		/// the chosen bitmap into the layer record; on cancel it puts back the image that was
		/// showing before.
		/// </summary>
		private void biBackgroundPicture_ItemClick(object sender, ItemClickEventArgs e)
		{
			//Block current layer when unavaliable
			if (cbLayer.Visible && cbLayer.SelectedIndex < 0)
			{
				return;
			}

			using (ChooseBitmapForm cb = new ChooseBitmapForm())
			{
				//Save current properties
				Image backgroundImage = pnlButtons.BackgroundImage;

				// This same record gives the dialog its start values, and it is the record written
				// when the user presses OK.
				DbDataRecord rec = GetLayerRecord(-1);

				// A column holding `DBNull` leaves the matching `currentBackgroundColor` field at
				// its earlier value.
				if(rec["background_color_1"] != DBNull.Value)
				{
					currentBackgroundColor1 = ColorsHelper.GetColor(rec["background_color_1"]);
				}

				if (rec["background_color_2"] != DBNull.Value)
				{
					currentBackgroundColor2 = ColorsHelper.GetColor(rec["background_color_2"]);
				}

				// The source image is kept here so the cancel branch can restore it after previews
				// have replaced it.
				Image initialSourceImage = currentSourceImage;
				currentSourceImage = null;

				// The dialog is placed at the form's centre in screen coordinates; for example,
				// Left 100 and Width 800 give x = 500.
				Point clickPoint = new Point(this.Left + (this.Width / 2), this.Top + (this.Height / 2));

				//Open bitmap selection fom
				cb.OnImageSelectionChanged += ChooseImageChanged;

				// The stored position is 1-based and the dialog takes a 0-based index, so a stored
				// 3 becomes 2; a null column leaves 0.
				int imagePosition = 0;

				if (rec["bitmap_position"] != DBNull.Value)
				{
					imagePosition = Convert.ToInt32(rec["bitmap_position"]) - 1;
				}

				if (cb.GetBitmap(clickPoint, rec["bitmap_id"], true, false, true, imagePosition) == System.Windows.Forms.DialogResult.OK)
				{
					//Save image layout
					ChooseImageChanged(cb.SelectedImageID, cb.SelectedImage, cb.SelectedImagePosition);

					// An ID of 0 or less means no image. Both columns are then cleared together,
					// so a position is never left without a bitmap.
					if (cb.SelectedImageID > 0)
					{
						rec["bitmap_id"] = cb.SelectedImageID;
						rec["bitmap_position"] = Convert.ToInt32(cb.SelectedImagePosition);
					}
					else
					{
						rec["bitmap_id"] = DBNull.Value;
						rec["bitmap_position"] = DBNull.Value;
					}
				}
				else
				{
					// On cancel the saved image and panel background are restored; `renderPanel`
					// may be null, so the repaint is skipped then.
					currentSourceImage = initialSourceImage;
					pnlButtons.BackgroundImage = backgroundImage;

					renderPanel?.RepaintBackground();
				}
			}
		}

		/// <summary>
		/// Copies the toggle state (`Down`) of the button into the `apply_skin` field of the layer
		/// record, then redraws.
		/// </summary>
		private void biApplySkinToBackground_ItemClick(object sender, ItemClickEventArgs e)
		{
			if (refreshLayerInProgress)
			{
				return;
			}

			//Block if no skin is selected
			if (!cbSkin.Visible ||
				parentRecord == null ||
				!parentRecord.FieldPresent("skin_id"))
			{
				return;
			}

			//Block current background when ignored due to space reserved
			if (cbLayer.Visible && cbLayer.SelectedIndex < 0)
			{
				return;
			}

			DbDataRecord rec = GetLayerRecord(-1);
			rec["apply_skin"] = biApplySkinToBackground.Down;

			RefreshLayer(-1, false);
		}

		/// <summary>
		/// Sets `apply_skin` to true on every key, info panel and area of the current layer, and on
		/// the layer's own record. A record with no `layer_num` field is treated as part of the
		/// current layer, because the skip happens only when the field exists and differs.
		/// </summary>
		private void biApplySkinToLayer_ItemClick(object sender, ItemClickEventArgs e)
		{
			if (refreshLayerInProgress)
			{
				return;
			}

			//Block if skin is unavaliable
			if (!cbSkin.Visible   ||
				parentRecord == null ||
				!parentRecord.FieldPresent("skin_id"))
			{
				return;
			}

			//Fix all keys for this layer

			if (configurator.Keys != null)
			{
				foreach (DbDataRecord rec in configurator.Keys)
				{
					if (rec.FieldPresent("layer_num") && SafeConvert.ToInt32(rec["layer_num"]) != configurator.CurrentLayer)
					{
						continue;
					}

					// Keys and areas are written only when they have an `apply_skin` column; info
					// panels are written without that check.
					if (rec.FieldPresent("apply_skin"))
					{
						rec["apply_skin"] = true;
					}
				}
			}

			//Fix all labels for this layer

			if (configurator.InfoPanels != null)
			{
				foreach (DbDataRecord rec in configurator.InfoPanels)
				{
					if (rec.FieldPresent("layer_num") && SafeConvert.ToInt32(rec["layer_num"]) != configurator.CurrentLayer)
					{
						continue;
					}

					rec["apply_skin"] = true;
				}
			}

			//Fix all areas for this layer

			if (configurator.AbcAreas != null)
			{
				foreach (DbDataRecord rec in configurator.AbcAreas)
				{
					if (rec.FieldPresent("layer_num") && SafeConvert.ToInt32(rec["layer_num"]) != configurator.CurrentLayer)
					{
						continue;
					}

					if (rec.FieldPresent("apply_skin"))
					{
						rec["apply_skin"] = true;
					}
				}
			}

			//Fix this layer

			if (configurator.LayerParameters != null && configurator.LayerParameters.RecordCount > 0)
			{
				DbDataRecord rec = GetLayerRecord();
				rec["apply_skin"] = true;
				rec["display_apply_skin"] = true;
				rec["listbox_apply_skin"] = true;
			}

			RefreshLayer(-1, false);
		}

		/// <summary>
		/// Same as applying to one layer, but with no `layer_num` filter, so records on every layer
		/// are changed.
		/// </summary>
		private void biApplySkinToAllLayers_ItemClick(object sender, ItemClickEventArgs e)
		{
			if (refreshLayerInProgress)
			{
				return;
			}

			//Block if skin is unavaliable
			if (!cbSkin.Visible ||
				parentRecord == null ||
				!parentRecord.FieldPresent("skin_id"))
			{
				return;
			}

			//Fix all keys

			if (configurator.Keys != null)
			{
				foreach (DbDataRecord rec in configurator.Keys)
				{
					if (rec.FieldPresent("apply_skin"))
					{
						rec["apply_skin"] = true;
					}
				}
			}

			//Fix all labels

			if (configurator.InfoPanels != null)
			{
				foreach (DbDataRecord rec in configurator.InfoPanels)
				{
					rec["apply_skin"] = true;
				}
			}

			//Fix all areas

			if (configurator.AbcAreas != null)
			{
				foreach (DbDataRecord rec in configurator.AbcAreas)
				{
					// Checks the area's column list by name, so areas without an `apply_skin`
					// column are left untouched.
					if (DataMgr.GetFields(rec, false).ToList().Any(f =>
					{
						return f.Name == "apply_skin";
					}))
					{
						rec["apply_skin"] = true;
					}
				}
			}

			//Fix layer
			if (configurator.LayerParameters != null && configurator.LayerParameters.RecordCount > 0)
			{
				// The chained assignment sets all three skin flags to true on each layer parameter
				// record.
				foreach (DbDataRecord rec in configurator.LayerParameters)
				{
					rec["apply_skin"] =
					rec["display_apply_skin"] =
					rec["listbox_apply_skin"] = true;
				}
			}

			RefreshLayer(-1, false);

		}

		/// <summary>
		/// Mirrors the apply-to-layer command with false values. Here keys are written with no
		/// check that an `apply_skin` column exists.
		/// </summary>
		private void biRemoveSkinFromLayer_ItemClick(object sender, ItemClickEventArgs e)
		{
			if (refreshLayerInProgress)
			{
				return;
			}

			//Block if no skin is selected
			if (!cbSkin.Visible ||
				parentRecord == null ||
				!parentRecord.FieldPresent("skin_id"))
			{
				return;
			}

			//Fix all keys for this layer

			if (configurator.Keys != null)
			{
				foreach (DbDataRecord rec in configurator.Keys)
				{
					if (rec.FieldPresent("layer_num") && SafeConvert.ToInt32(rec["layer_num"]) != configurator.CurrentLayer)
					{
						continue;
					}

					rec["apply_skin"] = false;
				}
			}

			//Fix all labels for this layer

			if (configurator.InfoPanels != null)
			{
				foreach (DbDataRecord rec in configurator.InfoPanels)
				{
					if (rec.FieldPresent("layer_num") && SafeConvert.ToInt32(rec["layer_num"]) != configurator.CurrentLayer)
					{
						continue;
					}

					rec["apply_skin"] = false;
				}
			}

			//Fix all areas for this layer

			if (configurator.AbcAreas != null)
			{
				foreach (DbDataRecord rec in configurator.AbcAreas)
				{
					if (rec.FieldPresent("layer_num") && SafeConvert.ToInt32(rec["layer_num"]) != configurator.CurrentLayer)
					{
						continue;
					}

					if (DataMgr.GetFields(rec, false).ToList().Any(f =>
					{
						return f.Name == "apply_skin";
					}))
					{
						rec["apply_skin"] = false;
					}
				}
			}

			//Fix this layer

			if (configurator.LayerParameters != null && configurator.LayerParameters.RecordCount > 0)
			{
				DbDataRecord rec = GetLayerRecord();
				rec["apply_skin"] = false;
				rec["display_apply_skin"] = false;
				rec["listbox_apply_skin"] = false;
			}

			RefreshLayer(-1, false);
		}

		/// <summary>
		/// Clears the skin flags on every key, info panel, area and layer record on all layers,
		/// then redraws.
		/// </summary>
		private void biRemoveSkinFromAllLayers_ItemClick(object sender, ItemClickEventArgs e)
		{
			if (refreshLayerInProgress)
			{
				return;
			}

			//Block if no skin is selected
			if (!cbSkin.Visible ||
				parentRecord == null ||
				!parentRecord.FieldPresent("skin_id"))
			{
				return;
			}

			//Fix all keys

			if (configurator.Keys != null)
			{
				foreach (DbDataRecord rec in configurator.Keys)
				{
					if (rec.FieldPresent("apply_skin"))
					{
						rec["apply_skin"] = false;
					}
				}
			}

			//Fix all labels

			if (configurator.InfoPanels != null)
			{
				foreach (DbDataRecord rec in configurator.InfoPanels)
				{
					rec["apply_skin"] = false;
				}
			}

			//Fix all areas

			if (configurator.AbcAreas != null)
			{
				foreach (DbDataRecord rec in configurator.AbcAreas)
				{
					if (DataMgr.GetFields(rec, false).ToList().Any(f =>
					{
						return f.Name == "apply_skin";
					}))
					{
						rec["apply_skin"] = false;
					}
				}
			}

			//Fix layer
			if (configurator.LayerParameters != null && configurator.LayerParameters.RecordCount > 0)
			{
				foreach (DbDataRecord rec in configurator.LayerParameters)
				{
					rec["apply_skin"] =
					rec["display_apply_skin"] =
					rec["listbox_apply_skin"] = false;
				}
			}

			RefreshLayer(-1, false);

		}

		/// <summary>
		/// `AlignHorizontal` returns false when a control sits in an invalid position; the user is
		/// then warned that nothing was moved.
		/// </summary>
		private void biAlignLeft_ItemClick(object sender, ItemClickEventArgs e)
		{
			if (renderPanel != null && !renderPanel.AlignHorizontal(EnhancedTouchRenderPanel.HorizontalAlignments.Left))
			{
				QUAVORIXMessageBox.Show(Trl.T("One or more control in invalid position, operation aborted"), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		private void biAlignHMiddle_ItemClick(object sender, ItemClickEventArgs e)
		{
			if (renderPanel != null && !renderPanel.AlignHorizontal(EnhancedTouchRenderPanel.HorizontalAlignments.Middle))
			{
				QUAVORIXMessageBox.Show(Trl.T("One or more control in invalid position, operation aborted"), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		private void biAlignRight_ItemClick(object sender, ItemClickEventArgs e)
		{
			if (renderPanel != null && !renderPanel.AlignHorizontal(EnhancedTouchRenderPanel.HorizontalAlignments.Right))
			{
				QUAVORIXMessageBox.Show(Trl.T("One or more control in invalid position, operation aborted"), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// Vertical alignment works the same way as the horizontal handlers, through
		/// `AlignVertical`.
		/// </summary>
		private void biAlignTop_ItemClick(object sender, ItemClickEventArgs e)
		{
			if (renderPanel != null && !renderPanel.AlignVertical(EnhancedTouchRenderPanel.VerticalAlignments.Top))
			{
				QUAVORIXMessageBox.Show(Trl.T("One or more control in invalid position, operation aborted"), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		private void biAlignVMiddle_ItemClick(object sender, ItemClickEventArgs e)
		{
			if (renderPanel != null && !renderPanel.AlignVertical(EnhancedTouchRenderPanel.VerticalAlignments.Middle))
			{
				QUAVORIXMessageBox.Show(Trl.T("One or more control in invalid position, operation aborted"), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		private void biAlignBottom_ItemClick(object sender, ItemClickEventArgs e)
		{
			if (renderPanel != null && !renderPanel.AlignVertical(EnhancedTouchRenderPanel.VerticalAlignments.Bottom))
			{
				QUAVORIXMessageBox.Show(Trl.T("One or more control in invalid position, operation aborted"), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// Replaces the current selection with every control on `pnlButtons`, then removes them all
		/// through `DeleteControl` after the user confirms.
		/// </summary>
		private void biClearLayer_ItemClick(object sender, ItemClickEventArgs e)
		{
			renderPanel.SelectedControls.Clear();
			foreach (Control control in pnlButtons.Controls)
			{
				renderPanel.SelectedControls.AddItem(control);
			}

			// An empty layer gives no prompt and nothing is deleted.
			if (renderPanel.SelectedControls.Count > 0)
			{
				if (QUAVORIXMessageBox.Show(Trl.T("Are you sure you want to delete all the layer controls?"), Trl.T("Question"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != System.Windows.Forms.DialogResult.Yes)
				{
					// On refusal the selection is emptied, so the selection that existed before
					// this command is not brought back.
					renderPanel.SelectedControls.Clear();
					return;
				}

				DeleteControl(false);
			}
		}

		private void biFillClassic_ItemClick(object sender, ItemClickEventArgs e)
		{
			if (renderPanel != null)
			{
				// The layer record is passed to the configurator's autofill, and the layer is then
				// redrawn to show the new keys.
				this.configurator.AutofillClassic(GetLayerRecord());
				this.RefreshLayer(-1, false);
			}
		}

		private void biFillTopSelling_ItemClick(object sender, ItemClickEventArgs e)
		{
			if (renderPanel != null)
			{
				this.configurator.AutofillTopSelling(GetLayerRecord());
				this.RefreshLayer(-1, false);
			}
		}

		/// <summary>
		/// The render panel is hidden for the whole drag and shown again only at `EndScroll`.
		/// `EndScroll` also forces a background repaint, so the panel is redrawn once at its final
		/// place.
		/// </summary>
		private void scrButtonsScroller_Scroll(object sender, XtraScrollEventArgs e)
		{
			if (e.Type == ScrollEventType.EndScroll)
			{
				if (renderPanel == null)
				{
					return;
				}

				renderPanel.Visible = true;
				renderPanel.RepaintBackground(true);
			}
			else
			{
				if (renderPanel == null)
				{
					return;
				}

				renderPanel.Visible = false;
			}
		}

		#endregion

		/// <summary>
		/// Frees the designer-created components before the base form is disposed.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}
	}
}
