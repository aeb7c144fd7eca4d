/*
 * Verifies a signature made by XmlSigner by rebuilding the exact text that was signed.
 * CheckSignature takes the xml-signature element off the root and strips every node whose name
 * starts with "_". It then serializes the rest with the same indented writer settings, normalizes
 * line endings and tries each public key in turn. The XmlDocument that is passed in is modified in
 * place. Any exception is logged and reported as Exception, and the elapsed time is traced on
 * every path.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using QUAVORIX.Core.Debug;
using Trace = QUAVORIX.Core.Debug.Trace;

namespace QUAVORIX.Utilities
{
    public class XmlSignatureChecker
    {
        /// <summary>
        /// SignatureNotFound means the root has no xml-signature child; SignatureNotValid means no
        /// key verified the text.
        /// </summary>
        public enum SignatureCheckResult
        {
            Ok,
            Exception,
            SignatureNotValid,
            SignatureNotFound
        }

        /// <summary>
        /// Reassigned for each key tried, so it holds only the last one.
        /// </summary>
        private RSADigitalSignatureAlgorithmKeyPair _signatureAlgo;

        // crawl dom and record nodes that are starting with "_" 
        void SearchForInfoNodes(XmlNode node, List<KeyValuePair<XmlNode, XmlNode>> nodePairs)
        {
            // Removal is left to the caller because removing a child while enumerating ChildNodes
            // would break the loop. Recursion also enters matching nodes, so a "_" node inside
            // another is recorded as well; removing it from a parent that is already detached does
            // no harm.
            foreach (var child in node.ChildNodes)
            {
                if (child is XmlNode)
                {
                    if ((child as XmlNode).Name.StartsWith("_"))
                    {
                        nodePairs.Add(new KeyValuePair<XmlNode, XmlNode>(node, (child as XmlNode)));
                    }

                    SearchForInfoNodes(child as XmlNode, nodePairs);
                }
            }
        }

        public SignatureCheckResult CheckSignature(IEnumerable<string> publicKeys, XmlDocument xmlDoc)
        {
            try
            {
                var sw = Stopwatch.StartNew();
                try
                {
                    // extract signature element:
                    var signature = "";
                    // Finds only the first direct child of the root with this name. A document
                    // with no root element throws here and returns Exception.
                    var sigElement = xmlDoc.DocumentElement["xml-signature"];
                    if (sigElement != null)
                    {
                        signature = sigElement.InnerText;
                        // Removed because the signature was computed before XmlSigner appended
                        // this element.
                        xmlDoc.DocumentElement.RemoveChild(sigElement); // delete signature element from xml doc
                    }
                    else
                    {
                        return SignatureCheckResult.SignatureNotFound;
                    }

                    // search and remove info nodes:
                    List<KeyValuePair<XmlNode, XmlNode>> nodePairs = new List<KeyValuePair<XmlNode, XmlNode>>();
                    // search all nodes that are marked with "_" prefix and record node and parent
                    SearchForInfoNodes(xmlDoc.DocumentElement, nodePairs);
                    // delete the nodes
                    foreach (var kvp in nodePairs)
                    {
                        kvp.Key.RemoveChild(kvp.Value);
                    }

                    var sb = new StringBuilder();
                    // These writer settings must match XmlSigner.XmlDocToString exactly; a change
                    // in either one alters the text, and then every check fails.
                    using (var textWriter = new XmlTextWriter(new StringWriter(sb)))
                    {
                        textWriter.Indentation = 2;
                        textWriter.Formatting = Formatting.Indented;
                        xmlDoc.WriteTo(textWriter);
                        textWriter.Flush();
                    }

                    var textToSign = sb.ToString();
                    // Collapses CRLF and LFCR to LF so the text is the same whatever newline the
                    // writer emitted.
                    textToSign = textToSign.Replace("\r\n", "\n").Replace("\n\r", "\n");
                    // An empty key list gives SignatureNotValid. An exception from one key ends
                    // the loop and the remaining keys are never tried.
                    foreach (var publicKey in publicKeys)
                    {
                        _signatureAlgo = new RSADigitalSignatureAlgorithmKeyPair(publicKey);
                        if (_signatureAlgo.VerifyDigitalSignature(textToSign, signature))
                        {
                            return SignatureCheckResult.Ok;
                        }
                    }

                    return SignatureCheckResult.SignatureNotValid;
                }
                finally
                {
                    // Runs on every return, including SignatureNotFound, and before the outer
                    // catch sees an exception.
                    Trace.TrcFull($"XmlSignatureChecked: xml signature checked in {sw.ElapsedMilliseconds} msecs");
                }
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
                return SignatureCheckResult.Exception;
            }
        }
    }
}
