/*
 * Runs each crypt, compress or zip method against its inverse with the key cle and checks that the
 * content comes back, then checks how failures set getDernierMessageErreur. xUnit builds a new
 * instance for every test, so each test gets its own temporary directory, which Dispose deletes
 * with its contents. Fichier turns a name into a path in that directory and, when it is given
 * content, writes that content first, so a call with no content only names an output file.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Xml;
using Xunit;

namespace MeldeTor.Tests
{
    /// <summary>
    /// DataContractSerializer handles this type without attributes through its public members, and
    /// the deserialisation test checks that both the field and the property are copied back.
    /// </summary>
    public class Personne
    {
        public string Nom;
        public int Age { get; set; }
    }

    public class ACDWDUtilTests : IDisposable
    {
        private readonly string m_sRepertoire = Directory.CreateTempSubdirectory().FullName;
        private readonly WL.ACDWDUtil m_Util = new WL.ACDWDUtil("cle");

        public void Dispose()
        {
            Directory.Delete(m_sRepertoire, true);
        }

        private string Fichier(string psNom, string psContenu = null)
        {
            string sChemin = Path.Combine(m_sRepertoire, psNom);
            if (psContenu != null)
                File.WriteAllText(sChemin, psContenu);
            return sChemin;
        }

        [Fact]
        public void BRIDATOCrypte_PuisBRIDATODecrypte_RendLeTexte()
        {
            string sCrypte = m_Util.BRIDATOCrypte("texte é");

            // The output differs from the plaintext, and a second instance with the same key can
            // decrypt it, so the key is all the two need to share.
            Assert.NotEqual("texte é", sCrypte);
            Assert.Equal("texte é", new WL.ACDWDUtil("cle").BRIDATODecrypte(sCrypte));
        }

        [Fact]
        public void BRIDATOGedCrypte_PuisBRIDATOGedDecrypte_RendLeFichier()
        {
            Assert.True(m_Util.BRIDATOGedCrypte(Fichier("a.txt", "contenu"), Fichier("a.ged")));
            // Fichier without content only builds the path, so this reads the encrypted file.
            Assert.NotEqual("contenu", File.ReadAllText(Fichier("a.ged")));
            Assert.True(m_Util.BRIDATOGedDecrypte(Fichier("a.ged"), Fichier("b.txt")));
            Assert.Equal("contenu", File.ReadAllText(Fichier("b.txt")));
        }

        [Fact]
        public void WDFCrypte_PuisWDFDecrypte_RendLeFichierEtLeMotDePasse()
        {
            string sPass = "secret";
            Assert.True(m_Util.WDFCrypte(Fichier("a.txt", "contenu"), Fichier("a.wdf"), ref sPass));
            // The call leaves the password argument as it was.
            Assert.Equal("secret", sPass);
            Assert.NotEqual("contenu", File.ReadAllText(Fichier("a.wdf")));
            // The WDF file was encrypted with the password secret, not the instance key cle, so
            // the GED method fails the tag check and returns false.
            Assert.False(m_Util.BRIDATOGedDecrypte(Fichier("a.wdf"), Fichier("b.txt")));
            Assert.True(m_Util.WDFDecrypte(Fichier("a.wdf"), Fichier("b.txt"), ref sPass));
            Assert.Equal("contenu", File.ReadAllText(Fichier("b.txt")));
        }

        [Fact]
        public void WDCompress_PuisWDDecompress_RendLeFichier()
        {
            Assert.True(m_Util.WDCompress(Fichier("a.txt", new string('x', 1000)), Fichier("a.gz")));
            // A thousand identical characters compress to fewer than a thousand bytes, which shows
            // the output is gzip-compressed.
            Assert.True(new FileInfo(Fichier("a.gz")).Length < 1000);
            Assert.True(m_Util.WDDecompress(Fichier("a.gz"), Fichier("b.txt")));
            Assert.Equal(new string('x', 1000), File.ReadAllText(Fichier("b.txt")));
        }

        [Fact]
        public void BRIDATOZipCrypteDocumentGed_PuisBRIDATODecrypteDezipDocumentGed_RendLeDocument()
        {
            Assert.True(m_Util.BRIDATOZipCrypteDocumentGed(Fichier("doc.txt", "document"), Fichier("doc.zip")));
            // An unencrypted zip stores the entry name doc.txt as plain bytes, so its absence
            // shows the archive was encrypted.
            Assert.DoesNotContain("doc.txt", File.ReadAllText(Fichier("doc.zip")));
            Assert.True(m_Util.BRIDATODecrypteDezipDocumentGed(Fichier("doc.zip"), Fichier("copie.txt")));
            Assert.Equal("document", File.ReadAllText(Fichier("copie.txt")));
        }

        [Fact]
        public void BRIDATOZipCrypteRepertoireGed_PuisBRIDATODeZipDeCrypteRepertoireGed_RendLArborescence()
        {
            Directory.CreateDirectory(Fichier("rep/sous"));
            File.WriteAllText(Fichier("rep/a.txt"), "a");
            File.WriteAllText(Fichier("rep/sous/b.txt"), "b");

            Assert.True(m_Util.BRIDATOZipCrypteRepertoireGed(Fichier("rep"), Fichier("rep.zip")));
            Assert.DoesNotContain("a.txt", File.ReadAllText(Fichier("rep.zip")));
            // The output directory does not exist yet, and the checks below show that the
            // subdirectory sous is rebuilt.
            Assert.True(m_Util.BRIDATODeZipDeCrypteRepertoireGed(Fichier("rep.zip"), Fichier("copie")));
            Assert.Equal("a", File.ReadAllText(Fichier("copie/a.txt")));
            Assert.Equal("b", File.ReadAllText(Fichier("copie/sous/b.txt")));
        }

        /// <summary>
        /// Covers both input forms: XML text, and the Base64 of binary XML.
        /// </summary>
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void WDDeserialise_RemplitLObjet(bool bBinaire)
        {
            MemoryStream flux = new MemoryStream();
            using (XmlDictionaryWriter ecrivain = bBinaire ? XmlDictionaryWriter.CreateBinaryWriter(flux) : XmlDictionaryWriter.CreateTextWriter(flux))
                new DataContractSerializer(typeof(Personne)).WriteObject(ecrivain, new Personne { Nom = "Anne", Age = 41 });
            // Binary XML is Base64-encoded because the method takes a string.
            string sBuffer = bBinaire ? Convert.ToBase64String(flux.ToArray()) : System.Text.Encoding.UTF8.GetString(flux.ToArray());
            Personne personne = new Personne();

            if (bBinaire)
                m_Util.WDDeserialise(personne, sBuffer, true);
            else
                m_Util.WDDeserialise(personne, sBuffer);

            Assert.Equal("Anne", personne.Nom);
            Assert.Equal(41, personne.Age);
        }

        [Fact]
        public void Echecs_RendentFauxOuVideEtGardentLeMessage()
        {
            // A new instance has no message yet.
            Assert.Equal("", m_Util.getDernierMessageErreur());

            WL.ACDWDUtil autre = new WL.ACDWDUtil("autre");
            // Text crypted with cle fails under the key autre, giving an empty string and setting
            // a message.
            Assert.Equal("", autre.BRIDATODecrypte(m_Util.BRIDATOCrypte("texte")));
            Assert.NotEqual("", autre.getDernierMessageErreur());

            string sPass = "secret";
            // The WDF methods use the password and not the instance key, so the next decryption
            // differs from this one only by its password.
            autre.WDFCrypte(Fichier("a.txt", "contenu"), Fichier("a.wdf"), ref sPass);
            sPass = "faux";
            Assert.False(m_Util.WDFDecrypte(Fichier("a.wdf"), Fichier("b.txt"), ref sPass));
            Assert.NotEqual("", m_Util.getDernierMessageErreur());
            // The output file is absent because Transforme writes only after the decryption has
            // succeeded.
            Assert.False(File.Exists(Fichier("b.txt")));

            Assert.False(m_Util.BRIDATOGedCrypte(Fichier("absent.txt"), Fichier("c.ged")));
            // The exception message for a missing file names its path.
            Assert.Contains("absent.txt", m_Util.getDernierMessageErreur());

            // A fresh instance ensures that the message checked below comes from this call.
            WL.ACDWDUtil util = new WL.ACDWDUtil("cle");
            Personne personne = new Personne { Nom = "Anne" };
            util.WDDeserialise(personne, "<pas du xml");
            // Invalid XML throws before any member is copied, so personne keeps its value.
            Assert.Equal("Anne", personne.Nom);
            Assert.NotEqual("", util.getDernierMessageErreur());
        }
    }
}
