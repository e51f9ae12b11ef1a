// Stand-in for the DorbeVoServicesPortal web service, which is not to be had.
// Generic SOAP 1.1 document/literal/wrapped dispatcher: the body's operation element names a public
// method of the service object; parameters and results go through XmlSerializer member mappings built
// the same way the client proxy builds them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace DorbeVoServer
{
    /// <summary>A service error; goes back as a SOAP fault with detail Error/ErrorNumber, ErrorMessage, ErrorSource.</summary>
    public class ServiceFault : Exception
    {
        public int Number;
        public ServiceFault(int number, string message) : base(message) { Number = number; }
    }

    public class SoapDispatcher
    {
        public const string NS = "http://www.bookmarkservice.example/";
        const string SoapNS = "http://schemas.xmlsoap.org/soap/envelope/";

        class Op
        {
            public MethodInfo method;
            public XmlSerializer request, response;
        }

        readonly object _service;
        readonly Dictionary<string, Op> _ops = new Dictionary<string, Op>();

        public SoapDispatcher(object service)
        {
            _service = service;
            foreach (MethodInfo m in service.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
            {
                XmlReflectionImporter importer = new XmlReflectionImporter(NS);
                ParameterInfo[] ps = m.GetParameters();
                XmlReflectionMember[] inMembers = new XmlReflectionMember[ps.Length];
                for (int i = 0; i < ps.Length; i++)
                {
                    inMembers[i] = new XmlReflectionMember { MemberName = ps[i].Name, MemberType = ps[i].ParameterType };
                }
                XmlReflectionMember[] outMembers = m.ReturnType == typeof(void) ? new XmlReflectionMember[0]
                    : new XmlReflectionMember[] { new XmlReflectionMember { MemberName = m.Name + "Result", MemberType = m.ReturnType } };
                XmlMembersMapping inMap = importer.ImportMembersMapping(m.Name, NS, inMembers, true);
                XmlMembersMapping outMap = importer.ImportMembersMapping(m.Name + "Response", NS, outMembers, true);
                XmlSerializer[] sers = XmlSerializer.FromMappings(new XmlMapping[] { inMap, outMap });
                _ops[m.Name] = new Op { method = m, request = sers[0], response = sers[1] };
            }
        }

        public IEnumerable<string> Operations { get { return _ops.Keys; } }

        /// <summary>Handles one SOAP request; returns the response envelope and sets isFault.</summary>
        public byte[] Handle(Stream body, out bool isFault)
        {
            string opName = "(unknown)";
            try
            {
                XmlReader xr = XmlReader.Create(body, new XmlReaderSettings { IgnoreWhitespace = true, IgnoreComments = true });
                xr.MoveToContent();
                while (!(xr.NodeType == XmlNodeType.Element && xr.LocalName == "Body" && xr.NamespaceURI == SoapNS))
                {
                    if (!xr.Read()) throw new ServiceFault(100, "No SOAP Body");
                }
                xr.Read();
                xr.MoveToContent();
                opName = xr.LocalName;
                Op op;
                if (xr.NodeType != XmlNodeType.Element || !_ops.TryGetValue(opName, out op))
                {
                    throw new ServiceFault(101, "Unknown operation: " + opName);
                }
                object[] args = (object[])op.request.Deserialize(xr);
                object[] result;
                lock (_service)
                {
                    object returned;
                    try
                    {
                        returned = op.method.Invoke(_service, args);
                    }
                    catch (TargetInvocationException tie)
                    {
                        throw tie.InnerException;
                    }
                    result = op.method.ReturnType == typeof(void) ? new object[0] : new object[] { returned };
                    isFault = false;
                    return Envelope(w => op.response.Serialize(w, result));
                }
            }
            catch (Exception ex)
            {
                ServiceFault sf = ex as ServiceFault;
                if (sf == null)
                {
                    Console.WriteLine(opName + ": " + ex);
                }
                isFault = true;
                return Envelope(w =>
                {
                    w.WriteStartElement("soap", "Fault", SoapNS);
                    w.WriteElementString("faultcode", sf != null && sf.Number >= 100 ? "soap:Client" : "soap:Server");
                    w.WriteElementString("faultstring", ex.Message);
                    w.WriteStartElement("detail");
                    w.WriteStartElement("Error");
                    w.WriteElementString("ErrorNumber", (sf != null ? sf.Number : 99).ToString());
                    w.WriteElementString("ErrorMessage", ex.Message);
                    w.WriteElementString("ErrorSource", opName);
                    w.WriteEndElement();
                    w.WriteEndElement();
                    w.WriteEndElement();
                });
            }
        }

        static byte[] Envelope(Action<XmlWriter> writeBody)
        {
            MemoryStream ms = new MemoryStream();
            using (XmlWriter w = XmlWriter.Create(ms, new XmlWriterSettings { Encoding = new UTF8Encoding(false) }))
            {
                w.WriteStartDocument();
                w.WriteStartElement("soap", "Envelope", SoapNS);
                w.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
                w.WriteAttributeString("xmlns", "xsd", null, "http://www.w3.org/2001/XMLSchema");
                w.WriteStartElement("soap", "Body", SoapNS);
                writeBody(w);
                w.WriteEndElement();
                w.WriteEndElement();
                w.WriteEndDocument();
            }
            return ms.ToArray();
        }
    }
}
