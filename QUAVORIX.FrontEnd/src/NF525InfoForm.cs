/*
 * Shows a fixed-size info box with the NF525 certification number, the front-end server version
 * and a license code read from the database. It closes itself after 30 seconds unless OK dismisses
 * it first. The constructor fills the labels only after InitializeComponent has created them, then
 * starts a System.Timers.Timer. The timer's Elapsed handler marshals Close onto the UI thread, and
 * Dispose stops and unhooks the timer. The ToLicense extension splits the code into
 * separator-joined groups.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using QUAVORIX.Debug;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.UserInterface;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.Utilities;
using QUAVORIX.DbHelper;
using QUAVORIX.GraphicsHelper;

namespace QUAVORIX.FrontEnd
{
	public class NF525InfoForm : Form
	{
		BLogic BL;
		System.Timers.Timer timer1 = null;
		System.ComponentModel.IContainer components;
		Label lblNF525CertNumber;
		Label edNF525Number;
		Label lblQUAVORIXVersion;
		Label edQUAVORIXVersion;
		Label lblQUAVORIXLicenseCodA;
		Label ebQUAVORIXLicenseCodA;
		PosButton2 btnOK;
		private PictureBox pbNF525;

		public NF525InfoForm(BLogic BL)
		{
			this.BL = BL;
			InitializeComponent();
			edQUAVORIXVersion.Text = BL.DBM.FrontEndServerVersion;
			edNF525Number.Text = "B" + RSADigitalSignatureFr.FrenchCertificationNumber;
			object obj;
			// When the database manager reports online, the code is read from the central
			// database, otherwise from the local one, with the same query.
			if (BL.DBM.Online)
				obj = BL.DB.CentralDbExecuteScalar("SELECT code_a FROM ad_license_info2");
			else
				obj = BL.DB.ExecuteScalar("SELECT code_a FROM ad_license_info2");
			ebQUAVORIXLicenseCodA.Text = SafeConvert.ToString(obj).ToLicense('-', 4);
			timer1 = new System.Timers.Timer();
			// The interval is in milliseconds, so this is 30 seconds.
			timer1.Interval = 30000;
			timer1.Elapsed += Timer1_Elapsed;
			timer1.Start();
		}
		void Timer1_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
			// With no SynchronizingObject set, Elapsed runs on a thread-pool thread, so Close has
			// to be invoked on the form's thread.
			if (InvokeRequired)
			{
				Invoke(new Action(() => { Close(); }));
				return;
			}
			Close();
		}
		private void NF525InfoForm_VisibleChanged(object sender, EventArgs e)
		{
			UserInterfaceHelper.UpdateFormsStack(this);
		}
		protected override void Dispose(bool disposing)
		{
			// The timer is unhooked and stopped before disposal so that a later tick does not call
			// Close on a disposed form.
			if (disposing && (timer1 != null))
			{
				timer1.Stop();
				timer1.Elapsed -= Timer1_Elapsed;
				timer1.Dispose();
				timer1 = null;
			}
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NF525InfoForm));
			this.lblNF525CertNumber = new System.Windows.Forms.Label();
			this.edNF525Number = new System.Windows.Forms.Label();
			this.lblQUAVORIXVersion = new System.Windows.Forms.Label();
			this.edQUAVORIXVersion = new System.Windows.Forms.Label();
			this.lblQUAVORIXLicenseCodA = new System.Windows.Forms.Label();
			this.ebQUAVORIXLicenseCodA = new System.Windows.Forms.Label();
			this.btnOK = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
			this.pbNF525 = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.pbNF525)).BeginInit();
			this.SuspendLayout();
			// 
			// lblNF525CertNumber
			// 
			this.lblNF525CertNumber.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.lblNF525CertNumber.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblNF525CertNumber.Location = new System.Drawing.Point(125, 21);
			this.lblNF525CertNumber.Name = "lblNF525CertNumber";
			this.lblNF525CertNumber.Size = new System.Drawing.Size(193, 21);
			this.lblNF525CertNumber.TabIndex = 11;
			this.lblNF525CertNumber.Text = "NF525 Certification number:";
			this.lblNF525CertNumber.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// edNF525Number
			// 
			this.edNF525Number.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.edNF525Number.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.edNF525Number.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.edNF525Number.Location = new System.Drawing.Point(320, 15);
			this.edNF525Number.Name = "edNF525Number";
			this.edNF525Number.Size = new System.Drawing.Size(174, 31);
			this.edNF525Number.TabIndex = 10;
			this.edNF525Number.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblQUAVORIXVersion
			// 
			this.lblQUAVORIXVersion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.lblQUAVORIXVersion.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblQUAVORIXVersion.Location = new System.Drawing.Point(152, 58);
			this.lblQUAVORIXVersion.Name = "lblQUAVORIXVersion";
			this.lblQUAVORIXVersion.Size = new System.Drawing.Size(166, 21);
			this.lblQUAVORIXVersion.TabIndex = 13;
			this.lblQUAVORIXVersion.Text = "QUAVORIX Version:";
			this.lblQUAVORIXVersion.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// edQUAVORIXVersion
			// 
			this.edQUAVORIXVersion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.edQUAVORIXVersion.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.edQUAVORIXVersion.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.edQUAVORIXVersion.Location = new System.Drawing.Point(320, 52);
			this.edQUAVORIXVersion.Name = "edQUAVORIXVersion";
			this.edQUAVORIXVersion.Size = new System.Drawing.Size(174, 31);
			this.edQUAVORIXVersion.TabIndex = 12;
			this.edQUAVORIXVersion.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblQUAVORIXLicenseCodA
			// 
			this.lblQUAVORIXLicenseCodA.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.lblQUAVORIXLicenseCodA.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblQUAVORIXLicenseCodA.Location = new System.Drawing.Point(152, 94);
			this.lblQUAVORIXLicenseCodA.Name = "lblQUAVORIXLicenseCodA";
			this.lblQUAVORIXLicenseCodA.Size = new System.Drawing.Size(166, 21);
			this.lblQUAVORIXLicenseCodA.TabIndex = 15;
			this.lblQUAVORIXLicenseCodA.Text = "QUAVORIX License Cod A:";
			this.lblQUAVORIXLicenseCodA.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// ebQUAVORIXLicenseCodA
			// 
			this.ebQUAVORIXLicenseCodA.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.ebQUAVORIXLicenseCodA.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.ebQUAVORIXLicenseCodA.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.ebQUAVORIXLicenseCodA.Location = new System.Drawing.Point(320, 88);
			this.ebQUAVORIXLicenseCodA.Name = "ebQUAVORIXLicenseCodA";
			this.ebQUAVORIXLicenseCodA.Size = new System.Drawing.Size(174, 31);
			this.ebQUAVORIXLicenseCodA.TabIndex = 14;
			this.ebQUAVORIXLicenseCodA.Text = "   -    -    -    ";
			this.ebQUAVORIXLicenseCodA.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right));
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.DisplaySkinCheckbox = false;
			this.btnOK.DoubleClickToClick = true;
			this.btnOK.DrawFocusRectangle = false;
			this.btnOK.DrawInvalid = false;
			this.btnOK.DrawPushed = false;
			this.btnOK.DrawShadow = false;
			this.btnOK.ForcedParent = null;
			this.btnOK.Image = null;
			this.btnOK.InvertedColors = false;
			this.btnOK.Location = new System.Drawing.Point(201, 145);
			this.btnOK.MinimumSize = new System.Drawing.Size(30, 20);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(95, 39);
			this.btnOK.TabIndex = 16;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			// 
			// pbNF525
			// 
			this.pbNF525.Image = ((System.Drawing.Image)(resources.GetObject("pbNF525.Image")));
			this.pbNF525.Location = new System.Drawing.Point(12, 12);
			this.pbNF525.Name = "pbNF525";
			this.pbNF525.Size = new System.Drawing.Size(121, 121);
			this.pbNF525.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pbNF525.TabIndex = 17;
			this.pbNF525.TabStop = false;
			// 
			// NF525InfoForm
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.ClientSize = new System.Drawing.Size(512, 196);
			this.ControlBox = false;
			this.Controls.Add(this.pbNF525);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.lblQUAVORIXLicenseCodA);
			this.Controls.Add(this.ebQUAVORIXLicenseCodA);
			this.Controls.Add(this.lblQUAVORIXVersion);
			this.Controls.Add(this.edQUAVORIXVersion);
			this.Controls.Add(this.lblNF525CertNumber);
			this.Controls.Add(this.edNF525Number);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.Name = "NF525InfoForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.VisibleChanged += new System.EventHandler(this.NF525InfoForm_VisibleChanged);
			((System.ComponentModel.ISupportInitialize)(this.pbNF525)).EndInit();
			this.ResumeLayout(false);

		}
	}

	public static class StringExtensionLicense
	{
		/// <summary>
		/// Takes up to maxTrunkLength characters per pass and joins the pieces with sep. With 4 and
		/// '-', "ABCDEFGHIJ" gives ABCD, EFGH and IJ, which join to "ABCD-EFGH-IJ-" before TrimEnd
		/// drops the trailing dash. The do-while turns an empty string into "".
		/// </summary>
		public static string ToLicense(this string str, char sep, int maxTrunkLength)
		{
			var remaining = str;
			var chunks = new System.Collections.Generic.List<string>();
			do
			{
				chunks.Add(remaining.Substring(0, Math.Min(remaining.Length, maxTrunkLength)));
				remaining = remaining.Substring(Math.Min(remaining.Length, maxTrunkLength));
			} while (remaining.Length > 0);
			var sb = new System.Text.StringBuilder();
			foreach (var s in chunks)
			{
				sb.Append(s);
				sb.Append(sep);
			}
			return sb.ToString().TrimEnd(sep);
		}
	}
}
