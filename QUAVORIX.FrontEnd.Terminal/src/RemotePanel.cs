/*
 * Draws a container control: it fills its own background, paints its visible child controls onto
 * it, then sends the result to Owner.PaintControl at its bounds location. Nothing is drawn when it
 * is not VisibleInForm.
 */
using System.Drawing.Imaging;


using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;


namespace QUAVORIX.FrontEnd.Terminal
{
    public class RemotePanel : RemoteControl 
    {
        public override void Paint()
        {
            if (VisibleInForm)
            {
                FillBackground();
                // Children are painted in list order, so later entries draw over earlier ones
                // where they overlap.
                for (int i = 0; i < RemoteControls.Count; i++)
                {
                    if (RemoteControls[i].Visible)
                    {
                        RemoteControls[i].Paint();
                    }
                }
                Owner.PaintControl(Bounds.Location,FrameBuffer);
            }
        }
    }
}
