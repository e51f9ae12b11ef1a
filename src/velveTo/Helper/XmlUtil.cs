/*
 * Static helpers that build a text element and read the text of the first node matched by an XPath
 * expression. A missing node gives null in the plain readers, DateTime.Now in the date reader and
 * false in the Boolean reader.
 */
using System;
using System.Xml;

namespace velveTo.Helper
{
    public class XmlUtil
    {
        public static XmlElement createXmlElement(XmlDocument doc, string name, string value)
        {
            // The element is created by doc but not attached; the caller must append it.
            XmlElement xe = doc.CreateElement(name);
            xe.InnerText = value;
            return xe;
        }

        public static string getNodeValue(XmlNode parentNode, string nodeName)
        {
            // nodeName is an XPath expression evaluated relative to parentNode; only the first
            // match is read.
            XmlNode node = parentNode.SelectSingleNode(nodeName);
            if (node != null)
            {
                return node.InnerText;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// This overload is for paths with namespace prefixes, which nsmanager resolves.
        /// </summary>
        public static string getNodeValue(XmlNode parentNode, string nodeName, XmlNamespaceManager nsmanager)
        {
            XmlNode node = parentNode.SelectSingleNode(nodeName, nsmanager);
            if (node != null)
            {
                return node.InnerText;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// A missing node and text that ConvertStringToDateTime cannot convert both give the
        /// current local time, so callers cannot tell either case from a real value.
        /// </summary>
        public static DateTime getNodeValueAsDateTime(XmlNode parentNode, string nodeName)
        {
            XmlNode node = parentNode.SelectSingleNode(nodeName);
            DateTime dt;
            if (node != null)
            {
                try
                {
                    dt = MiscUtil.ConvertStringToDateTime(node.InnerText);
                }
                catch (Exception)
                {
                    dt = DateTime.Now;
                }
            }
            else
            {
                return DateTime.Now;
            }
            return dt;
        }

        public static bool getNodeValueAsBoolean(XmlNode parentNode, string nodeName)
        {
            XmlNode node = parentNode.SelectSingleNode(nodeName);
            bool b;
            if (node != null)
            {
                try
                {
                    // bool.Parse ignores case and surrounding whitespace, so "True" and " false "
                    // parse; text such as "1" or "yes" throws and gives false.
                    b = bool.Parse(node.InnerText);
                }
                catch (Exception)
                {
                    b = false;
                }
            }
            else
            {
                return false;
            }
            return b;
        }
    }
}
