/*
 * Lays two text adapters over a Pos2LineDisplay whose accessible text reads Line1 and Line2 each
 * time it is queried. Both children start hidden and become visible only when Resize runs with a
 * display present; Resize makes this control the display's size and splits it into top and bottom
 * halves.
 */
using System.Drawing;
using System.Windows.Forms;

namespace QUAVORIX.FrontEnd.UserInterface.Controls.UITestability
{
    class Pos2LineDisplayAdapter : UserControl
    {
        private Pos2LineDisplay _posDisplay = null;
        private TextGetterAdapter _line1Adapter;
        private TextGetterAdapter _line2Adapter;
        public Pos2LineDisplayAdapter(string name, Pos2LineDisplay posDisplay)
        {
            Name = name;
            AccessibleName = name;
            BackColor = Color.Transparent;
            this._posDisplay = posDisplay;
            _line1Adapter = new TextGetterAdapter(name + "_line1", () => _posDisplay?.Line1 ?? "", null, null, null, Color.Transparent);
            _line1Adapter.Visible = false;
            Controls.Add(_line1Adapter);
            _line2Adapter = new TextGetterAdapter(name + "_line2", () => _posDisplay?.Line2 ?? "", null, null, null, Color.Transparent);
            _line2Adapter.Visible = false;
            Controls.Add(_line2Adapter);
        }

        internal void Resize()
        {
            if (_posDisplay != null)
            {
                this.Bounds = new Rectangle(0, 0, _posDisplay.Width, _posDisplay.Height);
                _line1Adapter.Bounds = new Rectangle(0, 0, Width, Height / 2);
                // Integer halving: a height of 41 gives two 20-pixel halves at Y 0 and Y 20.
                _line2Adapter.Bounds = new Rectangle(0, Height / 2, Width, Height / 2);
                _line1Adapter.Visible = true;
                _line2Adapter.Visible = true;
            }
        }
    }
}
