/*
 * Sends one e-mail over SMTP and checks address syntax. SendEmail first rejects a call that lacks
 * a server, sender, recipients, subject or body. It then sets up an SmtpClient with an optional
 * port, SSL and credentials, and fills a MailMessage with trimmed recipients and any attachment
 * files that exist before sending it. Progress goes to the optional trace callback and exceptions
 * go to the optional log callback. IsValidEmail matches the whole string against a single pattern.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Text.RegularExpressions;

namespace QUAVORIX.Utilities
{
    public static class Email
    {
        public static bool SendEmail(string smtpAddress, bool useSSL, string user, string pass,
            string emailSender, string[] emailRecipients, string subject, string body, int port = 0,
            string[] attachmentFileNames = null, Action<string> tracefunction = null,
            Action<Exception> logExceptionFunction = null, bool isBodyHtml = false)
        {
            // Starts true and is cleared only by the argument check or the catch, so true means
            // Send returned without throwing.
            var isSubmitted = true;
            if (!string.IsNullOrEmpty(smtpAddress)
                && !string.IsNullOrEmpty(emailSender)
                && emailRecipients != null && emailRecipients.Length > 0
                && !string.IsNullOrEmpty(subject)
                && !string.IsNullOrEmpty(body))
            {
                if (tracefunction != null)
                    tracefunction("Sending e-mail...");
                SmtpClient smtpClient = null;
                MailMessage mailMessage = null;
                try
                {
                    smtpClient = new SmtpClient(smtpAddress);
                    {
                        // A port of zero or less keeps the SmtpClient default port.
                        if (port > 0)
                            smtpClient.Port = port;

                        if (useSSL)
                            smtpClient.EnableSsl = useSSL;
                        NetworkCredential nc;

                        // The credentials carry user and pass only when both are non-empty;
                        // otherwise a parameterless NetworkCredential is assigned.
                        if (!string.IsNullOrEmpty(user) && !string.IsNullOrEmpty(pass))
                            nc = new NetworkCredential(user, pass);
                        else
                            nc = new NetworkCredential();

                        if (nc != null)
                            smtpClient.Credentials = nc;
                    }

                    mailMessage = new MailMessage();
                    {
                        foreach (var recipient in emailRecipients)
                        {
                            // Null or empty entries are skipped. A malformed address makes To.Add
                            // throw, which ends the whole send in the outer catch.
                            if (!string.IsNullOrEmpty(recipient))
                                mailMessage.To.Add(recipient.Trim());
                        }
                        // An invalid sender makes MailAddress throw, which also ends in the outer
                        // catch and a false result.
                        mailMessage.From = new MailAddress(emailSender);
                        mailMessage.Subject = subject;
                        mailMessage.Body = body;
                        mailMessage.IsBodyHtml = isBodyHtml;

                        if (attachmentFileNames != null)
                        {
                            foreach (var attachmentFileName in attachmentFileNames)
                            {
                                // Each attachment has its own try, so a file that fails to attach
                                // is logged and skipped while the mail still goes out. A path that
                                // does not exist is skipped without any log.
                                try
                                {
                                    if (File.Exists(attachmentFileName))
                                    {
                                        var attachment = new Attachment(attachmentFileName);
                                        mailMessage.Attachments.Add(attachment);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    if (logExceptionFunction != null)
                                        logExceptionFunction(ex);
                                }
                            }
                        }
                    }
                    smtpClient.Send(mailMessage);
                    if (tracefunction != null)
                        tracefunction("e-mail sent");
                }
                catch (Exception ex)
                {
                    if (logExceptionFunction != null)
                        logExceptionFunction(ex);
                    isSubmitted = false;
                }
                finally
                {
                    // Disposing the message also disposes its attachments and releases their open
                    // files. This runs on both success and failure.
                    mailMessage?.Dispose();
                    smtpClient?.Dispose();
                }
            }
            else
            {
                // Bad arguments are only traced and are never passed to logExceptionFunction.
                if (tracefunction != null)
                    tracefunction("Sending e-mail failed: argument null or empty");
                isSubmitted = false;
            }

            return isSubmitted;
        }

        public static bool IsValidEmail(string email)
        {
            var r = new Regex(@"^(?(\"")(\"".+?(?<!\\)\""@)|(([0-9A-Za-z]((\.(?!\.))|[-!#\$%&'\*\+/=\?\^`\{\}\|~\w])*)(?<=[0-9A-Za-z])@))" +
                               @"(?(\[)(\[(\d{1,3}\.){3}\d{1,3}\])|(([0-9A-Za-z][-\w]*[0-9A-Za-z]*\.)+[A-Za-z0-9][\-A-Za-z0-9]{0,22}[A-Za-z0-9]))$");
            // Regex.Match throws ArgumentNullException for a null email rather than returning
            // false.
            var m = r.Match(email); //match the regex on the string 
            return m.Success;
        }
    }
}
