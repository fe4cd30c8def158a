/*
 * Turns any object into an XML string with an XmlSerializer built for its runtime type. The empty
 * prefix mapping stops the root element from carrying xsi and xsd namespace declarations.
 */
using System.IO;
using System.Resources;
using System.Windows.Forms;
using System.Xml;

namespace RenveLix
{
    internal static class XmlExtensions
    {
        public static string ToXml(this object obj)
        {
            System.Xml.Serialization.XmlSerializerNamespaces ns = new System.Xml.Serialization.XmlSerializerNamespaces();
            ns.Add("","");
            System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(obj.GetType());
            StringWriter stringWriter = new StringWriter();
            // Because the output is written to a StringWriter, the XML declaration names utf-16 as
            // the encoding.
            serializer.Serialize(stringWriter, obj, ns);
            return stringWriter.GetStringBuilder().ToString();
        }
    }
}
