/*
 * Signs XML text with the key pair held by an ISecretManager and returns the document with the
 * signature added. SignXml can first parse the input, remove nodes whose names start with "_" and
 * serialize it again. It then normalizes line endings and signs that text. Finally it reloads the
 * unchanged input, adds an xml-signature element as the last child of the root and serializes the
 * result. The stripping and serialization mirror XmlSignatureChecker, so the checker can rebuild
 * the signed text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using QUAVORIX.Core.Debug;
using QUAVORIX.Utilities.Identity;

namespace QUAVORIX.Utilities
{
    public class XmlSignerNotInitializedException : Exception
    {
        public XmlSignerNotInitializedException()
        { }
    }

    public class XmlSigner
    {
        private readonly ISecretManager _secretManager;
        private readonly RSADigitalSignatureAlgorithmKeyPair _signer;

        public XmlSigner(ISecretManager secretManager)
        {
            _secretManager = secretManager;
            _signer = new RSADigitalSignatureAlgorithmKeyPair(_secretManager);
        }

        public string SignXml(string xmlData, bool stripOffInfoElements = true)
        {
            if (string.IsNullOrWhiteSpace(xmlData))
            {
                throw new ArgumentException("Xml text null or white space");
            }

            string textToSign = xmlData;
            // With false, the raw input is signed as given. The checker always serializes again,
            // so it verifies only if xmlData already equals that indented form after line-ending
            // normalization.
            if (stripOffInfoElements)
            {
                XmlDocument xdoc = new XmlDocument();
                try
                {
                    xdoc.LoadXml(xmlData);
                }
                catch (Exception ex)
                {
                    Trace.LogException(ex);
                    throw new ArgumentException("Could not load xml", ex);
                }

                // remove information nodes (which begin with "_")
                List<KeyValuePair<XmlNode, XmlNode>> nodePairs = new List<KeyValuePair<XmlNode, XmlNode>>();
                SearchForInfoNodes(xdoc.DocumentElement, nodePairs);
                foreach (var kvp in nodePairs)
                {
                    kvp.Key.RemoveChild(kvp.Value);
                }

                textToSign = XmlDocToString(xdoc);
            }

            // The same normalization as in the checker, applied in both modes.
            textToSign = textToSign.Replace("\r\n", "\n").Replace("\n\r", "\n");
            var sig = _signer.GetDigitalSignature(textToSign);

            var signedDoc = new XmlDocument();
            try
            {
                // The original text is parsed again because xdoc has lost its "_" nodes. The
                // output keeps them, and the checker strips them again before verifying.
                signedDoc.LoadXml(xmlData);
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
                throw new ArgumentException("Could not load xml", ex);
            }

            // Appended last under the root, where the checker looks it up by name and removes it.
            var sigElem = signedDoc.CreateNode(XmlNodeType.Element, "xml-signature", signedDoc.NamespaceURI);
            sigElem.InnerText = sig;
            signedDoc.DocumentElement.AppendChild(sigElem);

            return XmlDocToString(signedDoc);
        }

        /// <summary>
        /// These writer settings must stay identical to those in XmlSignatureChecker.
        /// </summary>
        private string XmlDocToString(XmlDocument xdoc)
        {
            StringBuilder sb = new StringBuilder();
            using (XmlTextWriter xtw = new XmlTextWriter(new StringWriter(sb)))
            {
                xtw.Indentation = 2;
                xtw.Formatting = Formatting.Indented;
                xdoc.WriteTo(xtw);
                xtw.Flush();
            }

            return sb.ToString();
        }

        // crawl dom and record nodes that are starting with "_" 
        void SearchForInfoNodes(XmlNode node, List<KeyValuePair<XmlNode, XmlNode>> nodePairs)
        {
            // The same search as in XmlSignatureChecker; both must match the same nodes, or the
            // stripped text differs.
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
    }
}
