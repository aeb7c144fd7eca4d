/*
 * Edits an XML document and an XSLT template in a modal WinForms dialog, with a result tab that
 * shows the transform output both as text and in a PrinterPreviewControl. EditTemplate is the
 * entry point. It sets the static mode flag, loads both texts, shows the form and copies the texts
 * back only when the dialog ends with OK. Tab changes set currentEdit, which find, goto, copy and
 * paste act on and which drives the row/column label. Transform first checks both texts with an
 * XmlTextReader, then hands them to XMLTransformer. In parameter mode the XSLT and result tabs are
 * hidden, and a submenu writes the XML into SQL scripts for three database dialects.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using QUAVORIX.Admin.Components;
using QUAVORIX.FrontEnd.Templates;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.SharedLogic;
using QUAVORIX.Translation;

namespace QUAVORIX.Admin.TemplateEditor
{
	/// <summary>
	/// EditTemplate is the only shown code that creates instances, and it sets editLocalParameters
	/// before each ShowDialog, so handlers read a flag that matches the open dialog.
	/// </summary>
	public class TemplateEditorForm : DevExpress.XtraEditors.XtraForm
	{
		/// <summary>
		/// True in parameter mode. ValidateXml, btnTransform_ItemClick and btnSaveAndExit_ItemClick
		/// each branch on it.
		/// </summary>
		private static bool editLocalParameters;

		/// <summary>
		/// Set only in tabControl_SelectedPageChanged, to the editor of the selected tab.
		/// </summary>
		private HighlightingTextBox currentEdit;

		private DevExpress.XtraTab.XtraTabControl tabControl;

		private DevExpress.XtraTab.XtraTabPage tabXmlFile;

		private DevExpress.XtraTab.XtraTabPage tabXsltFile;

		private DevExpress.XtraTab.XtraTabPage tabResult;

		private QUAVORIX.Admin.Components.HighlightingTextBox edXml;

		private QUAVORIX.Admin.Components.HighlightingTextBox edXslt;

		private QUAVORIX.Admin.Components.HighlightingTextBox edHtmlResult;

		private System.Windows.Forms.OpenFileDialog openXmlDialog;

		/// <summary>
		/// Target of a plain "Save XML file". An empty value sends Save to the Save As dialog. It
		/// also prefills the Save As dialog and the SQL script dialog.
		/// </summary>
		private string xmlFileName = "";

		private DevExpress.XtraEditors.LabelControl lblEditColRow;

		private System.Windows.Forms.SaveFileDialog saveXmlDialog;

		/// <summary>
		/// Shared by the three script generators. Each one rewrites the chosen name with its own
		/// dialect suffix before writing.
		/// </summary>
		private System.Windows.Forms.SaveFileDialog generateSQLDialog;

		private System.Windows.Forms.ContextMenu contextMenu;

		private System.Windows.Forms.MenuItem miValueOf;

		private System.Windows.Forms.MenuItem miIf;

		private System.Windows.Forms.MenuItem miForEach;

		private System.Windows.Forms.MenuItem miChoose;

		private System.Windows.Forms.MenuItem menuItem2;

		private System.Windows.Forms.MenuItem miBR;

		private System.Windows.Forms.MenuItem miBold;

		private System.Windows.Forms.MenuItem miUnderline;

		private System.Windows.Forms.MenuItem miReverse;

		private System.Windows.Forms.MenuItem miRed;

		private System.Windows.Forms.MenuItem miHigh;

		private System.Windows.Forms.MenuItem miWide;

		private System.Windows.Forms.MenuItem miBig;

		private System.Windows.Forms.MenuItem miFontB;

		private System.Windows.Forms.MenuItem miCenter;

		private System.Windows.Forms.MenuItem miLTab;

		private System.Windows.Forms.MenuItem miRTab;

		private System.Windows.Forms.MenuItem miRight;

		private DevExpress.XtraBars.BarDockControl barDockControlTop;

		private DevExpress.XtraBars.BarDockControl barDockControlBottom;

		private DevExpress.XtraBars.BarDockControl barDockControlLeft;

		private DevExpress.XtraBars.BarDockControl barDockControlRight;

		private DevExpress.XtraBars.BarManager barManager;

		private DevExpress.XtraBars.BarSubItem subFile;

		private DevExpress.XtraBars.BarButtonItem btnOpenXMLfile;

		private DevExpress.XtraBars.BarButtonItem btnSaveXMLfile;

		private DevExpress.XtraBars.BarButtonItem btnSaveXMLfileas;

		private DevExpress.XtraBars.BarSubItem subEdit;

		private DevExpress.XtraBars.BarButtonItem btnFind;

		private DevExpress.XtraBars.BarButtonItem btnFindNext;

		private DevExpress.XtraBars.BarButtonItem btnGotoline;

		private DevExpress.XtraBars.BarButtonItem btnTransform;

		private DevExpress.XtraBars.Bar barMenu;

		private DevExpress.XtraBars.BarButtonItem btnSaveAndExit;

		private DevExpress.XtraBars.BarButtonItem btnExit;

		private System.Windows.Forms.MenuItem menuItem4;

		private System.Windows.Forms.MenuItem miCopy;

		private System.Windows.Forms.MenuItem miPaste;

		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.SplitContainer splitContainer;

		/// <summary>
		/// Receives the raw transform result. Its scroll-button width is recomputed whenever its
		/// split panel is resized.
		/// </summary>
		private PrinterPreviewControl pnlPreview;

		private System.Windows.Forms.MenuItem miColor;

		private System.Windows.Forms.MenuItem miBarcode;

		private System.Windows.Forms.MenuItem miNewpage;

		/// <summary>
		/// Submenu holding the Oracle, SQL Server and Postgres generators. EditTemplate hides it in
		/// template mode, so it is reachable only in parameter mode.
		/// </summary>
		private DevExpress.XtraBars.BarSubItem btnGenerateScripts;

		private DevExpress.XtraBars.BarButtonItem btnGenerateOracleReplace;

		private DevExpress.XtraBars.PopupMenu popupMenu1;

		private DevExpress.XtraBars.BarButtonItem btnGenerateSqlServerReplace;

		private DevExpress.XtraBars.BarButtonItem btnGeneratePostgresReplace;

		private System.Windows.Forms.MenuItem miBitmap;

		public TemplateEditorForm()
		{
			// Must run first, because it creates the editors that the following lines configure.
			this.InitializeComponent();
			// Turns off word wrap and auto-complete filtering on the XSLT editor after the
			// designer settings are applied.
			this.edXslt.WordWrap        = false;
			this.edXslt.FilterAutoComplete = false;
			
			this.edXslt.WordWrap = false;
			this.edXslt.FilterAutoComplete = false;
		}

		/// <summary>
		/// Opens the editor as a modal dialog. The ref arguments are overwritten only when the
		/// dialog ends with OK. On any other result they keep the caller's values. The form is
		/// disposed in every case.
		/// </summary>
		public static bool EditTemplate(ref string xmlData, ref string xsltData, bool isParameterXML = false)
		{
			TemplateEditorForm dialog = new TemplateEditorForm();
			try
			{
				if (isParameterXML)
				{
					// This is a static flag, so it is shared by every instance of the form. Each
					// call sets it before showing the dialog, and the handlers read it to tell
					// parameter mode from template mode.
					TemplateEditorForm.editLocalParameters = true;
					dialog.Text = Trl.T("Local parameter XML editor");
					// These captions replace the designer captions before Load, where
					// Globals.TranslateForm(this) is called.
					dialog.btnSaveAndExit.Caption = "Save XML into DB";
					dialog.btnTransform.Caption = "Validate XML";
					// With both pages hidden, only the XML tab can be reached in parameter mode.
					dialog.tabXsltFile.PageVisible = false;
					dialog.tabResult.PageVisible = false;
					// Because this name is not empty, "Save XML file" writes straight to a file
					// named ParametersXML in the current directory and shows no dialog.
					dialog.xmlFileName = "ParametersXML";
				}
				else
				{
					TemplateEditorForm.editLocalParameters = false;
					// Keeps SQL script generation out of template mode.
					dialog.btnGenerateScripts.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
				}

				// Both texts are loaded before ShowDialog, so they are in place when Load selects
				// the XML tab.
				dialog.edXml.Text = xmlData;
				dialog.edXslt.Text = xsltData;

				// Blocks until btnSaveAndExit or btnExit sets DialogResult, or until the window is
				// closed some other way and MainForm_Closing lets it close.
				if (dialog.ShowDialog() == DialogResult.OK)
				{
					// Read after ShowDialog returns but before the finally block disposes the
					// form, while the editors still exist.
					xsltData = dialog.edXslt.Text;
					xmlData = dialog.edXml.Text;

					return true;
				}

				// Covers Ignore from btnExit and any close that did not come from btnSaveAndExit.
				return false;
			}
			finally
			{
				dialog.Dispose();
			}
		}

		private void MainForm_Load(object sender, EventArgs e)
		{
			// The designer selects the result tab, so without this line the dialog would open on
			// the result page.
			this.tabControl.SelectedTabPage = this.tabXmlFile;
			// Runs the page-changed logic directly so that currentEdit, the row/column label and
			// the layout match the XML tab from the start.
			tabControl_SelectedPageChanged(null, null);
			// Called last, after every caption set in EditTemplate, because Load is raised inside
			// ShowDialog.
			Globals.TranslateForm(this);
		}

		/// <summary>
		/// Asks once per modified editor. Answering No to either question cancels the close.
		/// </summary>
		private void MainForm_Closing(object sender, CancelEventArgs e)
		{
			// LoadFile, SaveFile and btnSaveAndExit clear these flags, so after a load, a save or
			// an OK exit no question is asked for that editor.
			if (this.edXml.Modified)
			{
				if (QUAVORIXMessageBox.Show(
					this,
					Trl.T("The XML file has been modified.\nDo you want to close anyway?"),
					Trl.T("Template editor"),
					MessageBoxButtons.YesNo,
					MessageBoxIcon.Warning) == DialogResult.No)
				{
					e.Cancel = true;
					return;
				}
			}

			if (this.edXslt.Modified)
			{
				if (QUAVORIXMessageBox.Show(
					this,
					Trl.T("The Template file has been modified.\nDo you want to close anyway?"),
					Trl.T("Template editor"),
					MessageBoxButtons.YesNo,
					MessageBoxIcon.Warning) == DialogResult.No)
				{
					e.Cancel = true;
					return;
				}
			}
		}

		/// <summary>
		/// Sizes the result editor by hand from the tab size. The zero-width check skips layout
		/// while the tab has no size yet.
		/// </summary>
		private void tabControl_SizeChanged(object sender, EventArgs e)
		{
			if (this.tabResult.Width > 0)
			{
				// Width is the tab width minus the editor's left offset and an 8-pixel margin. For
				// example, a 786-wide tab with Left 0 gives 778. The height of 505 minus 15 gives
				// 490.
				this.edHtmlResult.Width = this.tabResult.Width - this.edHtmlResult.Left - 8;
				this.edHtmlResult.Height = this.tabResult.Height - 15;
				this.pnlPreview.Height = this.edHtmlResult.Height;
			}
		}

		/// <summary>
		/// Ends the dialog with OK, which makes EditTemplate copy both editor texts back to the
		/// caller.
		/// </summary>
		private void btnSaveAndExit_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// In parameter mode, invalid XML blocks the exit. A successful check also shows the
			// validity message before the dialog closes.
			if (editLocalParameters && !this.ValidateXml(edXml))
			{
				return;
			}

			// Clearing the flags stops MainForm_Closing from asking about unsaved changes when the
			// dialog closes with OK.
			this.edXslt.Modified = false;
			this.edXml.Modified = false;
			this.DialogResult = DialogResult.OK;
		}

		private void btnExit_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// Any result other than OK makes EditTemplate return false and discard the edits.
			this.DialogResult = DialogResult.Ignore;
		}

		/// <summary>
		/// Called on each selection change in either editor and on each tab change. A null editor
		/// clears the label, which is what happens on the result tab.
		/// </summary>
		private void ShowEditRowColumn(HighlightingTextBox edit)
		{
			if (edit != null)
			{
				int curRow, curCol;
				// GetRowColumn fills both out values. For example, a caret at row 0, column 4 is
				// shown as "Col 5, Row 1".
				edit.GetRowColumn(out curRow, out curCol);
				// The label shows positions counted from 1. GetRowColumn returns positions counted
				// from 0.
				this.lblEditColRow.Text = String.Format(Trl.T("Col {0}, Row {1}"), curCol + 1, curRow + 1);
			}
			else
			{
				this.lblEditColRow.Text = "";
			}
		}

		/// <summary>
		/// Each selection handler passes its own editor, not currentEdit, so the label follows the
		/// editor that raised the event.
		/// </summary>
		private void edXml_SelectionChanged(object sender, System.EventArgs e)
		{
			this.ShowEditRowColumn(this.edXml);
		}

		private void edXslt_SelectionChanged(object sender, System.EventArgs e)
		{
			this.ShowEditRowColumn(this.edXslt);
		}

		/// <summary>
		/// Joins the message of each exception in the inner-exception chain, one per line. It then
		/// switches to the tab of the editor that failed so the error position is visible.
		/// </summary>
		private void ShowParseException(Exception e, HighlightingTextBox editor)
		{
			string caption;

			string errorMsg = "";
			// The do-while always includes the outer message, even when there is no inner
			// exception. Reassigning e changes only the local parameter.
			do
			{
				errorMsg += e.Message + "\n";

				e = e.InnerException;
			} while (e != null);

			// Any editor other than edXml is treated as the XSLT editor, including when the
			// transform handler passes edXslt.
			if (editor == this.edXml)
			{
				this.tabControl.SelectedTabPage = this.tabXmlFile;
				caption = Trl.T("Error in XML file");
			}
			else
			{
				this.tabControl.SelectedTabPage = this.tabXsltFile;
				caption = Trl.T("Error in XSLT file");
			}

			QUAVORIXMessageBox.Show(this, errorMsg, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		/// <summary>
		/// Checks only that the text is well-formed XML. No schema is applied. In parameter mode,
		/// empty text is accepted without parsing. A successful parse in parameter mode also shows
		/// a confirmation message.
		/// </summary>
		private bool ValidateXml(HighlightingTextBox editor)
		{
			// Read as: parse unless this is parameter mode and the text is empty. In template mode
			// empty text is still parsed.
			if (!editLocalParameters || !string.IsNullOrEmpty(editor.Text))
			{
				System.Xml.XmlTextReader r = null;

				try
				{
					// Reading to the end is the whole check. The first malformed node throws, and
					// the catch block runs while the reader still holds the failing line and
					// position.
					r = new System.Xml.XmlTextReader(new StringReader(editor.Text));
					// A null resolver keeps the reader from resolving external DTDs or entities.
					r.XmlResolver = null;
					while (r.Read()) ;
				}
				catch (Exception e)
				{
					int errPos = 0;
					int errRow = 0;
					if (r != null)
					{
						// The reader reports 1-based positions, and SetRowColumn takes 0-based
						// ones. If the reader was never created, the caret goes to row 0, column
						// 0.
						errPos = r.LinePosition - 1;
						errRow = r.LineNumber - 1;
					}
					// Shown before the caret move, so this editor's tab is already selected when
					// SetRowColumn places the caret at the error.
					this.ShowParseException(e, editor);

					editor.SetRowColumn(errRow, errPos);
					return false;
				}
				finally
				{
					if (r != null)
					{
						// Runs on both the success path and the failure path, so the reader is
						// closed before this method returns either way.
						r.Close();
					}
				}

				// Only parameter mode confirms success. In template mode a valid parse is silent,
				// so the transform can continue without a dialog.
				if (editLocalParameters)
				{
					QUAVORIXMessageBox.Show(
						this,
						Trl.T("The XML have a valid sitax."),
						Trl.T("XML validation"),
						MessageBoxButtons.OK,
						MessageBoxIcon.Information);
				}
			}

			// Also reached when parameter-mode text is empty, so empty parameter XML counts as
			// valid and does not block Save and Exit.
			return true;
		}

		private void btnTransform_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// XML is checked first. In parameter mode, that check and its confirmation are all
			// this button does, which matches the "Validate XML" caption.
			if (!this.ValidateXml(edXml))
			{
				return;
			}

			if (editLocalParameters)
			{
				return;
			}

			// The XSLT is also checked as plain XML before it is handed to the transformer.
			if (!this.ValidateXml(edXslt))
			{
				return;
			}

			// A new transformer is created on every click, so no state carries over between runs.
			XMLTransformer s = new XMLTransformer();
			try
			{
				string res;
				// Paragraph templates and page templates use different transform entry points. The
				// true argument is passed to both.
				if (s.IsPageParagraphTemplate(this.edXslt.Text))
				{
					res = s.TransformXmlDataParagraphProcess(this.edXml.Text, this.edXslt.Text, true);
				}
				else
				{
					res = s.TransformXMLPageProcess(this.edXml.Text, this.edXslt.Text, true);
				}

				// Only a successful transform updates the preview, the text view and the selected
				// tab. A failure leaves the last result in place.
				this.pnlPreview.DisplayData = res;
				
				// Line breaks are added only to the text view. The preview gets the unmodified
				// result.
				this.edHtmlResult.Text = res.Replace("<BR>", "<BR>\r\n");
				this.tabControl.SelectedTabPage = this.tabResult;
			}
			catch (Exception ex)
			{
				// Transform errors are reported against the XSLT tab, because the XML has already
				// passed validation.
				this.ShowParseException(ex, edXslt);
			}
		}

		/// <summary>
		/// StreamReader(string) detects the encoding from a byte-order mark and otherwise reads
		/// UTF-8. Clearing Modified keeps the close prompt from firing for freshly loaded text. An
		/// IO exception propagates out of the click handler.
		/// </summary>
		private void LoadFile(HighlightingTextBox editor, string fileName)
		{
			using (StreamReader rdr = new StreamReader(fileName))
			{
				editor.Text = rdr.ReadToEnd();
				editor.Modified = false;
			}
		}

		/// <summary>
		/// Every "\n" in the editor text is written as "\r\n". The Modified flag is cleared only
		/// after the write succeeds.
		/// </summary>
		private void SaveFile(HighlightingTextBox editor, string fileName)
		{
			// StreamWriter(string) overwrites an existing file and writes UTF-8.
			using (StreamWriter wrt = new StreamWriter(fileName))
			{
				var content = editor.Text.Replace("\n", "\r\n");
				wrt.Write(content);
				editor.Modified = false;
			}
		}

		/// <summary>
		/// The name is remembered only on OK, so a later plain Save writes back to the opened file.
		/// The XML tab is selected whether or not a file was chosen.
		/// </summary>
		private void btnOpenXMLfile_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			if (this.openXmlDialog.ShowDialog() == DialogResult.OK)
			{
				this.xmlFileName = this.openXmlDialog.FileName;
				this.LoadFile(this.edXml, this.xmlFileName);
			}
			this.tabControl.SelectedTabPage = this.tabXmlFile;
		}

		private void btnSaveXMLfile_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// With no file name yet, this falls through to the Save As dialog.
			if (this.xmlFileName == "")
			{
				this.btnSaveXMLfileas_ItemClick(sender, e);
			}
			else
			{
				this.SaveFile(this.edXml, this.xmlFileName);
			}
		}

		private void btnSaveXMLfileas_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// Prefills the dialog with the current name. In parameter mode, until a file is
			// chosen, that name is ParametersXML.
			this.saveXmlDialog.FileName = this.xmlFileName;
			if (this.saveXmlDialog.ShowDialog() == DialogResult.OK)
			{
				// The chosen name becomes the target of later plain saves.
				this.xmlFileName = this.saveXmlDialog.FileName;
				this.SaveFile(this.edXml, this.xmlFileName);
			}
		}

		private void btnFind_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// Bound to Ctrl+F in the designer. Find, Find Next (F3) and Goto line (Ctrl+G) all
			// delegate to the current editor and do nothing while currentEdit is null.
			if (this.currentEdit != null)
			{
				this.currentEdit.Find();
			}
		}

		private void btnFindNext_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			if (this.currentEdit != null)
			{
				this.currentEdit.FindNext();
			}
		}

		private void btnGotoline_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			if (this.currentEdit != null)
			{
				this.currentEdit.GotoLine();
			}
		}

		private void miValueOf_Click(object sender, System.EventArgs e)
		{
			string text = "<xsl:value-of select=\"\"/>";
			this.edXslt.SelectedText = text;
			// Moves the cursor back 3 characters, from the end of the 25-character tag to between
			// the empty select quotes. Every offset in these insert handlers is tied to its
			// literal. Change the literal and the offset must change with it.
			this.edXslt.CursorPosition -= 3;
		}

		private void miIf_Click(object sender, System.EventArgs e)
		{
			int curRow, curCol;
			this.edXslt.GetRowColumn(out curRow, out curCol); 
			// The closing tag is indented to curCol, so it lines up under the opening tag inserted
			// at the caret.
			string text = "<xsl:if test=\"\">\r\n" + new string(' ', curCol) + "</xsl:if>";
			this.edXslt.SelectedText = text;
			// The offset depends on the text length, which grows with the indentation curCol. This
			// keeps the cursor at a fixed place near the start of the inserted block whatever the
			// column.
			this.edXslt.CursorPosition -= text.Length-3-12;
		}

		private void miForEach_Click(object sender, System.EventArgs e)
		{
			string text = "<xsl:for-each select=\"\">\r\n</xsl:for-each>";
			this.edXslt.SelectedText = text;
			// The 18 covers the 15-character closing tag, the 2-character line break and the final
			// '>' of the opening tag.
			this.edXslt.CursorPosition -= 18;
		}

		private void miChoose_Click(object sender, System.EventArgs e)
		{
			int curRow, curCol;
			this.edXslt.GetRowColumn(out curRow, out curCol);
			// The inner elements are indented one TabSize deeper than the cursor column. The
			// closing tag lines up with the cursor column.
			string text = "<xsl:choose>\r\n" + new string(' ', curCol + this.edXslt.TabSize) + "<xsl:when test=\"\">\r\n";
			text += new string(' ', curCol + this.edXslt.TabSize) + "</xsl:when>\r\n";
			text += new string(' ', curCol + this.edXslt.TabSize) + "<xsl:otherwise>\r\n";
			text += new string(' ', curCol + this.edXslt.TabSize) + "</xsl:otherwise>\r\n";
			text += new string(' ', curCol) + "</xsl:choose>";
			this.edXslt.SelectedText = text;
			// The offset subtracts the first-line length and the indentation, so the cursor moves
			// back into the opening lines of the block rather than a fixed distance from its end.
			this.edXslt.CursorPosition -= text.Length-(34+curCol+this.edXslt.TabSize);
		}

		private void miBR_Click(object sender, System.EventArgs e)
		{
			string text = "<BR/>";
			// Self-closing tag with no content, so the cursor stays after it.
			this.edXslt.SelectedText = text;
		}

		private void miBold_Click(object sender, System.EventArgs e)
		{
			string text = "<B></B>";
			this.edXslt.SelectedText = text;
			// Each paired-tag handler steps back by the length of its closing tag, leaving the
			// cursor between the tags: 4 for </B>, </U> and </R>, 6 for </RED> and </BIG>, 7 for
			// </HIGH> and </WIDE>, 8 for </FONTB> and </RIGHT>, and 9 for </CENTER>.
			this.edXslt.CursorPosition -= 4;
		}

		private void miUnderline_Click(object sender, System.EventArgs e)
		{
			string text = "<U></U>";
			this.edXslt.SelectedText = text;
			this.edXslt.CursorPosition -= 4;
		}

		private void miReverse_Click(object sender, System.EventArgs e)
		{
			string text = "<R></R>";
			this.edXslt.SelectedText = text;
			this.edXslt.CursorPosition -= 4;
		}

		private void miRed_Click(object sender, System.EventArgs e)
		{
			string text = "<RED></RED>";
			this.edXslt.SelectedText = text;
			this.edXslt.CursorPosition -= 6;
		}

		private void miColor_Click(object sender, System.EventArgs e)
		{
			string text = "<COLOR r=\"0\" g=\"0\" b=\"0\"></COLOR>";
			this.edXslt.SelectedText = text;
			// Lands the cursor on the r attribute value. The 33-character tag minus 23 leaves 10
			// characters, which is the length of `<COLOR r="`.
			this.edXslt.CursorPosition -= 23;
		}

		private void miHigh_Click(object sender, System.EventArgs e)
		{
			string text = "<HIGH></HIGH>";
			this.edXslt.SelectedText = text;
			this.edXslt.CursorPosition -= 7;
		}

		private void miWide_Click(object sender, System.EventArgs e)
		{
			string text = "<WIDE></WIDE>";
			this.edXslt.SelectedText = text;
			this.edXslt.CursorPosition -= 7;
		}

		private void miBig_Click(object sender, System.EventArgs e)
		{
			string text = "<BIG></BIG>";
			this.edXslt.SelectedText = text;
			this.edXslt.CursorPosition -= 6;
		}

		private void miFontB_Click(object sender, System.EventArgs e)
		{
			string text = "<FONTB></FONTB>";
			this.edXslt.SelectedText = text;
			this.edXslt.CursorPosition -= 8;
		}

		private void miCenter_Click(object sender, System.EventArgs e)
		{
			string text = "<CENTER></CENTER>";
			this.edXslt.SelectedText = text;
			this.edXslt.CursorPosition -= 9;
		}

		private void miLTab_Click(object sender, System.EventArgs e)
		{
			string text = "<LTAB col=\"\"></LTAB>";
			this.edXslt.SelectedText = text;
			// The 9 is the 7-character </LTAB> plus the closing quote and '>', which leaves the
			// cursor inside the empty col value.
			this.edXslt.CursorPosition -= 9;
		}

		private void miRTab_Click(object sender, System.EventArgs e)
		{
			string text = "<RTAB col=\"\"></RTAB>";
			this.edXslt.SelectedText = text;
			// Same count as LTAB: the 7-character </RTAB> plus the quote and '>'.
			this.edXslt.CursorPosition -= 9;
		}

		private void miRight_Click(object sender, System.EventArgs e)
		{
			string text = "<RIGHT></RIGHT>";
			this.edXslt.SelectedText = text;
			this.edXslt.CursorPosition -= 8;
		}

		private void miBarcode_Click(object sender, System.EventArgs e)
		{
			string text = "<BARCODE height=\"30\" type=\"ean13|ean8|upca|upce|interleaved2of5|codabar|code39|code128\" textposition=\"none|above|below\" alignment=\"center|right\"></BARCODE>";
			this.edXslt.SelectedText = text;
			// Moves the cursor back to 17 characters after the insert start, which is just inside
			// the height attribute's quotes.
			this.edXslt.CursorPosition -= text.Length-17;
		}

		private void miNewpage_Click(object sender, System.EventArgs e)
		{
			string text = "<NEWPAGE/>";
			// Self-closing, so the cursor is not moved.
			this.edXslt.SelectedText = text;
		}

		private void miBitmap_Click(object sender, System.EventArgs e)
		{
			string text = "<BITMAP x=\"\" width=\"\" code=\"\"></BITMAP>";
			this.edXslt.SelectedText = text;
			// Leaves the cursor 11 characters after the insert start, the length of `<BITMAP x="`,
			// so it sits inside the empty x value.
			this.edXslt.CursorPosition -= text.Length-11;
		}

		/// <summary>
		/// Find, copy, paste and goto act on currentEdit. On the result tab it is null, so those
		/// commands do nothing there.
		/// </summary>
		private void tabControl_SelectedPageChanged(object sender, DevExpress.XtraTab.TabPageChangedEventArgs e)
		{
			if (this.tabControl.SelectedTabPage == this.tabXmlFile)
			{
				this.currentEdit = this.edXml;
			}
			else if (this.tabControl.SelectedTabPage == this.tabXsltFile)
			{
				this.currentEdit = this.edXslt;
			}
			else
			{
				this.currentEdit = null;
			}

			// The label is updated for the new editor at once, rather than waiting for that
			// editor's next selection change.
			this.ShowEditRowColumn(this.currentEdit);

			if (this.currentEdit != null)
			{
				this.currentEdit.Focus();
			}
			// tabControl_SizeChanged ignores its arguments, so this call only resizes the result
			// view for the newly shown tab. From MainForm_Load both arguments are null.
			this.tabControl_SizeChanged(sender, e);
		}

		private void miCopy_Click(object sender, System.EventArgs e)
		{
			// The context menu is attached only to edXslt, but Copy and Paste act on currentEdit,
			// which is edXslt whenever that tab is selected.
			if (this.currentEdit != null)
			{
				this.currentEdit.Copy();
			}
		}

		private void miPaste_Click(object sender, System.EventArgs e)
		{
			if (this.currentEdit != null)
			{
				this.currentEdit.Paste();
			}
		}

		private void splitContainer_Panel1_Resize(object sender, System.EventArgs e)
		{
			if (this.pnlPreview.Width <= 0)
			{
				return;
			}

			// Integer division keeps the scroll buttons at about 3500 pixels' worth of percent. A
			// width of 350 gives 10 percent and 700 gives 5. Any width above 3500 gives 0. The
			// guard above prevents division by zero while the panel is collapsed.
			int percent = 3500/this.pnlPreview.Width;
			this.pnlPreview.ScrollButtonsPercentWidth = percent;
		}

		/// <summary>
		/// Writes a SQL*Plus script. It creates a helper procedure, empties local_setup_examples,
		/// appends the XML to the row with id 0 in chunks, and drops the procedure at the end. The
		/// confirmation appears only after the using block has closed the file. An exception while
		/// writing skips it.
		/// </summary>
		private void btnGenerateOracleReplace_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// Prefilled with the XML file name. In parameter mode, before any file is chosen, that
			// name is ParametersXML.
			this.generateSQLDialog.FileName = this.xmlFileName;
			if (this.generateSQLDialog.ShowDialog() == DialogResult.OK)
			{
				// The output name is the chosen name with ".sql" replaced by "-Oracle.sql". If the
				// name holds no ".sql", the chosen name is used unchanged.
				using (var wrt = new StreamWriter(this.generateSQLDialog.FileName.Replace(".sql", "-Oracle.sql")))
				{
					var text = this.edXml.Text.Replace("\n", "\r\n");
					// Splitting on '\n' after the CRLF replacement leaves a trailing '\r' on every
					// line except the last.
					var lines = text.Split('\n');

					wrt.WriteLine("SET ECHO ON");
					wrt.WriteLine("SET SCAN OFF");
					wrt.WriteLine("ALTER SESSION SET NLS_LANGUAGE = 'american';");
					wrt.WriteLine("ALTER SESSION SET NLS_TERRITORY = 'america';");
					wrt.WriteLine("ALTER SESSION SET NLS_DATE_FORMAT = 'dd.mm.yyyy hh24:mi:ss';");
					wrt.WriteLine();
					// This helper procedure appends one literal to the CLOB of the given row
					// through dynamic SQL. It turns CHR(10) into CHR(13)||CHR(10) before writing.
					// The procedure is dropped at the end of the script.
					wrt.WriteLine("CREATE OR REPLACE PROCEDURE append_clob(tableName IN VARCHAR2, fieldName IN VARCHAR2, primaryKeyField IN VARCHAR2, recordID IN INTEGER, lines IN VARCHAR2) AS");
					wrt.WriteLine("clb      CLOB;");
					wrt.WriteLine("buffer   VARCHAR2(8000);");
					wrt.WriteLine("BEGIN");
					wrt.WriteLine(" EXECUTE IMMEDIATE 'SELECT '||fieldName||' FROM '||tableName||' WHERE '||primaryKeyField||'='||recordID||' FOR UPDATE' INTO clb;");
					wrt.WriteLine(" dbms_lob.open(clb,dbms_lob.lob_readwrite);");
					wrt.WriteLine(" buffer := REPLACE(lines,CHR(10),CHR(13)||CHR(10));");
					wrt.WriteLine(" dbms_lob.WriteAppend(clb,length(buffer),buffer);");
					wrt.WriteLine(" dbms_lob.close(clb);");
					wrt.WriteLine("END;");
					wrt.WriteLine("/");
					wrt.WriteLine();
					// Has no WHERE clause, so the column is emptied on every row before the id 0
					// row is filled.
					wrt.WriteLine("UPDATE system_parameters set local_setup_examples = empty_clob();");
					wrt.WriteLine("COMMIT;");
					wrt.WriteLine();
					wrt.WriteLine("DECLARE");
					wrt.WriteLine("  clb CLOB;");
					wrt.WriteLine("BEGIN");
					// Reads the id 0 row. Every append_clob call below passes 'ID' and 0, so each
					// chunk is appended to that same row.
					wrt.WriteLine("EXECUTE IMMEDIATE 'SELECT local_setup_examples FROM system_parameters WHERE id = 0' INTO clb;");
					// The append runs only when the stored CLOB equals empty_clob(). Otherwise the
					// block ends without writing anything.
					wrt.WriteLine("IF clb = empty_clob() THEN");
					// Each append_clob call carries one string literal. Lines are copied into it,
					// with quotes doubled, until the running count passes 4000 characters. The
					// call is then closed and a new one opened. The count uses each line's length
					// before doubling, plus 1 for the split '\n'. For example, lines of 3000 and
					// 1500 characters give 4502, so the call closes after the second line. A
					// single line longer than 4000 characters still goes into one literal.
					var paragrapHeader = string.Format("append_clob('system_parameters','local_setup_examples','ID',0,\r\n'");
					wrt.Write(paragrapHeader);
					var paragraphLen = 0;
					for (int i = 0; i < lines.Length; i++)
					{
						wrt.WriteLine(lines[i].Replace("'", "''"));
						paragraphLen += lines[i].Length + 1;
						if (paragraphLen > 4000)
						{
							// Closes the current literal and call. The header then opens a new
							// call for the next line.
							wrt.WriteLine("');");
							wrt.Write(paragrapHeader);
							paragraphLen = 0;
						}
					}
					// Closes the last open call, then commits inside the IF, so nothing is
					// committed when the stored CLOB was not empty.
					wrt.WriteLine("');");
					wrt.WriteLine("COMMIT;");
					wrt.WriteLine("END IF;");
					wrt.WriteLine("END;");
					wrt.WriteLine("/");
					wrt.WriteLine();
					wrt.WriteLine("DROP PROCEDURE append_clob;");
					wrt.WriteLine("COMMIT;");
				}

				QUAVORIXMessageBox.Show(
					this,
					Trl.T("The replace file was generated."),
					Trl.T("SQL generation"),
					MessageBoxButtons.OK,
					MessageBoxIcon.Information);
			}
		}

		/// <summary>
		/// Writes a T-SQL script that sets local_setup_examples on every row in a single UPDATE
		/// with no WHERE clause, with GO separators between batches.
		/// </summary>
		private void btnGenerateSqlServerReplace_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			this.generateSQLDialog.FileName = this.xmlFileName;
			if (this.generateSQLDialog.ShowDialog() == DialogResult.OK)
			{
				using (var wrt = new StreamWriter(this.generateSQLDialog.FileName.Replace(".sql", "-SqlServer.sql")))
				{
					// The whole XML goes into one quoted literal, so single quotes are doubled to
					// keep the statement valid.
					var text = this.edXml.Text.Replace("\n", "\r\n").Replace("'", "''");
					// IDENTITY_INSERT is switched on the transactions table around the update. The
					// UPDATE itself targets system_parameters.
					wrt.WriteLine("SET IDENTITY_INSERT transactions ON");
					wrt.WriteLine("GO");
					wrt.WriteLine();
					// The line breaks of the XML stay inside the literal, so the statement spans
					// as many script lines as the XML has.
					wrt.WriteLine("UPDATE system_parameters set local_setup_examples = '" + text + "'");
					wrt.WriteLine("GO");
					wrt.WriteLine();
					wrt.WriteLine("SET IDENTITY_INSERT transactions OFF");
					wrt.WriteLine("GO");
				}

				QUAVORIXMessageBox.Show(
					this,
					Trl.T("The replace file was generated."),
					Trl.T("SQL generation"),
					MessageBoxButtons.OK,
					MessageBoxIcon.Information);
			}
		}

		/// <summary>
		/// Writes a psql script that sets local_setup_examples on every row in a single UPDATE with
		/// no WHERE clause.
		/// </summary>
		private void btnGeneratePostgresReplace_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			this.generateSQLDialog.FileName = this.xmlFileName;
			if (this.generateSQLDialog.ShowDialog() == DialogResult.OK)
			{
				using (var wrt = new StreamWriter(this.generateSQLDialog.FileName.Replace(".sql", "-Postgres.sql")))
				{
					// Single quotes are doubled so the text stays inside one SQL string literal.
					var text = this.edXml.Text.Replace("\n", "\r\n").Replace("'", "''");
					// psql meta-commands. The first sets the client encoding to UTF8, and the next
					// sends query output to import_log.txt.
					wrt.WriteLine("\\encoding UTF8");
					wrt.WriteLine("\\o import_log.txt");
					wrt.WriteLine("SET statement_timeout = 0;");
					wrt.WriteLine("SET check_function_bodies = false;");
					wrt.WriteLine("SET client_min_messages = warning;");
					wrt.WriteLine();
					// Like the SQL Server script, the whole XML is in one literal, but the
					// statement ends with a semicolon instead of GO.
					wrt.WriteLine("UPDATE system_parameters set local_setup_examples = '" + text + "';");
					wrt.WriteLine();
				}

				QUAVORIXMessageBox.Show(
					this,
					Trl.T("The replace file was generated."),
					Trl.T("SQL generation"),
					MessageBoxButtons.OK,
					MessageBoxIcon.Information);
			}
		}

		protected override void Dispose(bool disposing)
		{
			// The designer container holds barManager and popupMenu1, which were created with it.
			// Child controls are disposed through base.Dispose.
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

#region Windows Form Designer generated code
		/// <summary>
		/// Builds the tabs, editors, context menu and bar menu, and wires every event handler used
		/// above. The result tab it selects by default is replaced by the XML tab in MainForm_Load.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TemplateEditorForm));
			this.tabControl = new DevExpress.XtraTab.XtraTabControl();
			this.tabResult = new DevExpress.XtraTab.XtraTabPage();
			this.splitContainer = new System.Windows.Forms.SplitContainer();
			this.pnlPreview = new QUAVORIX.FrontEnd.UserInterface.Controls.PrinterPreviewControl();
			this.edHtmlResult = new QUAVORIX.Admin.Components.HighlightingTextBox();
			this.tabXmlFile = new DevExpress.XtraTab.XtraTabPage();
			this.edXml = new QUAVORIX.Admin.Components.HighlightingTextBox();
			this.tabXsltFile = new DevExpress.XtraTab.XtraTabPage();
			this.edXslt = new QUAVORIX.Admin.Components.HighlightingTextBox();
			this.contextMenu = new System.Windows.Forms.ContextMenu();
			this.miCopy = new System.Windows.Forms.MenuItem();
			this.miPaste = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.miValueOf = new System.Windows.Forms.MenuItem();
			this.miIf = new System.Windows.Forms.MenuItem();
			this.miForEach = new System.Windows.Forms.MenuItem();
			this.miChoose = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.miBR = new System.Windows.Forms.MenuItem();
			this.miBold = new System.Windows.Forms.MenuItem();
			this.miUnderline = new System.Windows.Forms.MenuItem();
			this.miReverse = new System.Windows.Forms.MenuItem();
			this.miRed = new System.Windows.Forms.MenuItem();
			this.miColor = new System.Windows.Forms.MenuItem();
			this.miHigh = new System.Windows.Forms.MenuItem();
			this.miWide = new System.Windows.Forms.MenuItem();
			this.miBig = new System.Windows.Forms.MenuItem();
			this.miFontB = new System.Windows.Forms.MenuItem();
			this.miCenter = new System.Windows.Forms.MenuItem();
			this.miLTab = new System.Windows.Forms.MenuItem();
			this.miRTab = new System.Windows.Forms.MenuItem();
			this.miRight = new System.Windows.Forms.MenuItem();
			this.miBarcode = new System.Windows.Forms.MenuItem();
			this.miNewpage = new System.Windows.Forms.MenuItem();
			this.miBitmap = new System.Windows.Forms.MenuItem();
			this.openXmlDialog = new System.Windows.Forms.OpenFileDialog();
			this.lblEditColRow = new DevExpress.XtraEditors.LabelControl();
			this.saveXmlDialog = new System.Windows.Forms.SaveFileDialog();
			this.generateSQLDialog = new System.Windows.Forms.SaveFileDialog();
			this.barManager = new DevExpress.XtraBars.BarManager(this.components);
			this.barMenu = new DevExpress.XtraBars.Bar();
			this.subFile = new DevExpress.XtraBars.BarSubItem();
			this.btnOpenXMLfile = new DevExpress.XtraBars.BarButtonItem();
			this.btnSaveXMLfile = new DevExpress.XtraBars.BarButtonItem();
			this.btnSaveXMLfileas = new DevExpress.XtraBars.BarButtonItem();
			this.btnSaveAndExit = new DevExpress.XtraBars.BarButtonItem();
			this.btnExit = new DevExpress.XtraBars.BarButtonItem();
			this.subEdit = new DevExpress.XtraBars.BarSubItem();
			this.btnFind = new DevExpress.XtraBars.BarButtonItem();
			this.btnFindNext = new DevExpress.XtraBars.BarButtonItem();
			this.btnGotoline = new DevExpress.XtraBars.BarButtonItem();
			this.btnTransform = new DevExpress.XtraBars.BarButtonItem();
			this.btnGenerateScripts = new DevExpress.XtraBars.BarSubItem();
			this.btnGenerateOracleReplace = new DevExpress.XtraBars.BarButtonItem();
			this.btnGenerateSqlServerReplace = new DevExpress.XtraBars.BarButtonItem();
			this.btnGeneratePostgresReplace = new DevExpress.XtraBars.BarButtonItem();
			this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
			this.popupMenu1 = new DevExpress.XtraBars.PopupMenu(this.components);
			((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
			this.tabControl.SuspendLayout();
			this.tabResult.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
			this.splitContainer.Panel1.SuspendLayout();
			this.splitContainer.Panel2.SuspendLayout();
			this.splitContainer.SuspendLayout();
			this.tabXmlFile.SuspendLayout();
			this.tabXsltFile.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).BeginInit();
			this.SuspendLayout();
			// 
			// tabControl
			// 
			this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.tabControl.Location = new System.Drawing.Point(0, 34);
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedTabPage = this.tabResult;
			this.tabControl.Size = new System.Drawing.Size(792, 533);
			this.tabControl.TabIndex = 0;
			this.tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabXmlFile,
            this.tabXsltFile,
            this.tabResult});
			this.tabControl.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.tabControl_SelectedPageChanged);
			this.tabControl.SizeChanged += new System.EventHandler(this.tabControl_SizeChanged);
			// 
			// tabResult
			// 
			this.tabResult.Controls.Add(this.splitContainer);
			this.tabResult.Name = "tabResult";
			this.tabResult.Size = new System.Drawing.Size(786, 505);
			this.tabResult.Text = "Result";
			// 
			// splitContainer
			// 
			this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer.Location = new System.Drawing.Point(0, 0);
			this.splitContainer.Name = "splitContainer";
			// 
			// splitContainer.Panel1
			// 
			this.splitContainer.Panel1.Controls.Add(this.pnlPreview);
			this.splitContainer.Panel1.Resize += new System.EventHandler(this.splitContainer_Panel1_Resize);
			// 
			// splitContainer.Panel2
			// 
			this.splitContainer.Panel2.Controls.Add(this.edHtmlResult);
			this.splitContainer.Size = new System.Drawing.Size(786, 505);
			this.splitContainer.SplitterDistance = 388;
			this.splitContainer.SplitterWidth = 5;
			this.splitContainer.TabIndex = 3;
			// 
			// pnlPreview
			// 
			this.pnlPreview.BackColor = System.Drawing.Color.White;
			this.pnlPreview.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pnlPreview.ButtonsColor = System.Drawing.SystemColors.Control;
			this.pnlPreview.ButtonsOnLeft = false;
			this.pnlPreview.DisplayData = "";
			this.pnlPreview.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlPreview.LineScrollPercent = 10;
			this.pnlPreview.Location = new System.Drawing.Point(0, 0);
			this.pnlPreview.Name = "pnlPreview";
			this.pnlPreview.ScrollButtonsPercentWidth = 10;
			this.pnlPreview.ShowCloseButton = false;
			this.pnlPreview.ShowPrintButton = false;
			this.pnlPreview.Size = new System.Drawing.Size(388, 505);
			this.pnlPreview.TabIndex = 2;
			// 
			// edHtmlResult
			// 
			this.edHtmlResult.CaseSensitive = false;
			this.edHtmlResult.CursorPosition = 0;
			this.edHtmlResult.Dock = System.Windows.Forms.DockStyle.Fill;
			this.edHtmlResult.FilterAutoComplete = false;
			this.edHtmlResult.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.edHtmlResult.Location = new System.Drawing.Point(0, 0);
			this.edHtmlResult.MaxUndoRedoSteps = 50;
			this.edHtmlResult.Name = "edHtmlResult";
			this.edHtmlResult.ReadOnly = true;
			this.edHtmlResult.Size = new System.Drawing.Size(393, 505);
			this.edHtmlResult.SyntaxMode = QUAVORIX.Admin.Components.SyntaxModes.Html;
			this.edHtmlResult.TabIndex = 3;
			this.edHtmlResult.Text = "";
			this.edHtmlResult.WordWrap = false;
			// 
			// tabXmlFile
			// 
			this.tabXmlFile.Controls.Add(this.edXml);
			this.tabXmlFile.Name = "tabXmlFile";
			this.tabXmlFile.Size = new System.Drawing.Size(786, 505);
			this.tabXmlFile.Text = "XML File";
			// 
			// edXml
			// 
			this.edXml.AcceptsTab = true;
			this.edXml.CaseSensitive = false;
			this.edXml.CursorPosition = 0;
			this.edXml.Dock = System.Windows.Forms.DockStyle.Fill;
			this.edXml.FilterAutoComplete = false;
			this.edXml.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.edXml.Location = new System.Drawing.Point(0, 0);
			this.edXml.MaxUndoRedoSteps = 50;
			this.edXml.Name = "edXml";
			this.edXml.Size = new System.Drawing.Size(786, 505);
			this.edXml.SyntaxMode = QUAVORIX.Admin.Components.SyntaxModes.Xml;
			this.edXml.TabIndex = 0;
			this.edXml.Text = "";
			this.edXml.SelectionChanged += new System.EventHandler(this.edXml_SelectionChanged);
			// 
			// tabXsltFile
			// 
			this.tabXsltFile.Controls.Add(this.edXslt);
			this.tabXsltFile.Name = "tabXsltFile";
			this.tabXsltFile.Size = new System.Drawing.Size(786, 505);
			this.tabXsltFile.Text = "XSLT File";
			// 
			// edXslt
			// 
			this.edXslt.AcceptsTab = true;
			this.edXslt.CaseSensitive = false;
			this.edXslt.ContextMenu = this.contextMenu;
			this.edXslt.CursorPosition = 0;
			this.edXslt.Dock = System.Windows.Forms.DockStyle.Fill;
			this.edXslt.FilterAutoComplete = false;
			this.edXslt.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.edXslt.Location = new System.Drawing.Point(0, 0);
			this.edXslt.MaxUndoRedoSteps = 50;
			this.edXslt.Name = "edXslt";
			this.edXslt.Size = new System.Drawing.Size(786, 505);
			this.edXslt.SyntaxMode = QUAVORIX.Admin.Components.SyntaxModes.Xslt;
			this.edXslt.TabIndex = 1;
			this.edXslt.Text = "";
			this.edXslt.SelectionChanged += new System.EventHandler(this.edXslt_SelectionChanged);
			// 
			// contextMenu
			// 
			this.contextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miCopy,
            this.miPaste,
            this.menuItem4,
            this.miValueOf,
            this.miIf,
            this.miForEach,
            this.miChoose,
            this.menuItem2,
            this.miBR,
            this.miBold,
            this.miUnderline,
            this.miReverse,
            this.miRed,
            this.miColor,
            this.miHigh,
            this.miWide,
            this.miBig,
            this.miFontB,
            this.miCenter,
            this.miLTab,
            this.miRTab,
            this.miRight,
            this.miBarcode,
            this.miNewpage,
            this.miBitmap});
			// 
			// miCopy
			// 
			this.miCopy.Index = 0;
			this.miCopy.Text = "Copy";
			this.miCopy.Click += new System.EventHandler(this.miCopy_Click);
			// 
			// miPaste
			// 
			this.miPaste.Index = 1;
			this.miPaste.Text = "Paste";
			this.miPaste.Click += new System.EventHandler(this.miPaste_Click);
			// 
			// menuItem4
			// 
			this.menuItem4.Index = 2;
			this.menuItem4.Text = "-";
			// 
			// miValueOf
			// 
			this.miValueOf.Index = 3;
			this.miValueOf.Text = "xsl:value-of";
			this.miValueOf.Click += new System.EventHandler(this.miValueOf_Click);
			// 
			// miIf
			// 
			this.miIf.Index = 4;
			this.miIf.Text = "xsl:if";
			this.miIf.Click += new System.EventHandler(this.miIf_Click);
			// 
			// miForEach
			// 
			this.miForEach.Index = 5;
			this.miForEach.Text = "xsl:for-each";
			this.miForEach.Click += new System.EventHandler(this.miForEach_Click);
			// 
			// miChoose
			// 
			this.miChoose.Index = 6;
			this.miChoose.Text = "xsl:choose";
			this.miChoose.Click += new System.EventHandler(this.miChoose_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 7;
			this.menuItem2.Text = "-";
			// 
			// miBR
			// 
			this.miBR.Index = 8;
			this.miBR.Text = "BR";
			this.miBR.Click += new System.EventHandler(this.miBR_Click);
			// 
			// miBold
			// 
			this.miBold.Index = 9;
			this.miBold.Text = "BOLD";
			this.miBold.Click += new System.EventHandler(this.miBold_Click);
			// 
			// miUnderline
			// 
			this.miUnderline.Index = 10;
			this.miUnderline.Text = "UNDERLINE";
			this.miUnderline.Click += new System.EventHandler(this.miUnderline_Click);
			// 
			// miReverse
			// 
			this.miReverse.Index = 11;
			this.miReverse.Text = "REVERSE";
			this.miReverse.Click += new System.EventHandler(this.miReverse_Click);
			// 
			// miRed
			// 
			this.miRed.Index = 12;
			this.miRed.Text = "RED";
			this.miRed.Click += new System.EventHandler(this.miRed_Click);
			// 
			// miColor
			// 
			this.miColor.Index = 13;
			this.miColor.Text = "COLOR";
			this.miColor.Click += new System.EventHandler(this.miColor_Click);
			// 
			// miHigh
			// 
			this.miHigh.Index = 14;
			this.miHigh.Text = "HIGH";
			this.miHigh.Click += new System.EventHandler(this.miHigh_Click);
			// 
			// miWide
			// 
			this.miWide.Index = 15;
			this.miWide.Text = "WIDE";
			this.miWide.Click += new System.EventHandler(this.miWide_Click);
			// 
			// miBig
			// 
			this.miBig.Index = 16;
			this.miBig.Text = "BIG";
			this.miBig.Click += new System.EventHandler(this.miBig_Click);
			// 
			// miFontB
			// 
			this.miFontB.Index = 17;
			this.miFontB.Text = "FONTB";
			this.miFontB.Click += new System.EventHandler(this.miFontB_Click);
			// 
			// miCenter
			// 
			this.miCenter.Index = 18;
			this.miCenter.Text = "CENTER";
			this.miCenter.Click += new System.EventHandler(this.miCenter_Click);
			// 
			// miLTab
			// 
			this.miLTab.Index = 19;
			this.miLTab.Text = "LTAB";
			this.miLTab.Click += new System.EventHandler(this.miLTab_Click);
			// 
			// miRTab
			// 
			this.miRTab.Index = 20;
			this.miRTab.Text = "RTAB";
			this.miRTab.Click += new System.EventHandler(this.miRTab_Click);
			// 
			// miRight
			// 
			this.miRight.Index = 21;
			this.miRight.Text = "RIGHT";
			this.miRight.Click += new System.EventHandler(this.miRight_Click);
			// 
			// miBarcode
			// 
			this.miBarcode.Index = 22;
			this.miBarcode.Text = "BARCODE";
			this.miBarcode.Click += new System.EventHandler(this.miBarcode_Click);
			// 
			// miNewpage
			// 
			this.miNewpage.Index = 23;
			this.miNewpage.Text = "NEWPAGE";
			this.miNewpage.Click += new System.EventHandler(this.miNewpage_Click);
			// 
			// miBitmap
			// 
			this.miBitmap.Index = 24;
			this.miBitmap.Text = "BITMAP";
			this.miBitmap.Click += new System.EventHandler(this.miBitmap_Click);
			// 
			// openXmlDialog
			// 
			this.openXmlDialog.DefaultExt = "xml";
			this.openXmlDialog.Filter = "XML files (*.xml)|*.xml|All files(*.*)|*.*";
			// 
			// lblEditColRow
			// 
			this.lblEditColRow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.lblEditColRow.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.lblEditColRow.Appearance.Options.UseBackColor = true;
			this.lblEditColRow.Appearance.Options.UseTextOptions = true;
			this.lblEditColRow.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.lblEditColRow.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
			this.lblEditColRow.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblEditColRow.Location = new System.Drawing.Point(540, 34);
			this.lblEditColRow.Name = "lblEditColRow";
			this.lblEditColRow.Size = new System.Drawing.Size(239, 21);
			this.lblEditColRow.TabIndex = 1;
			// 
			// saveXmlDialog
			// 
			this.saveXmlDialog.DefaultExt = "xml";
			this.saveXmlDialog.Filter = "XML files (*.xml)|*.xml|All files(*.*)|*.*";
			// 
			// generateSQLDialog
			// 
			this.generateSQLDialog.DefaultExt = "sql";
			this.generateSQLDialog.Filter = "SQL files (*.sql)|*.sql|All files(*.*)|*.*";
			// 
			// barManager
			// 
			this.barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.barMenu});
			this.barManager.Categories.AddRange(new DevExpress.XtraBars.BarManagerCategory[] {
            new DevExpress.XtraBars.BarManagerCategory("Built-in Menus", new System.Guid("e9f9f4f0-9b13-4a7d-8e0e-84063d8f8036")),
            new DevExpress.XtraBars.BarManagerCategory("Commands", new System.Guid("6982fa34-c1c6-423c-8fcc-79dff4972b14"))});
			this.barManager.DockControls.Add(this.barDockControlTop);
			this.barManager.DockControls.Add(this.barDockControlBottom);
			this.barManager.DockControls.Add(this.barDockControlLeft);
			this.barManager.DockControls.Add(this.barDockControlRight);
			this.barManager.Form = this;
			this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.subFile,
            this.btnOpenXMLfile,
            this.btnSaveXMLfile,
            this.btnSaveXMLfileas,
            this.btnSaveAndExit,
            this.subEdit,
            this.btnFind,
            this.btnFindNext,
            this.btnGotoline,
            this.btnTransform,
            this.btnExit,
            this.btnGenerateScripts,
            this.btnGenerateOracleReplace,
            this.btnGenerateSqlServerReplace,
            this.btnGeneratePostgresReplace});
			this.barManager.MainMenu = this.barMenu;
			this.barManager.MaxItemId = 7;
			// 
			// barMenu
			// 
			this.barMenu.BarName = "barMenu";
			this.barMenu.DockCol = 0;
			this.barMenu.DockRow = 0;
			this.barMenu.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
			this.barMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.subFile),
            new DevExpress.XtraBars.LinkPersistInfo(this.subEdit),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnTransform),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnGenerateScripts)});
			this.barMenu.OptionsBar.AllowQuickCustomization = false;
			this.barMenu.OptionsBar.DrawDragBorder = false;
			this.barMenu.OptionsBar.UseWholeRow = true;
			this.barMenu.Text = "barMenu";
			// 
			// subFile
			// 
			this.subFile.Caption = "&File";
			this.subFile.CategoryGuid = new System.Guid("e9f9f4f0-9b13-4a7d-8e0e-84063d8f8036");
			this.subFile.Id = 0;
			this.subFile.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnOpenXMLfile),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnSaveXMLfile, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnSaveXMLfileas),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnSaveAndExit, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnExit)});
			this.subFile.Name = "subFile";
			// 
			// btnOpenXMLfile
			// 
			this.btnOpenXMLfile.Caption = "Open &XML file";
			this.btnOpenXMLfile.CategoryGuid = new System.Guid("6982fa34-c1c6-423c-8fcc-79dff4972b14");
			this.btnOpenXMLfile.Id = 1;
			this.btnOpenXMLfile.Name = "btnOpenXMLfile";
			this.btnOpenXMLfile.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnOpenXMLfile_ItemClick);
			// 
			// btnSaveXMLfile
			// 
			this.btnSaveXMLfile.Caption = "Save XML file";
			this.btnSaveXMLfile.CategoryGuid = new System.Guid("6982fa34-c1c6-423c-8fcc-79dff4972b14");
			this.btnSaveXMLfile.Id = 2;
			this.btnSaveXMLfile.Name = "btnSaveXMLfile";
			this.btnSaveXMLfile.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnSaveXMLfile_ItemClick);
			// 
			// btnSaveXMLfileas
			// 
			this.btnSaveXMLfileas.Caption = "Save XML file as";
			this.btnSaveXMLfileas.CategoryGuid = new System.Guid("6982fa34-c1c6-423c-8fcc-79dff4972b14");
			this.btnSaveXMLfileas.Id = 3;
			this.btnSaveXMLfileas.Name = "btnSaveXMLfileas";
			this.btnSaveXMLfileas.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnSaveXMLfileas_ItemClick);
			// 
			// btnSaveAndExit
			// 
			this.btnSaveAndExit.Caption = "&Copy template to field and Exit";
			this.btnSaveAndExit.CategoryGuid = new System.Guid("6982fa34-c1c6-423c-8fcc-79dff4972b14");
			this.btnSaveAndExit.Id = 4;
			this.btnSaveAndExit.Name = "btnSaveAndExit";
			this.btnSaveAndExit.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnSaveAndExit_ItemClick);
			// 
			// btnExit
			// 
			this.btnExit.Caption = "&Exit without saving";
			this.btnExit.Id = 0;
			this.btnExit.Name = "btnExit";
			this.btnExit.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnExit_ItemClick);
			// 
			// subEdit
			// 
			this.subEdit.Caption = "&Edit";
			this.subEdit.CategoryGuid = new System.Guid("e9f9f4f0-9b13-4a7d-8e0e-84063d8f8036");
			this.subEdit.Id = 5;
			this.subEdit.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnFind),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnFindNext),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnGotoline, true)});
			this.subEdit.Name = "subEdit";
			// 
			// btnFind
			// 
			this.btnFind.Caption = "&Find";
			this.btnFind.CategoryGuid = new System.Guid("6982fa34-c1c6-423c-8fcc-79dff4972b14");
			this.btnFind.Id = 6;
			this.btnFind.ItemShortcut = new DevExpress.XtraBars.BarShortcut(((System.Windows.Forms.Keys.F | System.Windows.Forms.Keys.Control)));
			this.btnFind.Name = "btnFind";
			this.btnFind.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnFind_ItemClick);
			// 
			// btnFindNext
			// 
			this.btnFindNext.Caption = "Find Next";
			this.btnFindNext.CategoryGuid = new System.Guid("6982fa34-c1c6-423c-8fcc-79dff4972b14");
			this.btnFindNext.Id = 7;
			this.btnFindNext.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.F3);
			this.btnFindNext.Name = "btnFindNext";
			this.btnFindNext.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnFindNext_ItemClick);
			// 
			// btnGotoline
			// 
			this.btnGotoline.Caption = "Goto line";
			this.btnGotoline.CategoryGuid = new System.Guid("6982fa34-c1c6-423c-8fcc-79dff4972b14");
			this.btnGotoline.Id = 8;
			this.btnGotoline.ItemShortcut = new DevExpress.XtraBars.BarShortcut(((System.Windows.Forms.Keys.G | System.Windows.Forms.Keys.Control)));
			this.btnGotoline.Name = "btnGotoline";
			this.btnGotoline.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnGotoline_ItemClick);
			// 
			// btnTransform
			// 
			this.btnTransform.Caption = "&Transform";
			this.btnTransform.CategoryGuid = new System.Guid("6982fa34-c1c6-423c-8fcc-79dff4972b14");
			this.btnTransform.Id = 9;
			this.btnTransform.Name = "btnTransform";
			this.btnTransform.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnTransform_ItemClick);
			// 
			// btnGenerateScripts
			// 
			this.btnGenerateScripts.Caption = "&GenerateSQLScripts";
			this.btnGenerateScripts.Id = 3;
			this.btnGenerateScripts.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnGenerateOracleReplace),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnGenerateSqlServerReplace),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnGeneratePostgresReplace)});
			this.btnGenerateScripts.Name = "btnGenerateScripts";
			// 
			// btnGenerateOracleReplace
			// 
			this.btnGenerateOracleReplace.Caption = "Oracle Replace";
			this.btnGenerateOracleReplace.Id = 4;
			this.btnGenerateOracleReplace.Name = "btnGenerateOracleReplace";
			this.btnGenerateOracleReplace.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnGenerateOracleReplace_ItemClick);
			// 
			// btnGenerateSqlServerReplace
			// 
			this.btnGenerateSqlServerReplace.Caption = "SqlServer Replace";
			this.btnGenerateSqlServerReplace.Id = 5;
			this.btnGenerateSqlServerReplace.Name = "btnGenerateSqlServerReplace";
			this.btnGenerateSqlServerReplace.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnGenerateSqlServerReplace_ItemClick);
			// 
			// btnGeneratePostgresReplace
			// 
			this.btnGeneratePostgresReplace.Caption = "Postgres Replace";
			this.btnGeneratePostgresReplace.Id = 6;
			this.btnGeneratePostgresReplace.Name = "btnGeneratePostgresReplace";
			this.btnGeneratePostgresReplace.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnGeneratePostgresReplace_ItemClick);
			// 
			// barDockControlTop
			// 
			this.barDockControlTop.CausesValidation = false;
			this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
			this.barDockControlTop.Manager = this.barManager;
			this.barDockControlTop.Size = new System.Drawing.Size(792, 22);
			// 
			// barDockControlBottom
			// 
			this.barDockControlBottom.CausesValidation = false;
			this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.barDockControlBottom.Location = new System.Drawing.Point(0, 567);
			this.barDockControlBottom.Manager = this.barManager;
			this.barDockControlBottom.Size = new System.Drawing.Size(792, 0);
			// 
			// barDockControlLeft
			// 
			this.barDockControlLeft.CausesValidation = false;
			this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
			this.barDockControlLeft.Location = new System.Drawing.Point(0, 22);
			this.barDockControlLeft.Manager = this.barManager;
			this.barDockControlLeft.Size = new System.Drawing.Size(0, 545);
			// 
			// barDockControlRight
			// 
			this.barDockControlRight.CausesValidation = false;
			this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
			this.barDockControlRight.Location = new System.Drawing.Point(792, 22);
			this.barDockControlRight.Manager = this.barManager;
			this.barDockControlRight.Size = new System.Drawing.Size(0, 545);
			// 
			// popupMenu1
			// 
			this.popupMenu1.Manager = this.barManager;
			this.popupMenu1.Name = "popupMenu1";
			// 
			// TemplateEditorForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.ClientSize = new System.Drawing.Size(792, 567);
			this.Controls.Add(this.lblEditColRow);
			this.Controls.Add(this.tabControl);
			this.Controls.Add(this.barDockControlLeft);
			this.Controls.Add(this.barDockControlRight);
			this.Controls.Add(this.barDockControlBottom);
			this.Controls.Add(this.barDockControlTop);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimumSize = new System.Drawing.Size(700, 500);
			this.Name = "TemplateEditorForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Template editor";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.MainForm_Closing);
			this.Load += new System.EventHandler(this.MainForm_Load);
			((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
			this.tabControl.ResumeLayout(false);
			this.tabResult.ResumeLayout(false);
			this.splitContainer.Panel1.ResumeLayout(false);
			this.splitContainer.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
			this.splitContainer.ResumeLayout(false);
			this.tabXmlFile.ResumeLayout(false);
			this.tabXsltFile.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
#endregion
	}
}
