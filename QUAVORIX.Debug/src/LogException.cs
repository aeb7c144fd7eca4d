/*
 * Handler signature for ShowException, given the exception, its formatted text and the dialog
 * request.
 */
using System;

namespace QUAVORIX.Debug
{
   public delegate void ShowException(Exception e, string message, bool showDialog);
}
