using System;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Drawing.Drawing2D;            
 
namespace QUAVORIX.Admin {
    
	/// <summary>
	/// Runs one splash window on its own STA thread with its own message loop, so it keeps painting
	/// while the calling thread is busy loading.
	/// </summary>
	public class Splasher {		
		static SplashForm splashForm = null;
		static Thread splashThread = null;
		static Rectangle formParentRect;
		static ManualResetEvent splashReady = new ManualResetEvent(false);
		
		private static Bitmap GetBitmap(string bitmapName, bool makeTransparent ) {
			System.IO.Stream myStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(bitmapName);
			Bitmap tmpBitmap = new Bitmap( myStream );
			if (makeTransparent){
				tmpBitmap.MakeTransparent();
			}
			return tmpBitmap;
		}
		
		private static void ShowThread() {
			splashForm = new SplashForm();
            var bmp = GetBitmap("QUAVORIX.Admin.Adminlogo.png", false);
			splashForm.pictureBox.Image = bmp;
            splashForm.Width = splashForm.pictureBox.Width;
            splashForm.Height = splashForm.pictureBox.Height;
            // A zero width means no parent rectangle was given, so the window centres on the
            // screen.
            if (formParentRect.Width > 0)
            {
                splashForm.StartPosition = FormStartPosition.Manual;
                splashForm.Top = formParentRect.Top + (formParentRect.Height - splashForm.Height) / 2;
                splashForm.Left = formParentRect.Left + (formParentRect.Width - splashForm.Width) / 2;
            }
            else
            {
                splashForm.StartPosition = FormStartPosition.CenterScreen;
            }
            using (GraphicsPath RepGP = new GraphicsPath(FillMode.Alternate))
            {

                // Corner radius is 15% of the picture height; a 200 px high picture gives r = 30
                // and arcs in 60 px boxes.
                float r = bmp.Height * 15 / 100f;

                float x = r;
                float w = r * 2;
                // Each edge stops r short of both corners so that it meets the arc that follows,
                // and the outline stays one closed figure.
                RepGP.AddLine(x, 0, x + bmp.Width - w, 0);
                RepGP.AddArc(bmp.Width - r * 2, 0, r * 2, r * 2, 270f, 90f);

                float y = r;
                float h = r * 2;
                RepGP.AddLine(bmp.Width, y, bmp.Width, y + bmp.Height - h);
                RepGP.AddArc(bmp.Width - r * 2, bmp.Height - r * 2, r * 2, r * 2, 0, 90f);

                x = 0; x = r;
                w = r * 2;
                RepGP.AddLine(x + bmp.Width - w, bmp.Height, x, bmp.Height);
                RepGP.AddArc(0, bmp.Height - r * 2, r * 2, r * 2, 90f, 90f);

                y = 0; y = r;
                h = r * 2;
                RepGP.AddLine(0, y + bmp.Height - h, 0, y);
                RepGP.AddArc(0, 0, r * 2, r * 2, 180f, 90f);
                                  
                // Clipping the form to this path cuts the window to the rounded shape.
                splashForm.Region = new Region(RepGP);
               
            }

            splashForm.Shown += (s, e) => splashReady.Set();

            // This blocks the splash thread until the form closes.
            Application.Run(splashForm);
		}
		
		public static void Show(Rectangle parentRect) 
        {
			// Make sure it is only launched once.
			if (splashThread != null) return;
			formParentRect = parentRect;
			splashReady.Reset();
			splashThread = new Thread(new ThreadStart(Splasher.ShowThread));
			splashThread.IsBackground = true;
			splashThread.SetApartmentState(ApartmentState.STA);
			splashThread.Start();
		}
		
		public static void Close() {
			if (splashThread == null) return;
			splashReady.WaitOne();
			if (splashForm == null) return;

            try
            {
                // The form belongs to the splash thread, so its message loop is ended through
                // Invoke (which closes the form); any exception here is ignored so that Close never
                // fails. Form.Close would do nothing under Mono while the Admin shows a modal dialog
                // (the login): Mono disables the forms of every thread then, and a disabled form
                // ignores its close, so the splash thread's loop ran on and took the X events that
                // Mono's scrolling on the main thread waits for.
                splashForm.Invoke(new MethodInvoker(Application.ExitThread));
            }
            catch (Exception)
            {
            }
            splashThread = null;
			splashForm = null;
		}
	}
}
