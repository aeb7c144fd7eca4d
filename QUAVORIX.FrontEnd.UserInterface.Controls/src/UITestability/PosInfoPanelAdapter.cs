/*
 * Exposes a PosInfoPanel's title and body text to accessibility clients through two hidden
 * TextGetterAdapter children that read the panel each time they are queried. SetRectangles sizes
 * this control to the panel, places both children at the given float rectangles and only then
 * shows them.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace QUAVORIX.FrontEnd.UserInterface.Controls.UITestability
{
    class PosInfoPanelAdapter : UserControl
    {
        private PosInfoPanel _posInfoPanel = null;
        private TextGetterAdapter _titleAdapter;
        private TextGetterAdapter _textAdapter;
        public PosInfoPanelAdapter(string name, PosInfoPanel posInfoPanel)
        {
            Name = name;
            AccessibleName = name;
            BackColor = Color.Transparent;
            this._posInfoPanel = posInfoPanel;
            // A null panel short-circuits the whole chain, so the getter returns an empty string.
            _titleAdapter = new TextGetterAdapter(name + "_title", () => _posInfoPanel?.Title.ToString() ?? "", null, null, null, Color.Transparent);
            _titleAdapter.Visible = false;
            Controls.Add(_titleAdapter);
            _textAdapter = new TextGetterAdapter(name + "_text", GetInfoText, null, null, null, Color.Transparent);
            _textAdapter.Visible = false;
            Controls.Add(_textAdapter);
        }

        private string GetInfoText()
        {
            // Body lines are joined with a newline; a null panel or a null InfoText yields an
            // empty string.
            if(_posInfoPanel?.InfoText != null)
                return string.Join("\n", _posInfoPanel.InfoText.ToList().Select(ml=> ml.ToString()).ToArray());
            return "";
        }

        internal void SetRectangles(RectangleF titleRect, RectangleF bodyTextRext)
        {
            // The panel is used here without a null check, so this call needs a panel given at
            // construction.
            this.Bounds = new Rectangle(0, 0, _posInfoPanel.Width, _posInfoPanel.Height);
            // The casts truncate toward zero, so an X of 10.8 becomes 10.
            _titleAdapter.Bounds = new Rectangle((int)titleRect.X, (int)titleRect.Y, (int)titleRect.Width, (int)titleRect.Height);
            _textAdapter.Bounds = new Rectangle((int)bodyTextRext.X, (int)bodyTextRext.Y, (int)bodyTextRext.Width, (int)bodyTextRext.Height);
            _titleAdapter.Visible = true;
            _textAdapter.Visible = true;
        }
    }
}
