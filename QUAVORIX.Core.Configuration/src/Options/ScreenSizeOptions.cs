/*
 * Window placement and size: Top, Left, Width and Height plus border and minimized flags. No
 * property has an initializer, so each is null until set.
 */
using QUAVORIX.Core.Configuration.Options.Base;

namespace QUAVORIX.Core.Configuration.Options
{
    public class ScreenSizeOptions : CoreOptionsBase
    {
        public Trackable<int> Top { get; set; }

        public Trackable<int> Left { get; set; }

        public Trackable<bool> ShowFormBorders { get; set; }

        public Trackable<bool> Minimized { get; set; }

        public Trackable<int> Width { get; set; }

        public Trackable<int> Height { get; set; }
    }
}
