/*
 * A user control whose Text is computed by a supplied function on each read, so accessibility
 * clients see current text from drawn content. Mouse-down, click and double-click events go to
 * optional callbacks, mouse points are offset by this control's location, and the Action
 * properties let a child adapter send its events up through this control.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace QUAVORIX.FrontEnd.UserInterface.Controls.UITestability
{
    public class TextGetterAdapter : UserControl
    {
        private Func<string> _textGetter;

        private Action<MouseEventArgs> _onMouseDownEventHandler;
        private Action<EventArgs> _onClickEventHandler;
        private Action<EventArgs> _onDoubleClickEventHandler;

        public TextGetterAdapter(string name, 
            Func<string> textGetter,
            Action<MouseEventArgs> onMouseDownEventHandler,
            Action<EventArgs> onClickEventHandler,
            Action<EventArgs> onDoubleClickEventHandler, 
            Color backColor)
        {
            Name = name;
            AccessibleName = name;
            _textGetter = textGetter;
            _onMouseDownEventHandler = onMouseDownEventHandler;
            _onClickEventHandler = onClickEventHandler;
            _onDoubleClickEventHandler = onDoubleClickEventHandler;
            BackColor = backColor;
        }

        public override string Text
        {
            // A null getter or a null result yields an empty string; text assigned through the
            // setter is never returned.
            get => _textGetter?.Invoke() ?? "";
            set
            {
                base.Text = value;
            }
        }

        public Action<MouseEventArgs> OnMouseDownAction => (e) => OnMouseDown(e);

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // A press at (2,2) in an adapter located at (50,10) reaches the handler as (52,12).
            _onMouseDownEventHandler?.Invoke(new MouseEventArgs(e.Button, e.Clicks, e.X + Location.X, e.Y + Location.Y, e.Delta));
        }

        public Action<EventArgs> OnClickAction => (e) => OnClick(e);

        protected override void OnClick(EventArgs e)
        {
            _onClickEventHandler?.Invoke(e);
        }

        public Action<EventArgs> OnDoubleClickAction => (e) => OnDoubleClick(e);
        protected override void OnDoubleClick(EventArgs e)
        {
            _onDoubleClickEventHandler?.Invoke(e);
        }
    }
}
