/*
 * Gives the host string, file, zip and XML-deserialisation helpers built on one AES-GCM scheme:
 * Crypte and Decrypte turn the UTF-8 key or password into a 256-bit key with SHA-256, and frame
 * the data as nonce, then tag, then ciphertext. Each public method runs its work through Essaie,
 * which catches exceptions. On failure the method returns an empty string, false or nothing, and
 * keeps the exception message for getDernierMessageErreur. File methods read the whole source into
 * memory and write the destination only after the transformation succeeds. The zip methods build
 * or read the archive in a MemoryStream and encrypt or decrypt it as one block with the instance
 * key.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Text;
using System.Xml;

namespace MeldeTor.WDL
{
    public class ACDWDUtil
    {
        // Crypted data: nonce, then tag, then the AES-GCM ciphertext.
        private const int NONCE = 12;
        /// <summary>
        /// Each crypted block is 28 bytes longer than its plaintext, 12 for the nonce and 16 for
        /// this tag: the 5 UTF-8 bytes of texte give 33 bytes, which are 44 Base64 characters.
        /// </summary>
        private const int TAG = 16;

        /// <summary>
        /// Key for the BRIDATO and zip methods, while the WDF methods use their password argument
        /// instead.
        /// </summary>
        private readonly string m_sCle;
        /// <summary>
        /// Starts empty and only a failure overwrites it, so after a success it still holds the
        /// message from the previous failure.
        /// </summary>
        private string m_sDernierMessageErreur = "";

        public ACDWDUtil(string psCle)
        {
            m_sCle = psCle;
        }

        public string BRIDATOCrypte(string psChaine)
        {
            // Base64 turns the binary output into a string, and because each call uses a new nonce
            // the same text gives a different result every time.
            return Essaie(() => Convert.ToBase64String(Crypte(Encoding.UTF8.GetBytes(psChaine), m_sCle)), "");
        }

        public string BRIDATODecrypte(string psChaineCrypte)
        {
            // Returns an empty string on invalid Base64, a wrong key, altered data, or input that
            // decodes to fewer than 28 bytes.
            return Essaie(() => Encoding.UTF8.GetString(Decrypte(Convert.FromBase64String(psChaineCrypte), m_sCle)), "");
        }

        public bool BRIDATOGedCrypte(string psCheminDuFichierACrypter, string psCheminDUFichierCrypte)
        {
            return Transforme(psCheminDuFichierACrypter, psCheminDUFichierCrypte, tabOctets => Crypte(tabOctets, m_sCle));
        }

        public bool BRIDATOGedDecrypte(string psCheminDuFichierADeCrypter, string psCheminDUFichierDecrypte)
        {
            return Transforme(psCheminDuFichierADeCrypter, psCheminDUFichierDecrypte, tabOctets => Decrypte(tabOctets, m_sCle));
        }

        /// <summary>
        /// Same format as BRIDATOGedCrypte but keyed by psPass, so a WDF file decrypts only with
        /// that password, whatever key the instance holds.
        /// </summary>
        public bool WDFCrypte(string psCheminDuFichierACrypter, string psCheminDUFichierCrypte, string psPass)
        {
            return Transforme(psCheminDuFichierACrypter, psCheminDUFichierCrypte, tabOctets => Crypte(tabOctets, psPass));
        }

        public bool WDFDecrypte(string psCheminDuFichierADeCrypter, string psCheminDuFichierDeCrypter, string psPass)
        {
            return Transforme(psCheminDuFichierADeCrypter, psCheminDuFichierDeCrypter, tabOctets => Decrypte(tabOctets, psPass));
        }

        public bool WDCompress(string psFichierACompresser, string psFichierCompresser)
        {
            return Transforme(psFichierACompresser, psFichierCompresser, tabOctets =>
            {
                MemoryStream flux = new MemoryStream();
                // Disposing the GZipStream before ToArray writes the final block and trailer, and
                // MemoryStream.ToArray still works after the gzip has closed the stream.
                using (GZipStream gzip = new GZipStream(flux, CompressionMode.Compress))
                    gzip.Write(tabOctets);
                return flux.ToArray();
            });
        }

        public bool WDDecompress(string psFichierADecompresser, string psFichierDecompresse)
        {
            return Transforme(psFichierADecompresser, psFichierDecompresse, tabOctets =>
            {
                MemoryStream flux = new MemoryStream();
                // Input that is not gzip data throws here, and WDDecompress returns false.
                using (GZipStream gzip = new GZipStream(new MemoryStream(tabOctets), CompressionMode.Decompress))
                    gzip.CopyTo(flux);
                return flux.ToArray();
            });
        }

        public bool BRIDATOZipCrypteDocumentGed(string fichierACrypter, string fichierDeSortie)
        {
            return EcritCrypte(fichierDeSortie, flux =>
            {
                // The archive is disposed, which writes its central directory, before EcritCrypte
                // copies the stream. The single entry is named by the file name only, without its
                // directory.
                using (ZipArchive zip = new ZipArchive(flux, ZipArchiveMode.Create))
                    zip.CreateEntryFromFile(fichierACrypter, Path.GetFileName(fichierACrypter));
            });
        }

        public bool BRIDATODecrypteDezipDocumentGed(string fichierADecrypter, string fichierDecrypte)
        {
            return Essaie(() =>
            {
                using (ZipArchive zip = new ZipArchive(FluxDecrypte(fichierADecrypter)))
                    zip.Entries[0].ExtractToFile(fichierDecrypte, true);
                return true;
            }, false);
        }

        public bool BRIDATOZipCrypteRepertoireGed(string repertoireACrypter, string fichierDeSortie)
        {
            // Entries keep their paths relative to repertoireACrypter, so subdirectories come back
            // on extraction.
            return EcritCrypte(fichierDeSortie, flux => ZipFile.CreateFromDirectory(repertoireACrypter, flux));
        }

        public bool BRIDATODeZipDeCrypteRepertoireGed(string fichierADecrypter, string repertoireDeSortie)
        {
            return Essaie(() =>
            {
                // Creates repertoireDeSortie if needed and overwrites files that already exist
                // there.
                ZipFile.ExtractToDirectory(FluxDecrypte(fichierADecrypter), repertoireDeSortie, true);
                return true;
            }, false);
        }

        public void WDDeserialise(object pVariable, string psBuffer)
        {
            WDDeserialise(pVariable, psBuffer, false);
        }

        // psBuffer is XML text, or with pbinaire the Base64 of .NET's binary XML.
        public void WDDeserialise(object pVariable, string psBuffer, bool pbinaire)
        {
            Essaie(() =>
            {
                // The runtime type of pVariable chooses the serializer contract. A null pVariable
                // throws here and is reported as a failure.
                Type type = pVariable.GetType();
                object valeur;
                // XmlDictionaryReaderQuotas.Max lifts the size limits of the binary reader.
                // Invalid Base64 or XML throws before any member of pVariable changes.
                using (XmlReader lecteur = pbinaire
                    ? XmlDictionaryReader.CreateBinaryReader(Convert.FromBase64String(psBuffer), XmlDictionaryReaderQuotas.Max)
                    : XmlReader.Create(new StringReader(psBuffer)))
                    valeur = new DataContractSerializer(type).ReadObject(lecteur);
                // The caller's object cannot be replaced, so its public fields and then its
                // writable public properties are copied from the deserialized object, and private
                // members are not copied.
                foreach (FieldInfo champ in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
                    champ.SetValue(pVariable, champ.GetValue(valeur));
                foreach (PropertyInfo propriete in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
                    if (propriete.CanWrite)
                        propriete.SetValue(pVariable, propriete.GetValue(valeur));
                return true;
            }, false);
        }

        public string getDernierMessageErreur()
        {
            return m_sDernierMessageErreur;
        }

        // A failure returns pEchec and keeps the exception's message for getDernierMessageErreur.
        private T Essaie<T>(Func<T> pTraitement, T pEchec)
        {
            try
            {
                return pTraitement();
            }
            catch (Exception e)
            {
                // Only the message is kept, and the exception's type is lost.
                m_sDernierMessageErreur = e.Message;
                return pEchec;
            }
        }

        private bool Transforme(string psSource, string psDestination, Func<byte[], byte[]> pTransformation)
        {
            return Essaie(() =>
            {
                // The destination is written only after the whole transformation returns, so a
                // failed decryption leaves no output file. On success an existing destination is
                // overwritten.
                File.WriteAllBytes(psDestination, pTransformation(File.ReadAllBytes(psSource)));
                return true;
            }, false);
        }

        // Writes what pEcriture puts in a stream to psFichier, encrypted with the key.
        private bool EcritCrypte(string psFichier, Action<Stream> pEcriture)
        {
            return Essaie(() =>
            {
                MemoryStream flux = new MemoryStream();
                // pEcriture must finish writing to the stream before ToArray, and the unencrypted
                // bytes stay in memory only.
                pEcriture(flux);
                File.WriteAllBytes(psFichier, Crypte(flux.ToArray(), m_sCle));
                return true;
            }, false);
        }

        private Stream FluxDecrypte(string psFichier)
        {
            // The whole file is decrypted before any zip is read, so a wrong key fails before
            // anything is extracted.
            return new MemoryStream(Decrypte(File.ReadAllBytes(psFichier), m_sCle));
        }

        private static byte[] Crypte(byte[] tabOctets, string psCle)
        {
            byte[] tabCrypte = new byte[NONCE + TAG + tabOctets.Length];
            // A new random nonce on each call keeps AES-GCM from using the same nonce twice with
            // one key.
            RandomNumberGenerator.Fill(tabCrypte.AsSpan(0, NONCE));
            // Hashing turns a key string of any length into the 32 bytes of an AES-256 key.
            using (AesGcm aes = new AesGcm(SHA256.HashData(Encoding.UTF8.GetBytes(psCle)), TAG))
                aes.Encrypt(tabCrypte.AsSpan(0, NONCE), tabOctets, tabCrypte.AsSpan(NONCE + TAG), tabCrypte.AsSpan(NONCE, TAG));
            return tabCrypte;
        }

        // A wrong key or password fails the tag check and throws.
        private static byte[] Decrypte(byte[] tabCrypte, string psCle)
        {
            // Input under 28 bytes gives a negative length and throws before any decryption.
            byte[] tabOctets = new byte[tabCrypte.Length - NONCE - TAG];
            // The tag check covers the whole ciphertext, so altered bytes throw just as a wrong
            // key does, and tabOctets is never returned.
            using (AesGcm aes = new AesGcm(SHA256.HashData(Encoding.UTF8.GetBytes(psCle)), TAG))
                aes.Decrypt(tabCrypte.AsSpan(0, NONCE), tabCrypte.AsSpan(NONCE + TAG), tabCrypte.AsSpan(NONCE, TAG), tabOctets);
            return tabOctets;
        }
    }
}
