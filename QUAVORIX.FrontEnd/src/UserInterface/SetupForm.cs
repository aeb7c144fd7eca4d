using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using QUAVORIX.Utilities;
using Trl = QUAVORIX.Translation.Trl;

namespace QUAVORIX.FrontEnd.UserInterface
{
    /// <summary>
    /// The till's setup (/setup switch): edits the SERVER, SHOP and TILL lines of the ini file
    /// (the /ini:file one, else QUAVORIX.FrontEnd.ini in the data root). Other lines are kept as
    /// they are; a missing line is added at the end.
    /// </summary>
    public class SetupForm : Form
    {
        private static readonly string[] Keys = { "SERVER", "SHOP", "TILL" };
        private readonly string iniFileName;
        private readonly TextBox[] boxes = new TextBox[Keys.Length];

        public SetupForm(string[] args)
        {
            iniFileName = Util.DataRoot + Path.GetFileNameWithoutExtension(ApplicationEx.ExecutablePath) + ".ini";
            foreach (string arg in args)
                if (arg.StartsWith("/ini:", StringComparison.OrdinalIgnoreCase))
                    iniFileName = arg.Substring(5);

            Name = "SetupForm";
            Text = Trl.T("QUAVORIX FrontEnd setup") + " - " + iniFileName;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(520, 60 + Keys.Length * 40);
            string[] captions = { Trl.T("Server"), Trl.T("Shop"), Trl.T("Till") };
            for (int i = 0; i < Keys.Length; i++)
            {
                Controls.Add(new Label { Text = captions[i], Bounds = new Rectangle(10, 14 + i * 40, 100, 24) });
                boxes[i] = new TextBox { Bounds = new Rectangle(110, 10 + i * 40, 400, 24), Text = ReadValue(Keys[i]) };
                Controls.Add(boxes[i]);
            }
            Button btnSave = new Button { Text = Trl.T("Save"), Bounds = new Rectangle(300, 20 + Keys.Length * 40, 100, 30) };
            btnSave.Click += (s, e) => { Save(); Close(); };
            Button btnCancel = new Button { Text = Trl.T("Cancel"), Bounds = new Rectangle(410, 20 + Keys.Length * 40, 100, 30) };
            btnCancel.Click += (s, e) => Close();
            Controls.Add(btnSave);
            Controls.Add(btnCancel);
        }

        private string ReadValue(string key)
        {
            IniValue v = File.Exists(iniFileName) ? IniValue.GetParameter(iniFileName, key) : null;
            return v != null && v.Parameters.Count > 0 ? v.Parameters[0] : "";
        }

        private void Save()
        {
            List<string> lines = File.Exists(iniFileName) ? new List<string>(File.ReadAllLines(iniFileName)) : new List<string>();
            for (int i = 0; i < Keys.Length; i++)
            {
                string newLine = Keys[i] + " " + boxes[i].Text.Trim();
                int index = lines.FindIndex(l => l.Trim().Split(' ')[0].Equals(Keys[i], StringComparison.OrdinalIgnoreCase));
                if (index >= 0)
                {
                    // Options after the value (e.g. Compressed=YES) stay on the line.
                    string[] tokens = lines[index].Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
                    lines[index] = tokens.Length > 2 ? newLine + " " + tokens[2] : newLine;
                }
                else
                    lines.Add(newLine);
            }
            File.WriteAllLines(iniFileName, lines);
        }
    }
}
