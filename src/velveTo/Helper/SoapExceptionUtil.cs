/*
 * Parses the Detail element of a SoapException. It expects an Error child holding ErrorNumber,
 * ErrorMessage and ErrorSource, and copies their text into the three public fields.
 */
using System.Xml;
using System.Web.Services.Protocols;

namespace velveTo.Helper
{
    /// <summary>
    /// The util class used to get the private exception information.
    /// </summary>
    class SoapExceptionUtil
    {
        public string ErrorNumber = string.Empty;
        public string ErrorMessage = string.Empty;
        public string ErrorSource = string.Empty;
        public SoapExceptionUtil(SoapException soapEx)
        {
            XmlDocument xD = new XmlDocument();
            xD.LoadXml(soapEx.Detail.OuterXml);
            // If Error or any of its children is absent, SelectSingleNode returns null and the
            // constructor throws NullReferenceException.
            XmlNode node = xD.DocumentElement.SelectSingleNode("Error");

            ErrorNumber = node.SelectSingleNode("ErrorNumber").InnerText;
            ErrorMessage = node.SelectSingleNode("ErrorMessage").InnerText;
            ErrorSource = node.SelectSingleNode("ErrorSource").InnerText;
        }
    }
}
