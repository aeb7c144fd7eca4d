using System;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Utilities;

namespace QUAVORIX.Admin;

public partial class KeyDesigner2Form : XtraForm
{
    private void CpeForeground_ColorChanged(object sender, EventArgs e) {
        btnSampleEnhanced.ForeColor = cpeForeground.Color;
        btnSampleEnhanced.SetInvalidate();
    }

    private void CpeBackground_ColorChanged(object sender, EventArgs e) {
        btnSampleEnhanced.BackColor = cpeBackground.Color;
        btnSampleEnhanced.SetInvalidate();
    }

    private void CpeBorder_ColorChanged(object sender, EventArgs e) {
        btnSampleEnhanced.BorderColor = cpeBorder.Color;
        btnSampleEnhanced.SetInvalidate();
    }

    private void BiStretchImage_ItemClick(object sender, ItemClickEventArgs e) {
        btnSampleEnhanced.ImageSizeMode = SizeMode.Stretch;
        UpdateControls();
    }

    private void BiFitImage_ItemClick(object sender, ItemClickEventArgs e) {
        btnSampleEnhanced.ImageSizeMode = SizeMode.Fit;
        UpdateControls();
    }

    private void BiCrop_ItemClick(object sender, ItemClickEventArgs e) {
        btnSampleEnhanced.ImageSizeMode = SizeMode.Crop;
        UpdateControls();
    }

    private void biTextSpace_EditValueChanged(object sender, EventArgs e) {
        btnSampleEnhanced.TextAreaPercent = Convert.ToByte(biTextSpace.EditValue);
    }

    private void RiTextSpace_EditValueChanged(object sender, EventArgs e) {
        var edit = sender as SpinEdit;

        if (edit == null) {
            return;
        }

        biTextSpace.EditValue = edit.EditValue;
    }

    private void BiBorderTop_ItemClick(object sender, ItemClickEventArgs e) {
        biNoBorders.Down = false;
        btnSampleEnhanced.DrawBorders = false;
        UpdateSingleBordersState();
        btnSampleEnhanced.BorderWidth = SafeConvert.ToInt32(biBorderWidth.EditValue);
        biAllBorders.Down = GetSingleBordersDownState();
        UpdateControls();
    }

    private void biBorderRight_ItemClick(object sender, ItemClickEventArgs e) {
        biNoBorders.Down = false;
        btnSampleEnhanced.DrawBorders = false;
        UpdateSingleBordersState();
        btnSampleEnhanced.BorderWidth = SafeConvert.ToInt32(biBorderWidth.EditValue);
        biAllBorders.Down = GetSingleBordersDownState();
        UpdateControls();
    }

    private void biBorderBottom_ItemClick(object sender, ItemClickEventArgs e) {
        biNoBorders.Down = false;
        btnSampleEnhanced.DrawBorders = false;
        UpdateSingleBordersState();
        btnSampleEnhanced.BorderWidth = SafeConvert.ToInt32(biBorderWidth.EditValue);
        biAllBorders.Down = GetSingleBordersDownState();
        UpdateControls();
    }

    private void biBorderLeft_ItemClick(object sender, ItemClickEventArgs e) {
        biNoBorders.Down = false;
        btnSampleEnhanced.DrawBorders = false;
        UpdateSingleBordersState();
        btnSampleEnhanced.BorderWidth = SafeConvert.ToInt32(biBorderWidth.EditValue);
        biAllBorders.Down = GetSingleBordersDownState();
        UpdateControls();
    }

    private void SetSingleBordersDownState(bool state) {
        biBorderBottom.Down = state;
        biBorderLeft.Down = state;
        biBorderRight.Down = state;
        biBorderTop.Down = state;
    }

    private void UpdateSingleBordersState() {
        btnSampleEnhanced.DrawTopBorder = biBorderTop.Down;
        btnSampleEnhanced.DrawRightBorder = biBorderRight.Down;
        btnSampleEnhanced.DrawBottomBorder = biBorderBottom.Down;
        btnSampleEnhanced.DrawLeftBorder = biBorderLeft.Down;
    }

    private bool GetSingleBordersDownState() {
        return (biBorderTop.Down && biBorderRight.Down && biBorderBottom.Down && biBorderLeft.Down);
    }

    private void BiNoBorders_ItemClick(object sender, ItemClickEventArgs e) {
        SetSingleBordersDownState(false);
        UpdateSingleBordersState();

        biAllBorders.Down = false;
        btnSampleEnhanced.DrawBorders = !biNoBorders.Down;
        btnSampleEnhanced.BorderWidth = 0;
        UpdateControls();
    }

    private void BiDrawAllBorders_ItemClick(object sender, ItemClickEventArgs e) {
        SetSingleBordersDownState(biAllBorders.Down);
        UpdateSingleBordersState();

        biNoBorders.Down = !biAllBorders.Down && biNoBorders.Down;
        btnSampleEnhanced.DrawBorders = biAllBorders.Down;
        btnSampleEnhanced.BorderWidth = SafeConvert.ToInt32(biBorderWidth.EditValue);
        biAllBorders.Down = GetSingleBordersDownState();
        UpdateControls();
    }

    protected override void Dispose(bool disposing) {
        if (disposing && components != null) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
}
