namespace QUAVORIX.FrontEnd.Terminal
{
  using System;
  using System.Collections.Generic;
  using System.Drawing;
  using System.Globalization;
  using System.Windows.Forms;
  using Xml = System.Xml;
  using QUAVORIX.Debug;
  using DevSharedInterfaces = QUAVORIX.FrontEnd.Devices.SharedInterfaces;
  using QUAVORIX.FrontEnd.UserInterface.Interfaces;
  using Trans = QUAVORIX.Translation.Trl;

  ///<summary>Library that manages the communication to the FrontEndTerminal application.</summary>
  public static class TerminalManager
  {

    public delegate void BarcodeReadEvent(DevSharedInterfaces.BarcodeInfo barcode);
    public delegate void BatteryLevelEvent(int batteryLevel, int batteryLevelLimit);
    public delegate void CardReadEvent(DevSharedInterfaces.CardInfo card);
    public delegate void RadioLevelEvent(int radioLevel);
    public delegate void ExceptionEvent(Exception e, string procedureName);
    public delegate void KeypressEvent(int keyAsciiCode);
    public delegate void MouseClickEvent();


    ///<summary>List of forms that are open. The forms are not owned by the TerminalManager.</summary>
    private static readonly List<RemoteForm> formsList = new List<RemoteForm>();

    private static TerminalListener listener;
    ///<summary>The width of the terminal application window</summary>
    private static int width;
    ///<summary>The height of the terminal application window</summary>
    private static int height;
    public static Point MousePosition;


    ///<summary>
    /// Property for getting the width of the terminal application window.
    ///</summary>
    public static int Width
    {
      get { return width; }
    }


    ///<summary>
    /// Property for getting the height of the terminal application window.
    ///</summary>
    public static int Height
    {
      get { return height; }
    }


    ///<summary>
    /// Property for getting the font factor (the smaller of Width/240 and Height/320) for font size calculations etc.
    ///</summary>
    public static float FontFactor
    {
      // The scale is relative to a 240x320 base screen. For example, a 480x800 screen gives
      // min(2.0, 2.5) = 2.0.
      get { return Math.Min(Width / 240f, Height / 320f); }
    }


    ///<summary>
    /// The client form.
    ///</summary>
    private static ClientForm clientForm;
    ///<summary>
    /// Property for getting the client form.
    ///</summary>
    public static System.Windows.Forms.Form ClientForm
    {
      get { return clientForm; }
    }
    /// <summary>
    /// Property that return info if terminal manager has been started.
    /// </summary>
    public static bool Initialized { get { return clientForm != null; } }


    ///<summary>
    /// Delegate for the MouseClicked event.
    ///</summary>
    public static event MouseClickEvent MouseClicked;
    ///<summary>
    /// Delegate for the BatteryLevelChanged event.
    ///</summary>
    public static event BatteryLevelEvent BatteryLevel;
    ///<summary>
    /// Delegate for the RadioLevelChanged event.
    ///</summary>
    public static event RadioLevelEvent RadioLevel;
    ///<summary>
    /// The event is invoked whenever a barcode is read.
    ///</summary>
    public static event BarcodeReadEvent BarcodeRead;
    ///<summary>
    /// Delegate for the CardRead event.
    ///</summary>
    public static event CardReadEvent CardRead;
    ///<summary>
    /// Delegate for the KeyPressed event.
    ///</summary>
    public static event KeypressEvent KeyPressed;
    ///<summary>
    /// Delegate for the ExceptionOccurred event.
    ///</summary>
    public static event ExceptionEvent Exception;


    ///<summary>
    /// Initializes the terminal manager.
    ///</summary>
    public static void SetupTerminalManager(int wdt, int hgt, string serverAddress,
      int serverPort, bool traceBitmaps, string imageFormatExtension, int pingInterval)
    {
      width = wdt;
      height = hgt;
      // The client form is created and shown before the listener exists, so that it is ready
      // before the listener starts.
      clientForm = new ClientForm();
      clientForm.Show();
      listener = new TerminalListener(serverAddress, serverPort, traceBitmaps, imageFormatExtension, pingInterval);
    }


    ///<summary>
    /// Closes the terminal manager, all remote form and disconnects from the server terminal.
    ///</summary>
    ///<remarks>This function does not close the ClientForm!</remarks>
    public static void Close()
    {
      //close all forms (from the end as closing one can close others as well)
      for (int i = formsList.Count - 1; i >= 0; i--)
        formsList[i].Close();
      //disconnect from terminal
      if (listener != null)
      {
        //send blank screen to terminal app
        using (Bitmap emptyBitmap = new Bitmap(Width, Height))
        {
          // A blank bitmap the size of the whole screen is sent before terminating, so the terminal
          // does not keep showing the last image.
          listener.SendBitmap(0, 0, emptyBitmap);
          listener.Terminate();
        }
      }
    }


    /// <summary>
    /// This throws before SetupTerminalManager has run, because listener is still null.
    /// </summary>
    public static string TerminalCEVersion { get { return listener.TerminalCEVersion; } }
    public static void SetShopTill(string dbAlias, int shopCode, int tillCode)
    {
      // This needs SetupTerminalManager to have run first, since both clientForm and listener are
      // used.
      clientForm.Text = Trans.T("DbAlias {0} Shop {1}, Till {2}", dbAlias, shopCode, tillCode);
      listener.SetShopTill(dbAlias, shopCode, tillCode);
    }

    /// <summary>
    /// Invoke and AsyncInvoke marshal calls onto the thread that created clientForm, and they
    /// require the manager to be set up first.
    /// </summary>
    public static bool InvokeRequired { get { return clientForm.InvokeRequired; } }

    public static object Invoke(Delegate method, object[] args)
    {
      return clientForm.Invoke(method, args);
    }

    public static void AsyncInvoke(Delegate method, object[] args)
    {
      clientForm.BeginInvoke(method, args);
    }

    ///<summary>
    /// Adds the form to the list. Normally the posion is found according to the "Modal" property of the form.
    ///</summary>
    ///<remarks>This is an internal method as it is called from the constructor of the Remote form.</remarks>
    internal static void AddForm(RemoteForm form)
    {
      // Non-modal forms are inserted just below the leading run of modal forms, so modal forms
      // always stay on top. Modal forms always go to index 0. If a non-modal form is already in
      // that modal run, nothing is added.
      int pos = 0;
      if (!form.IsModal)
        while (pos < formsList.Count)
        {
          // A duplicate is only detected inside the leading modal run. A non-modal form already
          // further down the list would be inserted a second time, which is why MakeTopmostForm
          // removes it first.
          if (formsList[pos] == form)
            return;
          else if (!formsList[pos].IsModal)
            break;
          pos++;
        }
      Trace.Trc("Form {0} added at position {1}", form.Name, pos);
      formsList.Insert(pos, form);
    }


    ///<summary>
    /// Moves the specified form to the top of the forms list so that it is drawn over the other forms.
    ///</summary>
    public static void MakeTopmostForm(RemoteForm form)
    {
      Trace.Trc("Form {0} moving to topmost position", form.Name);
      // The form is removed first so that AddForm re-inserts it at the top position instead of
      // returning early or adding a duplicate entry.
      formsList.Remove(form);
      AddForm(form);
    }
    ///<summary>
    /// List of form rendered on the device screen
    ///</summary>
    /// <returns>The list of rendered forms.</returns>
    public static List<IWindow> VisibleForms
    {
      get
      {
        List<IWindow> visibleForms = new List<IWindow>();
        foreach (var remoteForm in formsList)
          if (remoteForm.Visible)
            visibleForms.Add(remoteForm);
        return visibleForms;
      }
    }

    ///<summary>
    /// Removes the form to the list. 
    ///</summary>
    ///<remarks>This is an internal method as it is called from the destructor of the Remote form.</remarks>
    internal static void RemoveForm(RemoteForm form)
    {
      // A refresh only happens when the form was actually in the list. This also makes a second
      // removal of the same form do nothing.
      if (formsList.Remove(form))
      {
        Trace.Trc("Form {0} removed", form.Name);
        Refresh();
      }
    }


    ///<summary>
    /// Method for invoking the BatteryLevelChanged event.
    ///</summary>
    internal static void ShowBatteryLevel(int level)
    {
      if (BatteryLevel != null)
        BatteryLevel(level, 0);
    }


    ///<summary>
    /// Method for invoking the RadioLevelChanged event.
    ///</summary>
    internal static void ShowRadioLevel(int level)
    {
      if (RadioLevel != null)
        RadioLevel(level);
    }


    ///<summary>
    /// Method for invoking the BarcodeReadChanged event.
    ///</summary>
    internal static void ProcessBarcodeEvent(string barcode)
    {
      if (BarcodeRead != null)
      {
        DevSharedInterfaces.BarcodeInfo barcodeInfo = new DevSharedInterfaces.BarcodeInfo(barcode);
        BarcodeRead(barcodeInfo);
      }
    }


    ///<summary>
    /// Method for invoking the CardRead event.
    ///</summary>
    internal static void ProcessCardEvent(Xml.XmlNode root)
    {
      if (CardRead != null)
      {
        // "true" is compared without regard to case. Any other text means false. If the
        // can-check-card or reader-index node is missing, this throws instead of producing a card.
        bool canCheckCard = root.SelectSingleNode("can-check-card").InnerText.ToLower() == "true";

        DevSharedInterfaces.CardInfo card = new DevSharedInterfaces.CardInfo(
          Xml.XmlConvert.ToInt32(root.SelectSingleNode("reader-index").InnerText),
          canCheckCard);

        //update tracks
        Xml.XmlNode track;
        // Track nodes track0 to track3 are optional. Tracks whose node is missing keep whatever
        // value CardInfo gave them.
        for (int i = 0; i <= 3; i++)
        {
          track = root.SelectSingleNode("track" + i);
          if (track != null)
            card.Tracks[i] = track.InnerText;
        }

        // check card?
        Xml.XmlNode cardIDNode = root.SelectSingleNode("card-id");
        // The presence of card-id is what decides whether the balance fields are read. Once
        // card-id is present, every one of those fields must also be present and well formed, or
        // the parse throws before CardRead is raised.
        if (cardIDNode != null)
        {
          card.CardID = cardIDNode.InnerText;
          card.CashBalance = Xml.XmlConvert.ToDecimal(root.SelectSingleNode("cash-balance").InnerText);
          card.VoucherBalance = Xml.XmlConvert.ToDecimal(root.SelectSingleNode("voucher-balance").InnerText);
          card.BonusBalance = Xml.XmlConvert.ToDecimal(root.SelectSingleNode("bonus-balance").InnerText);
          card.MaxCashBalance = Xml.XmlConvert.ToDecimal(root.SelectSingleNode("max-cash-balance").InnerText);
          card.MaxVoucherBalance = Xml.XmlConvert.ToDecimal(root.SelectSingleNode("max-voucher-balance").InnerText);
          card.MaxBonusBalance = Xml.XmlConvert.ToDecimal(root.SelectSingleNode("max-bonus-balance").InnerText);
          card.MinCashBalance = Xml.XmlConvert.ToDecimal(root.SelectSingleNode("min-cash-balance").InnerText);
          card.MinVoucherBalance = Xml.XmlConvert.ToDecimal(root.SelectSingleNode("min-voucher-balance").InnerText);
          card.MinBonusBalance = Xml.XmlConvert.ToDecimal(root.SelectSingleNode("min-bonus-balance").InnerText);
          card.CardPricelevelCode = Xml.XmlConvert.ToInt32(root.SelectSingleNode("pricelevel-code").InnerText);
          card.OperationNum = Xml.XmlConvert.ToInt32(root.SelectSingleNode("operation-num").InnerText);
          // Dates must be exactly yyyy-MM-dd and are parsed with the invariant culture, so the
          // local system culture has no effect.
          card.ValidFrom = DateTime.ParseExact(root.SelectSingleNode("valid-from").InnerText, "yyyy-MM-dd",
            DateTimeFormatInfo.InvariantInfo);
          card.Expiration = DateTime.ParseExact(root.SelectSingleNode("expiration").InnerText, "yyyy-MM-dd",
            DateTimeFormatInfo.InvariantInfo);
        }

        CardRead(card);
      }
    }


    ///<summary>
    /// Method for invoking the KeyPressed event.
    ///</summary>
    internal static void ProcessKeypressEvent(int keyAsciiCode)
    {
      if (KeyPressed != null)
        KeyPressed(keyAsciiCode);
    }


    ///<summary>
    /// Method for invoking the ExceptionOccurred event.
    ///</summary>
    internal static void ProcessExceptionEvent(Exception e, string procedureName)
    {
      if (Exception != null)
        Exception(e, procedureName);
    }


    ///<summary>
    /// Method for registering mouse clicks on the terminal.
    ///</summary>
    internal static void MouseClick(int x, int y, bool down)
    {
      // The last tap position is stored for CenterWindowByMouse.
      MousePosition = new Point(x, y);

      //Always look at forms from the "top" down ! 
      foreach (RemoteForm form in formsList)
      {
        // Hidden forms are skipped. The first visible form that handles the tap ends the search. A
        // visible modal form also ends it even if it did not handle the tap, so forms below a
        // modal never receive input.
        if (form.Visible)
        {
          if (form.CheckMouse(x, y, down))
            break;
          else if (form.IsModal)
            break;
        }
      }
      //notify the terminal app of the click
      if (down)
        SendMessage("<click />", false);
      if (MouseClicked != null)
        MouseClicked();
    }


    ///<summary>
    /// Method for invoking the ScreenDimensionsChanged event.
    ///</summary>
    public static void ChangeScreenSize(int w, int h)
    {
      // Only the stored size changes here. No event is raised and nothing is redrawn.
      if (width != w || height != h)
      {
        width = w;
        height = h;
      }
    }

    ///<summary>
    /// Method for invoking the RefreshClient event.
    ///</summary>
    public static void Refresh()
    {
      // Refresh runs from the bottom form to the top form, so upper forms are repainted last.
      for (int i = formsList.Count - 1; i >= 0; i--)
        formsList[i].Refresh();
    }


    ///<summary>
    /// Method for invoking the RefreshClient event.
    ///</summary>
    internal static void RefreshClient(int x, int y, Bitmap bmp, RemoteForm ownerForm)
    {
      // draw the visible forms lying over the owner form onto the bitmap
      Rectangle baseRect = new Rectangle(x, y, bmp.Width, bmp.Height);
      // formsList is ordered topmost first, so the loop walks the forms above ownerForm from the
      // one just above the owner up to the topmost, drawing higher forms last.
      int ownerIndex = formsList.IndexOf(ownerForm);
      for (int i = (ownerIndex < 0 ? formsList.Count : ownerIndex) - 1; i >= 0; i--)
      {
        RemoteForm form = formsList[i];
        if (form.Visible)
        {
          // A visible form above the owner covers the whole region, so nothing would change on
          // screen and both the local and the remote refresh are skipped.
          if (form.Bounds.Contains(baseRect))
            return;
          Graphics gbitmap = Graphics.FromImage(bmp);
          bool done = false;
          int tryies = 0;
          // Drawing another form's frame buffer can throw if that buffer is being used at the same
          // moment. It is retried up to 5 times with 50 ms pauses, so one overlay costs at most
          // about 250 ms. After five failures the overlay is left out.
          while (!done && tryies < 5)
          {
            try
            {
              gbitmap.DrawImageUnscaled(form.FrameBuffer, form.Left - x, form.Top - y);
              done = true;
            }
            catch (Exception)
            {
              System.Threading.Thread.Sleep(50);
              tryies++;
            }
          }
          gbitmap.Dispose();
        }
      }
      clientForm.RefreshRegion(x, y, bmp);
      if (listener != null)
        listener.SendBitmap(x, y, bmp);
    }


    ///<summary>
    /// Helper method to center a remote form on the remote screen.
    ///</summary>
    public static void CenterWindow(RemoteForm form)
    {
      // Integer division is used here. A form larger than the screen gets a negative offset.
      form.Top = (Height - form.Height) / 2;
      form.Left = (Width - form.Width) / 2;
    }
    /// <summary>
    /// Translate the remote form (and all its controls).
    /// </summary>
    public static void TranslateForm(RemoteControl form)
    {
      foreach (RemoteControl control in form.RemoteControls)
      {
        control.Text = Trans.T(control.Text);
        // The recursion also translates the controls nested inside each control. The form's own
        // Text is not translated.
        TranslateForm(control);
      }
    }
    ///<summary>
    /// Helper method to center a remote form on the last mouse position.
    ///</summary>
    public static void CenterWindowByMouse(RemoteForm form, int newFormWidth, int newFormHeight, bool keepOnLowerScreen)
    {
      // The offset uses the form's current size, but clamping and the final bounds use the new
      // size. The result is always clamped to the screen, with the left and top edges taking
      // priority over the right and bottom.
      int y = MousePosition.Y - form.Height / 2;
      int x = MousePosition.X - form.Width / 2;
      if (x + newFormWidth > Width) x = Width - newFormWidth;
      if (x < 0) x = 0;
      // The lower-half rule is applied before the bottom clamp. On a 320 pixel high screen with a
      // 200 pixel form, y is first raised to 160 and then pulled back to 120.
      if (keepOnLowerScreen && y < Height / 2) y = Height / 2;
      if (y + newFormHeight > Height) y = Height - newFormHeight;
      if (y < 0) y = 0;
      form.Bounds = new Rectangle(x, y, newFormWidth, newFormHeight);
    }


    /// <summary>
    /// Sound beep type.
    /// </summary>
    public enum BeepTypes : uint
    {
      /// <summary>
      /// All bits set marks the simple beep, unlike the icon values. The number is passed through
      /// to the terminal as an int cast.
      /// </summary>
      SimpleBeep = 0xffffffff,
      IconAsterisk = 0x00000040,
      IconExclamation = 0x00000030,
      IconHand = 0x00000010,
      IconQuestion = 0x00000020,
      Ok = 0x00000000,
    }


    ///<summary>
    /// Method for sending sounds to terminal device.
    ///</summary>
    public static void SendBeep(BeepTypes beepType)
    {
      if (listener != null)
        listener.SendBeep((int)beepType);
    }


    ///<summary>
    /// Method for sending commands to the terminal.
    ///</summary>
    ///<remarks>This is an internal function that just takes xml-strings (used by remote forms
    /// and their controls)</remarks>
    public static void SendMessage(string xmlCommand, bool retry)
    {
      if (listener != null)
        listener.SendXmlCommand(xmlCommand, retry);
    }


    ///<summary>
    /// Method for sending synchronous commands to the terminal.
    ///</summary>
    public static System.Xml.XmlDocument SendMessageSync(string xmlCommand, string expectedAnswer, int timeout)
    {
      if (listener != null)
        return listener.SendSyncronousCommmand(xmlCommand, expectedAnswer, timeout);
      // Null means no listener exists yet, so callers must handle a null result.
      return null;
    }

  }


  ///<summary>
  /// Enumeration for defining the border style of remote forms and controls.
  ///</summary>
  public enum BorderStyles
  {
    ///<summary>No border.</summary>
    None,
    BorderThin,
    BorderThick,
    Border3D,
  }


  ///<summary>
  /// Enumeration for defining the position of an image on remote forms and controls.
  ///</summary>
  public enum ImgPosition
  {
    Top,
    Left,
    Bottom,
    Right,
    CenterResized,
    Center
  }


  ///<summary>
  /// Delegate for distributing mouse event to the different forms.
  ///</summary>
  public delegate void MouseEvent(int x, int y, bool down);

  ///<summary>
  /// Delegate for refresing a region of the remote screen.
  ///</summary>
  public delegate void RefreshClient(int x, int y, Bitmap bmp);
}
