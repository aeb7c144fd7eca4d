/*
 * Wraps a video host control that is loaded at run time from a separate WPF controls assembly and
 * reached only through reflection. The constructor loads the assembly, creates the host, hooks its
 * VideoFinished event and adds it as a child; any failure surfaces as
 * VideoPlayerUnavailableException, which PosPlayer catches to turn video off. Size, FileName, Play
 * and Stop forward to the host's members of the same names, and resizing keeps the host filling
 * the panel.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;

namespace QUAVORIX.FrontEnd.UserInterface.Controls
{
	/// <summary>
	/// Carries only the message text of the failure; the original exception is not kept.
	/// </summary>
	public class VideoPlayerUnavailableException:Exception
	{
		string msg;
		public VideoPlayerUnavailableException(string message)
		{
			msg=message;
		}

		public override string Message
		{
			get {return msg;}
		}
	}

	internal class PosVideoPlayer: Panel
	{
		object video;
		Type videoType;

		public PosVideoPlayer()
		{
			SetStyle(ControlStyles.UserPaint, true);
			{
				try
				{
					Assembly wpfControlsAssembly=Assembly.Load("QUAVORIX.FrontEnd.UserInterface.WPF.Controls");
					videoType=wpfControlsAssembly.GetType("QUAVORIX.FrontEnd.UserInterface.WPF.Controls.WPFVideoPlayerHost");
					video=System.Activator.CreateInstance(videoType);
					AddEvent("VideoFinished", new EventHandler(event_VideoFinished));
					Resize +=new EventHandler(PosVideoPlayer_Resize);
					
					Controls.Add((Control)video);
				}
				catch (Exception ex)
				{
					throw new VideoPlayerUnavailableException(ex.Message);
				}
			}
		}

		public event EventHandler VideoFinished;
		/// <summary>
		/// Re-raises the host's event with the host as sender.
		/// </summary>
		void event_VideoFinished(object sender, EventArgs e)
		{
			if(VideoFinished!=null) VideoFinished(sender, e);
		}

		/// <summary>
		/// Hides Control.Size, so it takes effect only through a PosVideoPlayer reference. The
		/// setter sizes both the panel and the host, and the getter reads the host's size.
		/// </summary>
		public new Size Size
		{
		 get
			{
				return (Size)GetProperty("Size");
			}
			set
			{
				base.Size=value;
				SetProperty("Size", value);
			}
		}

		public string FileName
		{
			set
			{
				SetProperty("FileName", value);
			}
			get
			{
				return (string)GetProperty("FileName");
			}
		}

		/// <summary>
		/// Tracks only calls to Play and Stop here, not whether the host has reached the end of the
		/// video.
		/// </summary>
		public bool VideoPlaying;

		public void Play()
		{
			InvokeMethod("Play");
			VideoPlaying=true;
		}

		public void Stop()
		{
			InvokeMethod("Stop");
			VideoPlaying=false;
		}

		/// <summary>
		/// Keeps the host anchored at the origin and matching the panel's size.
		/// </summary>
		void PosVideoPlayer_Resize(object sender, EventArgs e) 
		{
			SetProperty("Location", new Point(0,0));
			SetProperty("Size", base.Size);
		}

		#region Reflection Methods

		void AddEvent(string eventName, Delegate eventProcedure)
		{
			videoType.GetEvent(eventName).AddEventHandler(video, eventProcedure);
		}

		/// <summary>
		/// Names must match the host type's public members; a mismatch throws only when the call is
		/// made.
		/// </summary>
		object InvokeMethod(string methodName, params object[] parameters)
		{
			return videoType.InvokeMember(methodName, BindingFlags.InvokeMethod , null, video, parameters);
		}
		
		object GetProperty(string propertyName)
		{
			return videoType.InvokeMember(propertyName, BindingFlags.GetProperty, null, video, null);
		}

		void SetProperty(string propertyName, object propertyValue)
		{
			videoType.InvokeMember(propertyName, BindingFlags.SetProperty, null, video, new object[]{propertyValue});
		}

		#endregion
	}
}
