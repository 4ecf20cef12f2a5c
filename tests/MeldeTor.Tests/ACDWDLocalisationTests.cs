/*
 * Checks that getxml wraps the type and the string in one localisation element, with the
 * characters < and & escaped and read back intact, and that both ref arguments come back
 * unchanged.
 */
using System.Xml;
using Xunit;

namespace MeldeTor.Tests
{
    public class ACDWDLocalisationTests
    {
        [Fact]
        public void getxml_DonneLeTypeEtLaChaineEnXml()
        {
            int nType = 2;
            string sCrypte = "a<b & c";
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.LoadXml(WL.ACDWDLocalisation.getxml(ref nType, ref sCrypte));

            Assert.Equal("localisation", xmlDocument.DocumentElement.Name);
            Assert.Equal("2", xmlDocument.DocumentElement.GetAttribute("type"));
            Assert.Equal("a<b & c", xmlDocument.DocumentElement.InnerText);
            Assert.Equal(2, nType);
            Assert.Equal("a<b & c", sCrypte);
        }
    }
}
