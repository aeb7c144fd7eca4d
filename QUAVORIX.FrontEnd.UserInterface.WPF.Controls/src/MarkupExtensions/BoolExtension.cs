/*
 * A markup extension whose ProvideValue returns, boxed, the bool passed to its constructor or
 * later assigned to Value; the service provider is not used.
 */
using System;
using System.Windows.Markup;

namespace QUAVORIX.FrontEnd.UserInterface.WPF.Controls.MarkupExtensions
{
    public sealed class BoolExtension : MarkupExtension
    {
        public BoolExtension(bool value)
        {
            Value = value;
        }

        public bool Value { get; set; }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return Value;
        }
    }
}
