/*
 * Holds static image collections shared by all callers, plus a reminder image height set to one
 * thirtieth of the application area height when the type is first initialised.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace QUAVORIX.FrontEnd.UserInterface.Controls;

public class ImageDraw
{
    public static List<Tuple<Type, int, int>> ImagesReminderItemsDictionary { get; set; } = new();
        public static Dictionary<int, Image> ImagesReminderDictionary { get; set; } = new();
        public static int ReminderImageHeight = UserInterfaceHelper.ApplicationArea.Height / 30;
}
