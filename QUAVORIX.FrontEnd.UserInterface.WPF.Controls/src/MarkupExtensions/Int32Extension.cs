/*
 * A markup extension whose ProvideValue returns, boxed, the int passed to its constructor or later
 * assigned to Value; the service provider is not used.
 */
using System;
using System.Windows.Markup;

namespace QUAVORIX.FrontEnd.UserInterface.WPF.Controls.MarkupExtensions
{
    public sealed class Int32Extension : MarkupExtension
    {
        public Int32Extension(int value)
        {
            Value = value;
        }

        public int Value { get; set; }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return Value;
        }
    }
}
