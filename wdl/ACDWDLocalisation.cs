/*
 * Builds a one-element XML string holding the type as an attribute and the string as text, for the
 * host runtime, which finds getxml by its Identifiant value. The XmlDocument escapes the text, and
 * the number is written with the invariant culture.
 */
using System.Globalization;
using System.Xml;
using WLangage.Runtime;

namespace MeldeTor.WDL
{
    public class ACDWDLocalisation
    {
        [Identifiant(1417486834302140582ul)]
        public static string getxml(int itype, string scrypt)
        {
            XmlDocument xmlDocument = new XmlDocument();
            XmlElement xmlLocalisation = xmlDocument.CreateElement("localisation");
            xmlLocalisation.SetAttribute("type", itype.ToString(CultureInfo.InvariantCulture));
            xmlLocalisation.InnerText = scrypt;
            xmlDocument.AppendChild(xmlLocalisation);
            return xmlDocument.OuterXml;
        }
    }
}
