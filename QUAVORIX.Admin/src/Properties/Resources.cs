using System.Drawing;

namespace QUAVORIX.Admin.Properties
{
	/// <summary>
	/// The Admin's images and texts. The images are blank placeholders: a new transparent 16x16
	/// bitmap on each read (the Excel menu icon a blank icon).
	/// </summary>
	internal static class Resources
	{
		private static Bitmap Blank()
		{
			return new Bitmap(16, 16);
		}

		/// <summary>
		/// Fills an image list whose images the form's resources lack with blank placeholders of its
		/// image size, up to <paramref name="count"/> images (the ones the form names or shows).
		/// </summary>
		internal static void FillBlankImages(System.Windows.Forms.ImageList imageList, int count)
		{
			while (imageList.Images.Count < count)
				imageList.Images.Add(new Bitmap(imageList.ImageSize.Width, imageList.ImageSize.Height));
		}

		internal static Bitmap About => Blank();
		internal static Bitmap Help => Blank();
		internal static Bitmap Update => Blank();
		internal static Bitmap check_true => Blank();
		internal static Bitmap check_false => Blank();
		internal static Bitmap UserPreferences => Blank();
		internal static Bitmap Undo => Blank();
		internal static Bitmap Find => Blank();
		internal static Bitmap Refresh => Blank();
		internal static Bitmap Delete => Blank();
		internal static Bitmap yellow_led_transparent => Blank();
		internal static Bitmap red_led_transparent => Blank();
		internal static Bitmap green_led_transparent => Blank();
		internal static Bitmap sign_warning => Blank();
		internal static Bitmap sched_report_ex1 => Blank();
		internal static Bitmap sched_report_ex2 => Blank();
		internal static Bitmap sched_report_ex3 => Blank();
		internal static Bitmap copyformat => Blank();
		internal static Bitmap GreenCheck => Blank();
		internal static Bitmap BlueCheck => Blank();
		internal static Bitmap print16x16 => Blank();
		internal static Bitmap licenses => Blank();
		internal static Bitmap arrow_up => Blank();
		internal static Bitmap arrow_down => Blank();
		internal static Bitmap add => Blank();
		internal static Bitmap Search => Blank();
		internal static Bitmap Re_Login => Blank();
		internal static Bitmap Password => Blank();
		internal static Bitmap Insert => Blank();
		internal static Bitmap Exit => Blank();
		internal static Bitmap Clear => Blank();

		internal static Icon Excel => Icon.FromHandle(Blank().GetHicon());

		/// <summary>
		/// The script that runs the scheduled reports: {0} names the variable holding the Admin
		/// program, {1} is the installation folder, {2} the lines that run the reports.
		/// </summary>
		internal static string SchedulingScript =>
			"Option Explicit\r\n" +
			"Dim WshShell, {0}\r\n" +
			"Set WshShell = CreateObject(\"WScript.Shell\")\r\n" +
			"{0} = \"\"\"{1}\\QUAVORIX.Admin.Runner.exe\"\"\"\r\n" +
			"\r\n" +
			"Sub Run(command)\r\n" +
			"  WshShell.Run command, 0, True\r\n" +
			"End Sub\r\n" +
			"\r\n" +
			"{2}";
	}
}
