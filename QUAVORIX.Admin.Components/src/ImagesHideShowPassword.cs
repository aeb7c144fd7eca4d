/*
 * Toggles whether a password editor masks its text and swaps the toggle button's icon to match.
 * Two icons are stored as base64 text and decoded into cached SVG images the first time each is
 * needed. The single entry point reads the button's checked state and sets both the editor's mask
 * character and the button image from it, so mask and icon stay in step.
 */
using System;
using DevExpress.XtraEditors;

namespace QUAVORIX.Admin.Components
{
    /// <summary>
    /// Holds no instance state; the only shared state is the two cached images, which live for the
    /// whole process once created.
    /// </summary>
    internal static class ImagesHideShowPassword
    {
        /// <summary>
        /// Stays null until ImageHidePassword is first read; after that it holds the decoded image.
        /// </summary>
        private static DevExpress.Utils.Svg.SvgImage _imageHidePassword;

        /// <summary>
        /// Decodes the base64 text to bytes and casts them to an SVG image, then stores the result
        /// so later reads skip decoding; the cast compiles only because SvgImage defines a
        /// conversion from a byte array.
        /// </summary>
        private static DevExpress.Utils.Svg.SvgImage ImageHidePassword => _imageHidePassword ??
                                                                          (_imageHidePassword =
                                                                              (DevExpress.Utils.Svg.SvgImage)Convert
                                                                                  .FromBase64String(
                                                                                      "PD94bWwgdmVyc2lvbj0nMS4wJyBlbmNvZGluZz0nVVRGLTgn Pz4NCjxzdmcgeD0iMHB4IiB5PSIwcHgiIHZpZXdCb3g9IjAgMCAzMiAzMiIgdmVyc2lvbj0iMS4xIiB4bW xucz0iaHR0cDovL3d3dy53My5vcmcvMjAwMC9zdmciIHhtbG5zOnhsaW5rPSJodHRwOi8vd3d3LnczLm9y Zy8xOTk5L3hsaW5rIiBlbmFibGUtYmFja2dyb3VuZD0ibmV3IDAgMCAzMiAzMiIgeG1sOnNwYWNlPSJwcm VzZXJ2ZSIgaWQ9IkxheWVyXzEiPg0KICA8c3R5bGUgdHlwZT0idGV4dC9jc3MiPg0KCS5CbGFja3tmaWxs OiM3MjcyNzI7fQ0KCS5SZWR7ZmlsbDojRDExQzFDO30NCgkuWWVsbG93e2ZpbGw6I0ZGQjExNTt9DQoJLk dyZWVue2ZpbGw6IzAzOUMyMzt9DQo8L3N0eWxlPg0KICA8ZyBpZD0iVmlzaWJpbGl0eU9mZiI+DQogICAg PHBhdGggZD0iTTYsOGwyLjQsMi40QzQuNSwxMi43LDIsMTYsMiwxNnM2LDgsMTQsOGMxLjgsMCwzLjQtMC 40LDUtMWwzLDNsMi0yTDgsNkw2LDh6IE0xMC45LDEyLjlsMS41LDEuNSAgIEMxMi4xLDE0LjksMTIsMTUu NCwxMiwxNmMwLDIuMiwxLjgsNCw0LDRjMC42LDAsMS4xLTAuMSwxLjYtMC40bDEuNSwxLjVjLTAuOSwwLj YtMiwwLjktMy4xLDAuOWMtMy4zLDAtNi0yLjctNi02ICAgQzEwLDE0LjksMTAuMywxMy44LDEwLjksMTIu OXoiIGZpbGw9IiM3MjcyNzIiIGNsYXNzPSJCbGFjayIgLz4NCiAgICA8cGF0aCBkPSJNMTYsMTJsNCw0Qz IwLDEzLjgsMTguMiwxMiwxNiwxMnoiIGZpbGw9IiM3MjcyNzIiIGNsYXNzPSJCbGFjayIgLz4NCiAgICA8 cGF0aCBkPSJNMTYsOGMtMS4yLDAtMi40LDAuMi0zLjUsMC41bDEuNywxLjdjMC42LTAuMiwxLjEtMC4zLD EuNy0wLjNjMy4zLDAsNiwyLjcsNiw2YzAsMC42LTAuMSwxLjItMC4zLDEuNyAgIGwzLjEsMy4xQzI4LDE4 LjYsMzAsMTYsMzAsMTZTMjQsOCwxNiw4eiIgZmlsbD0iIzcyNzI3MiIgY2xhc3M9IkJsYWNrIiAvPg0KIC A8L2c+DQo8L3N2Zz4="));

        private static DevExpress.Utils.Svg.SvgImage _imageShowPassword;
        /// <summary>
        /// Same lazy decode-and-cache pattern as ImageHidePassword, backed by its own field.
        /// </summary>
        private static DevExpress.Utils.Svg.SvgImage ImageShowPassword => _imageShowPassword ??
                                                                          (_imageShowPassword =
                                                                              (DevExpress.Utils.Svg.SvgImage)Convert
                                                                                  .FromBase64String(
                                                                                      "PD94bWwgdmVyc2lvbj0nMS4wJyBlbmNvZGluZz0nVVRGLTgn Pz4NCjxzdmcgeD0iMHB4IiB5PSIwcHgiIHZpZXdCb3g9IjAgMCAzMiAzMiIgdmVyc2lvbj0iMS4xIiB4bW xucz0iaHR0cDovL3d3dy53My5vcmcvMjAwMC9zdmciIHhtbG5zOnhsaW5rPSJodHRwOi8vd3d3LnczLm9y Zy8xOTk5L3hsaW5rIiBlbmFibGUtYmFja2dyb3VuZD0ibmV3IDAgMCAzMiAzMiIgeG1sOnNwYWNlPSJwcm VzZXJ2ZSIgaWQ9IkxheWVyXzEiPg0KICA8c3R5bGUgdHlwZT0idGV4dC9jc3MiPg0KCS5CbGFja3tmaWxs OiM3MjcyNzI7fQ0KCS5SZWR7ZmlsbDojRDExQzFDO30NCgkuWWVsbG93e2ZpbGw6I0ZGQjExNTt9DQoJLk dyZWVue2ZpbGw6IzAzOUMyMzt9DQo8L3N0eWxlPg0KICA8ZyBpZD0iVmlzaWJpbGl0eSI+DQogICAgPGNp cmNsZSBjeD0iMTYiIGN5PSIxNiIgcj0iNCIgZmlsbD0iIzcyNzI3MiIgY2xhc3M9IkJsYWNrIiAvPg0KIC AgIDxwYXRoIGQ9Ik0xNiw4QzgsOCwyLDE2LDIsMTZzNiw4LDE0LDhzMTQtOCwxNC04UzI0LDgsMTYsOHog TTE2LDIyYy0zLjMsMC02LTIuNy02LTZzMi43LTYsNi02czYsMi43LDYsNiAgIFMxOS4zLDIyLDE2LDIyeiIgZmlsbD0iIzcyNzI3MiIgY2xhc3M9IkJsYWNrIiAvPg0KICA8L2c+DQo8L3N2Zz4="));

        /// <summary>
        /// Meant to be called whenever the button's checked state changes; it derives everything
        /// from the current state, so calling it twice in a row gives the same result.
        /// </summary>
        internal static void BtnShowPasswordCheckedChanged(ref DevExpress.XtraEditors.CheckButton btnShowPassword,
            ref DbTextEdit edPassword)
        {
            // Checked sets the mask character to '\0', which turns masking off and shows the typed
            // text; unchecked masks each character with '*'.
            edPassword.Properties.PasswordChar =
                btnShowPassword.Checked ? '\0' : '*';
            // Checked shows ImageShowPassword and unchecked shows ImageHidePassword; the first
            // read of either property decodes and caches its image.
            btnShowPassword.ImageOptions.SvgImage =
                btnShowPassword.Checked ? ImageShowPassword : ImageHidePassword;
        }
    }
}
