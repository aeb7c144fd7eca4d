/*
 * Shows a rotating sequence of image and video files inside a panel, cross-fading from one item to
 * the next. SetPlayerFiles loads each file into a ShowItem and starts a thread-pool timer that
 * ticks every 100 ms. Each tick advances a small state machine (Showing, Fading, PlayingVideo,
 * Disabled) and calls Invalidate, and OnPaintBackground then draws the current and next images
 * with alpha taken from currTransparency. Videos are started and stopped on the UI thread through
 * Invoke and are played by a PosVideoPlayer child control. The _insideTimer flag is shared between
 * the timer callback and the public methods: it keeps ticks from overlapping, and WaitTimer uses
 * it to hold callers until a running tick ends.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Threading;
using System.IO;
using System.Drawing.Imaging;

namespace QUAVORIX.FrontEnd.UserInterface.Controls
{
	/// <summary>
	/// Pairs a file path with the number of seconds an image stays on screen before its fade
	/// starts; videos ignore the interval and advance when playback reports finished.
	/// </summary>
	public class DistributionFileItem
	{
		public string FileName;
		public int ShowInterval;

		public DistributionFileItem(string fileName, int showInterval)
		{
			FileName=fileName;
			ShowInterval=showInterval;
		}
	}

	public class PosPlayer : Panel
	{
		/// <summary>
		/// Index of the item being drawn; _nextIndex is the item being faded in.
		/// </summary>
		int _currIndex;
		int _nextIndex;
		/// <summary>
		/// Moment the current image started showing, compared in seconds against its ShowInterval.
		/// </summary>
		DateTime _displayTimestamp;
		System.Threading.Timer _fadeTimer;
		internal PosVideoPlayer VideoPlayer;
		bool _videoDisabled;
		string _videoDisabledReason;
		/// <summary>
		/// When true, a fade starts at full transparency, so the next tick ends it at once and the
		/// change is a cut.
		/// </summary>
		public bool FadingDisabled;
		enum FadeStatus {Showing, Fading, PlayingVideo, Disabled};
		/// <summary>
		/// previousStatus keeps the status from before Disable so that Enable can restore it.
		/// </summary>
		FadeStatus currentStatus=FadeStatus.Showing, previousStatus=FadeStatus.Showing;
		bool _disposed;
		/// <summary>
		/// Separate matrices and attributes let the outgoing and incoming images carry different
		/// alpha values in the same paint.
		/// </summary>
		private ImageAttributes fadeImageAttributes=new ImageAttributes();
		private ColorMatrix fadeColorMatrix=new ColorMatrix();
		private ImageAttributes oldImageAttributes=new ImageAttributes();
		private ColorMatrix oldColorMatrix=new ColorMatrix();
		
		/// <summary>
		/// Double buffering avoids flicker from the repaint every 100 ms. If the video control
		/// cannot be built, video is turned off and the message is kept for SetPlayerFiles to
		/// report.
		/// </summary>
		public PosPlayer()
		{
			this.SetStyle(ControlStyles.UserPaint, true);
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(ControlStyles.DoubleBuffer, true);
			this.MinimumSize=new System.Drawing.Size(50,30);
			try
			{
				VideoPlayer=new PosVideoPlayer();
			}
			catch(Exception ex)
			{
				_videoDisabled=true;
				_videoDisabledReason=ex.Message;
			}
		}

		List<ShowItem> _displayItems;

		/// <summary>
		/// Replaces the playlist and restarts it at the first item. Files that are missing, fail to
		/// load, or are videos while video is off are skipped, and their exceptions are swallowed
		/// so the other files still load. If no item survives, no timer is created and nothing
		/// advances.
		/// </summary>
		public void SetPlayerFiles(List<DistributionFileItem> items, out bool videoDisabled, out string videoDisabledReason)
		{
			if(_fadeTimer != null) 
			{
				// Set before stopping the old timer so a tick already queued returns at once
				// instead of reading the list being replaced; it is cleared again once the new
				// list is in place.
				_insideTimer=true;
				_fadeTimer.Change(Timeout.Infinite, Timeout.Infinite);
				_fadeTimer.Dispose();
				_fadeTimer = null;
			}
			if(_displayItems!=null)
				foreach(ShowItem oldItem in _displayItems) if(oldItem.Image!=null) oldItem.Image.Dispose();
			_displayItems=new List<ShowItem>();
			videoDisabled=_videoDisabled;
			videoDisabledReason=_videoDisabledReason;
			ShowItem item;
			foreach (DistributionFileItem distributionItem in items)
			{
				item=null;
				try
				{
					if(videoDisabled && ShowItem.IsVideoFile(distributionItem.FileName)) continue;
					item=new ShowItem(this, distributionItem.FileName, distributionItem.ShowInterval);
					_displayItems.Add(item);
				}
				catch(Exception)
				{
					//ignore
				}
			}
			_insideTimer=false;
			if(_displayItems.Count>0)
			{
				_currIndex=0;
				_nextIndex=0;
				_displayTimestamp = DateTime.Now;
				// First tick after 100 ms, then every 100 ms on a thread-pool thread.
				_fadeTimer = new System.Threading.Timer( new TimerCallback(fadeTimer_Tick), null, 100, 100);
			}
		}

		/// <summary>
		/// Fade progress from 0 to 1: the incoming image is drawn with this alpha and the outgoing
		/// one with 1 minus it.
		/// </summary>
		float currTransparency=0;
		/// <summary>
		/// Cached copy of whatever lies behind the panel, built on demand and discarded on resize.
		/// </summary>
		Image backgroundMainImage;

		/// <summary>
		/// All drawing happens here: the cached background first, then the current image, then the
		/// incoming one during a fade. Video items are not drawn; the child video control covers
		/// the panel while one plays.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
			if(backgroundMainImage==null) RefreshBackgroundMainImage();
			e.Graphics.DrawImage(backgroundMainImage, new Point(0,0));
			// Guards against an index left past the end of a list that has just been replaced.
			if(_displayItems==null || _displayItems.Count==0 || _displayItems.Count<=_currIndex) return;
			if(_displayItems.Count>0)
			{
				if (currentStatus==FadeStatus.Showing || (currentStatus==FadeStatus.Fading && currTransparency<1 )) 
				{
					if(_displayItems[_currIndex].ItemType==ShowItem.ShowItemTypes.Image) 
					{
						// Matrix33 scales alpha; at currTransparency 0.25 the old image is drawn
						// at 0.75 opacity and the new one at 0.25.
						oldColorMatrix.Matrix33=1-currTransparency;
						oldImageAttributes.SetColorMatrix(oldColorMatrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
						e.Graphics.DrawImage(_displayItems[_currIndex].Image, GetDisplayItemRectangle(_displayItems[_currIndex].Image.Width, _displayItems[_currIndex].Image.Height, this.Width, this.Height), 
							0, 0, _displayItems[_currIndex].Image.Width, _displayItems[_currIndex].Image.Height, GraphicsUnit.Pixel, oldImageAttributes);
					}
				}
			}
			if(currentStatus==FadeStatus.Fading && _displayItems.Count>0)
			{
				if(_displayItems[_nextIndex].ItemType==ShowItem.ShowItemTypes.Image) 
				{
					fadeColorMatrix.Matrix33=currTransparency;
					fadeImageAttributes.SetColorMatrix(fadeColorMatrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
					e.Graphics.DrawImage(_displayItems[_nextIndex].Image, GetDisplayItemRectangle(_displayItems[_nextIndex].Image.Width, _displayItems[_nextIndex].Image.Height, this.Width, this.Height), 
						0, 0, _displayItems[_nextIndex].Image.Width, _displayItems[_nextIndex].Image.Height, GraphicsUnit.Pixel, fadeImageAttributes);
				}
			}
		}

		/// <summary>
		/// // calculate rectangle to display the item image...
		/// </summary>
		/// <param name="itemCurrentWidth">image width</param>
		/// <param name="itemCurrentHeight">image height</param>
		/// <param name="containerWidth">container width</param>
		/// <param name="containerHeight">container height</param>
		/// <returns></returns>
		static Rectangle GetDisplayItemRectangle(float itemCurrentWidth, float itemCurrentHeight, int containerWidth, int containerHeight)
		{
			#region just two checks and optional resizing...
			// Shrinks only, never enlarges, and keeps the aspect ratio. An 800x600 image in a
			// 400x400 panel gets scale 0.5, becomes 400x300 and lands at (0,50); a 400x800 image
			// in a 500x400 panel gets scale 0.5 from the height test, becomes 200x400 and lands at
			// (150,0).
			if (itemCurrentWidth > containerWidth || itemCurrentHeight > containerHeight)
			{
				float scale = 1.0f;
				if (itemCurrentWidth > containerWidth)
					scale = containerWidth / itemCurrentWidth;

				if ((itemCurrentHeight * scale) > containerHeight)
					scale = containerHeight / itemCurrentHeight;

				itemCurrentWidth = itemCurrentWidth * scale;
				itemCurrentHeight = itemCurrentHeight * scale;
			}

			#endregion
			// return centered rectangle in panel...
			return Rectangle.Round(new RectangleF((containerWidth - itemCurrentWidth) / 2 ,
							(containerHeight - itemCurrentHeight) / 2 ,
							itemCurrentWidth, itemCurrentHeight));
		}

		/// <summary>
		/// Walks up the ancestors until one has a non-transparent back color; if every ancestor is
		/// transparent, Transparent is returned.
		/// </summary>
		Color GetParentColor()
		{
			Control control=Parent;
			Color color=control.BackColor;
			while(control!=null && color==Color.Transparent) 
			{
				control=control.Parent;
				if(control!=null) color=control.BackColor;
			}
			return color;
		}

		/// <summary>
		/// Imitates transparency by copying the part of the parent's background image that lies
		/// under this panel, using Left, Top, Width and Height in parent coordinates. The
		/// grandparent's image is used only when the parent has none and is transparent. With no
		/// image, the panel is filled with the first solid ancestor color.
		/// </summary>
		private void RefreshBackgroundMainImage()
		{
			backgroundMainImage=new Bitmap(Width, Height);
			Graphics g=Graphics.FromImage(backgroundMainImage);
			g.Clear(BackColor);
			if(Parent!=null) 
			{
				Image parentImage=null;
				if(Parent.BackgroundImage!=null) parentImage=Parent.BackgroundImage;
				else if(Parent.BackgroundImage==null && Parent.BackColor==Color.Transparent &&
					Parent.Parent!=null && Parent.Parent.BackgroundImage!=null) parentImage=Parent.Parent.BackgroundImage;
				if(parentImage==null) 
				{
					Color parentColor=GetParentColor();
					g.Clear(parentColor);
				}
				else 
				{
					Rectangle sourceRectangle=new Rectangle(Left, Top, Width, Height);
					// If the panel lies wholly inside the image, the area is cropped straight from
					// it; otherwise the image is first tiled over the parent's client area.
					if(sourceRectangle.Right<parentImage.Width && sourceRectangle.Bottom<parentImage.Height) 
						g.DrawImage(parentImage, new Rectangle(0, 0, backgroundMainImage.Width, backgroundMainImage.Height), sourceRectangle, GraphicsUnit.Pixel);
					else
					{
						Bitmap filledBitmap=new Bitmap(Parent.ClientRectangle.Width, Parent.ClientRectangle.Height);
						using(Graphics filledBitmapGraphics=Graphics.FromImage(filledBitmap)) 
						{
							int x=0;
							int y=0;
							// Tiles row by row: a 100x80 image over a 250x200 client area gets
							// tiles at x 0, 100 and 200 on rows y 0, 80 and 160, nine in all, and
							// stops when y reaches 240.
							while(x<filledBitmap.Width && y<filledBitmap.Height) 
							{
								filledBitmapGraphics.DrawImage(parentImage, new Point(x, y));
								x+=parentImage.Width;
								// Moves to the next row once a tile reaches or passes the right
								// edge.
								if(x>=filledBitmap.Width) 
								{
									x=0;
									y+=parentImage.Height;
								}
							}
						}
						g.DrawImage(filledBitmap, new Rectangle(0, 0, backgroundMainImage.Width, backgroundMainImage.Height), sourceRectangle, GraphicsUnit.Pixel);
						filledBitmap.Dispose();
					}
				}
			}
			g.Dispose();
		}

		bool _insideTimer;
		/// <summary>
		/// Runs on a thread-pool thread. It only changes state and requests repaints; video work
		/// goes through StartVideo and StopVideo, which marshal to the UI thread. Exceptions are
		/// logged so later ticks keep running, and the finally block always clears the guard.
		/// </summary>
		private void fadeTimer_Tick(Object sender)
		{
			if(_insideTimer) return;
			_insideTimer=true;
			try
			{
				if(_currIndex>=_displayItems.Count)
				{
					Invalidate();
					return;
				}
				if (currentStatus==FadeStatus.Disabled) return;
				
				if(currentStatus==FadeStatus.Showing) 
				{
					// With ShowInterval 5, the fade begins on the first tick after more than 5
					// seconds, so at roughly 5.1 s.
					if (DateTime.Now.Subtract(_displayTimestamp).TotalSeconds>_displayItems[_currIndex].ShowInterval) 
					{
						_nextIndex=_currIndex+1;
						// Wraps to the first item; a single-item list fades into itself.
						if(_nextIndex>=_displayItems.Count) _nextIndex=0;
						currentStatus=FadeStatus.Fading;
						if(FadingDisabled) currTransparency=1;
						else currTransparency=0;
					}
				}
				else if (currentStatus==FadeStatus.PlayingVideo) 
				{
					// Set by the player's finished event, or at once when the video fails to
					// start.
					if(_displayItems[_currIndex].VideoFinished) 
					{
						StopVideo(_displayItems[_currIndex]);
						_nextIndex=_currIndex+1;
						if(_nextIndex>=_displayItems.Count) _nextIndex=0;
						currentStatus=FadeStatus.Fading;
						if(FadingDisabled) currTransparency=1;
						else currTransparency=0;
						Invalidate();
					}
					else
					{
						if(_test)
						{
							_test=false;
						}
					}

				}
				else //FadeStatus.Fading
				{
					// A 0.05 step per 100 ms tick makes a full fade about 20 ticks, roughly two
					// seconds.
					if(currTransparency<1.0F) currTransparency+=.05f;
					else // end of fading
					{
						// An image goes back to Showing with a fresh timestamp; a video switches
						// to PlayingVideo and is started synchronously on the UI thread.
						if(_displayItems[_nextIndex].ItemType==ShowItem.ShowItemTypes.Image) 
						{
							currentStatus=FadeStatus.Showing;
							currTransparency=0;
							_currIndex=_nextIndex;
							_displayTimestamp=DateTime.Now;
						}
						else // video
						{
							currentStatus=FadeStatus.PlayingVideo;
							_currIndex=_nextIndex;
							StartVideo(_displayItems[_currIndex]);
						}
					}
					Invalidate();
				}
			}
			catch(Exception ex)
			{
				QUAVORIX.Core.Debug.Trace.LogException(ex);
			}
			finally
			{
				_insideTimer=false;
			}
		}

		delegate void StartStopVideoDelegate(ShowItem item);

		/// <summary>
		/// Invoke is synchronous, so the calling tick waits until the video has started before it
		/// goes on.
		/// </summary>
		void StartVideo(ShowItem item)
		{
			if(this.InvokeRequired)
			{
				this.Invoke(new StartStopVideoDelegate(StartVideo), new object[]{item});
				return;
			}
			item.StartVideo(this.Size);
		}

		void StopVideo(ShowItem item)
		{
			if(this.InvokeRequired)
			{
				this.Invoke(new StartStopVideoDelegate(StopVideo), new object[]{item});
				return;
			}
			item.StopVideo();
		}

		bool _test=true;

		/// <summary>
		/// Spins while a tick is running and pumps messages meanwhile. A tick blocked in Invoke
		/// needs the UI thread to process its call, so without DoEvents a call from the UI thread
		/// would wait forever.
		/// </summary>
		void WaitTimer()
		{
			while(_insideTimer)
			{
				Thread.Sleep(5);
				Application.DoEvents();
			}
		}

		/// <summary>
		/// Acts only while a video is the current item: it resumes the timer and re-attaches the
		/// player. The guard is raised around Change so no tick runs in between.
		/// </summary>
		public void StartVideo()
		{
			WaitTimer();
			if(currentStatus==FadeStatus.PlayingVideo) 
			{
				_insideTimer=true;
				_fadeTimer?.Change(100, 100);
				_insideTimer=false;
				if(VideoPlayer!=null) 
				{
					this.Controls.Add(VideoPlayer);
					VideoPlayer.Play();
				}
			}
		}

		/// <summary>
		/// Halts the timer entirely while a video is current, which also stops the check for the
		/// end of the video; during images the timer keeps running.
		/// </summary>
		public void StopVideo()
		{
			WaitTimer();
			if(currentStatus==FadeStatus.PlayingVideo) 
			{
				_insideTimer=true;
				_fadeTimer?.Change(Timeout.Infinite, Timeout.Infinite);
				_insideTimer=false;
				if(VideoPlayer!=null) 
				{
					VideoPlayer.Stop();
					this.Controls.Remove(VideoPlayer);
				}
			}
		}

		public void Enable()
		{
			WaitTimer();
			// A stored Disabled is mapped to Showing so that Enable never leaves the player stuck
			// in Disabled.
			currentStatus=previousStatus==FadeStatus.Disabled? FadeStatus.Showing : previousStatus;
			StartVideo();
		}

		public void Disable()
		{
			WaitTimer();
			// Must come before the status changes, because StopVideo acts only while the status is
			// still PlayingVideo.
			StopVideo();
			previousStatus=currentStatus;
			currentStatus=FadeStatus.Disabled;
		}

		protected override void OnResize(EventArgs eventargs)
		{
			base.OnResize(eventargs);
			backgroundMainImage?.Dispose();
			backgroundMainImage=null;
			Invalidate();
		}

		/// <summary>
		/// One playlist entry. Images are decoded into a Bitmap at once and kept until the list is
		/// replaced or the panel is disposed; videos keep only their path.
		/// </summary>
		private class ShowItem
		{
			public enum ShowItemTypes{Image, Video}
			public ShowItemTypes ItemType;
			public Image Image;
			string _videoName;
			public int ShowInterval;
			public bool VideoFinished;
			PosPlayer _owner;

			public ShowItem(PosPlayer owner, string fileName, int interval)
			{
				// The exception is caught by SetPlayerFiles, which drops the entry.
				if(!File.Exists(fileName)) throw new ArgumentException("File "+fileName+" does not exist");
				_owner=owner;
				if(IsVideoFile(fileName)) ItemType=ShowItemTypes.Video;
				else ItemType=ShowItemTypes.Image;
				if(ItemType==ShowItemTypes.Image) Image=new Bitmap(fileName);
				else _videoName=fileName;
				ShowInterval=interval;
			}

			/// <summary>
			/// Anything not ending in .bmp, .jpg, .gif or .png, compared in lower case, counts as
			/// video, so "clip.JPEG" is treated as a video.
			/// </summary>
			public static bool IsVideoFile(string fileName)
			{
				fileName=fileName.ToLower();
				if(fileName.EndsWith(".bmp") || fileName.EndsWith(".jpg") || fileName.EndsWith(".gif") || fileName.EndsWith(".png"))
				{
					return false;
				}
				// simple...
				return true;
			}

			public bool VideoPlaying
			{
				get 
				{
					return _owner.VideoPlayer!=null && _owner.VideoPlayer.VideoPlaying;
				}
			}

			delegate void StartVideoDelegate(Size containerSize);

			/// <summary>
			/// Does nothing when the owner is disposing, has no player, has video turned off or has
			/// no parent. It re-enters itself on the UI thread if needed. On any failure it marks
			/// the video finished so the next tick moves on.
			/// </summary>
			public void StartVideo(Size containerSize)
			{
				if(_owner==null || _owner.Disposing || _owner.VideoPlayer==null || _owner._videoDisabled || _owner.Parent==null) return;
				if(_owner.InvokeRequired==true)
				{
					_owner.Invoke(new StartVideoDelegate(StartVideo), new object[]{containerSize});
					return;
				}
				try
				{
					_owner.VideoPlayer.FileName=_videoName;
					VideoFinished=false;
					_owner.Size=containerSize;
					_owner.VideoPlayer.Size=containerSize;
					_owner.Controls.Add(_owner.VideoPlayer);
					_owner.VideoPlayer.Play();
					_owner.VideoPlayer.VideoFinished += Video_Finished;
				}
				catch(Exception ex)
				{
					QUAVORIX.Core.Debug.Trace.LogException(ex);
					VideoFinished=true;
				}
			}

			/// <summary>
			/// Only detaches the shared player control from the panel.
			/// </summary>
			public void StopVideo()
			{
				_owner.Controls.Remove(_owner.VideoPlayer);
			}

			void Video_Finished(object sender, EventArgs e)
			{
				VideoFinished=true;
			}
		}

		/// <summary>
		/// Waits for a running tick, then leaves the guard raised so queued ticks return at once,
		/// stops the timer, stops any playing video and releases the bitmaps.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(_disposed) return;
			if( disposing )
			{
				if(_fadeTimer != null)
				{
					WaitTimer();
					_insideTimer=true;
					_fadeTimer.Change(Timeout.Infinite, Timeout.Infinite);
					_fadeTimer.Dispose();
					_fadeTimer = null;
				}
				if(_displayItems!=null) 
				{
					foreach(ShowItem item in _displayItems)
					{
						if(item.VideoPlaying) StopVideo(item);
						if(item.Image!=null) item.Image.Dispose();
					}
				}
			}
			_disposed=true;
			base.Dispose(disposing);
		}
		~PosPlayer() 
		{
			// Passes false, so only the flag and the base class are touched from the finalizer.
			Dispose(false);
		}
	}
}
