using System;
using System.Text;

namespace QUAVORIX.Utilities.Extensions
{
    public static class ExceptionExtensions
    {
        /// <summary>
        /// The message of the exception followed by those of its inner exceptions, one per line,
        /// as it is shown to the operator.
        /// </summary>
        public static string GetErrorMessage(this Exception exception)
        {
            var text = new StringBuilder();
            for (Exception e = exception; e != null; e = e.InnerException)
            {
                if (text.Length > 0)
                    text.AppendLine();
                text.Append(e.Message);
            }
            return text.ToString();
        }
    }
}
