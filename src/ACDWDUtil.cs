// * WinDev: Do not remove the comments that start with //<WD

using WLangage.Runtime;

namespace WL
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ACDWDUtil
    {
        /// <summary>
        /// Runtime-side instance that every method below calls through; it stays null after the
        /// InternalConstructor overload, so instance methods need one of the other two
        /// constructors.
        /// </summary>
        protected internal LiaisonInstance m_LiaisonInstance;

        /// <summary>
        /// Guarantees that InitContexte has loaded the library and declared this class's factory
        /// before the first instance is built or any member is used.
        /// </summary>
        static ACDWDUtil()
        {
            MeldeTorContexte.InitContexte();
        }

        protected internal ACDWDUtil(InternalConstructor p)
        {
        }

        /// <summary>
        /// The factory in MeldeTorContexte uses this to wrap an instance the runtime already holds,
        /// without allocating a new one.
        /// </summary>
        protected internal ACDWDUtil(LiaisonInstance p)
        {
            m_LiaisonInstance = p;
        }

        /// <summary>
        /// The runtime allocates the instance under the name "ACDWDUtil", which must match the name
        /// declared in MeldeTorContexte.InitContexte.
        /// </summary>
        public ACDWDUtil(string psCle)
        {
            // Every wrapper follows the same order: PrepareAppel, then one AddParam per argument
            // in declaration order, then the call. Here, psCle is queued before AlloueInstance so
            // that it goes with this allocation.
            LiaisonInstance.PrepareAppel();
            LiaisonInstance.AddParam(psCle);
            m_LiaisonInstance = LiaisonInstance.AlloueInstance(MeldeTorContexte.m_nContexte, "ACDWDUtil", this);
        }

        public string BRIDATODecrypte(string psChaineCrypte)
        {
            LiaisonInstance.PrepareAppel();
            LiaisonInstance.AddParam(psChaineCrypte);
            // Methods are dispatched by their name string, so this string must match the
            // runtime-side method. The trailing 1 appears on every call whose return value is read
            // afterwards, and 0 on the void WDDeserialise calls.
            m_LiaisonInstance.AppelMethodeInstance("BRIDATODecrypte", 1);
            object r = LiaisonInstance.pGetReturnedValue(typeof(string));
            // For a string target, Convert.ChangeType returns null when the runtime returns null,
            // rather than throwing.
            return (string)System.Convert.ChangeType(r, typeof (string));
        }

        public string BRIDATOCrypte(string psChaine)
        {
            LiaisonInstance.PrepareAppel();
            LiaisonInstance.AddParam(psChaine);
            m_LiaisonInstance.AppelMethodeInstance("BRIDATOCrypte", 1);
            object r = LiaisonInstance.pGetReturnedValue(typeof(string));
            return (string)System.Convert.ChangeType(r, typeof (string));
        }

        public bool BRIDATOGedCrypte(string psCheminDuFichierACrypter, string psCheminDUFichierCrypte)
        {
            LiaisonInstance.PrepareAppel();
            LiaisonInstance.AddParam(psCheminDuFichierACrypter);
            LiaisonInstance.AddParam(psCheminDUFichierCrypte);
            m_LiaisonInstance.AppelMethodeInstance("BRIDATOGedCrypte", 1);
            object r = LiaisonInstance.pGetReturnedValue(typeof(bool));
            // For a bool target, Convert.ChangeType throws InvalidCastException on a null result,
            // and it converts other IConvertible values such as the string "True".
            return (bool)System.Convert.ChangeType(r, typeof (bool));
        }

        public bool BRIDATOGedDecrypte(string psCheminDuFichierADeCrypter, string psCheminDUFichierDecrypte)
        {
            LiaisonInstance.PrepareAppel();
            LiaisonInstance.AddParam(psCheminDuFichierADeCrypter);
            LiaisonInstance.AddParam(psCheminDUFichierDecrypte);
            m_LiaisonInstance.AppelMethodeInstance("BRIDATOGedDecrypte", 1);
            object r = LiaisonInstance.pGetReturnedValue(typeof(bool));
            return (bool)System.Convert.ChangeType(r, typeof (bool));
        }

        public bool WDFCrypte(string psCheminDuFichierACrypter, string psCheminDUFichierCrypte, ref string psPass)
        {
            LiaisonInstance.PrepareAppel();
            LiaisonInstance.AddParam(psCheminDuFichierACrypter);
            LiaisonInstance.AddParam(psCheminDUFichierCrypte);
            LiaisonInstance.AddParam(psPass);
            m_LiaisonInstance.AppelMethodeInstance("WDFCrypte", 1);

            // psPass was the third argument added, so it is read back at index 2. The two paths
            // are passed by value and are not read back.
            psPass = (string)LiaisonInstance.pGetParam(2);
            object r = LiaisonInstance.pGetReturnedValue(typeof(bool));
            return (bool)System.Convert.ChangeType(r, typeof (bool));
        }

        public bool WDFDecrypte(string psCheminDuFichierADeCrypter, string psCheminDuFichierDeCrypter, ref string psPass)
        {
            LiaisonInstance.PrepareAppel();
            LiaisonInstance.AddParam(psCheminDuFichierADeCrypter);
            LiaisonInstance.AddParam(psCheminDuFichierDeCrypter);
            LiaisonInstance.AddParam(psPass);
            m_LiaisonInstance.AppelMethodeInstance("WDFDecrypte", 1);

            // This uses the same read-back as WDFCrypte: index 2 is psPass, so any value the
            // runtime leaves there replaces the caller's string.
            psPass = (string)LiaisonInstance.pGetParam(2);
            object r = LiaisonInstance.pGetReturnedValue(typeof(bool));
            return (bool)System.Convert.ChangeType(r, typeof (bool));
        }

        public bool WDDecompress(string psFichierADecompresser, string psFichierDecompresse)
        {
            LiaisonInstance.PrepareAppel();
            LiaisonInstance.AddParam(psFichierADecompresser);
            // The source path comes first and the destination second, because the AddParam order
            // sets the order in which the runtime receives them; WDCompress keeps the same order.
            LiaisonInstance.AddParam(psFichierDecompresse);
            m_LiaisonInstance.AppelMethodeInstance("WDDecompress", 1);
            object r = LiaisonInstance.pGetReturnedValue(typeof(bool));
            return (bool)System.Convert.ChangeType(r, typeof (bool));
        }

        public void WDDeserialise(object pVariable, string psBuffer)
        {
            LiaisonInstance.PrepareAppel();
            LiaisonInstance.AddParam(pVariable);
            LiaisonInstance.AddParam(psBuffer);
            // Passes 0 as the trailing argument and reads back neither a return value nor any
            // parameter.
            m_LiaisonInstance.AppelMethodeInstance("WDDeserialise", 0);
        }

        public void WDDeserialise(object pVariable, string psBuffer, bool pbinaire)
        {
            LiaisonInstance.PrepareAppel();
            LiaisonInstance.AddParam(pVariable);
            LiaisonInstance.AddParam(psBuffer);
            LiaisonInstance.AddParam(pbinaire);
            // Identical to the two-argument overload except that pbinaire is queued third; both
            // overloads reach the runtime under the single name "WDDeserialise".
            m_LiaisonInstance.AppelMethodeInstance("WDDeserialise", 0);
        }

        public string getDernierMessageErreur()
        {
            // Takes no arguments but still calls PrepareAppel before dispatching, as every other
            // wrapper does.
            LiaisonInstance.PrepareAppel();
            m_LiaisonInstance.AppelMethodeInstance("getDernierMessageErreur", 1);
            object r = LiaisonInstance.pGetReturnedValue(typeof(string));
            return (string)System.Convert.ChangeType(r, typeof (string));
        }

        public bool WDCompress(string psFichierACompresser, string psFichierCompresser)
        {
            LiaisonInstance.PrepareAppel();
            LiaisonInstance.AddParam(psFichierACompresser);
            LiaisonInstance.AddParam(psFichierCompresser);
            m_LiaisonInstance.AppelMethodeInstance("WDCompress", 1);
            object r = LiaisonInstance.pGetReturnedValue(typeof(bool));
            return (bool)System.Convert.ChangeType(r, typeof (bool));
        }

        public bool BRIDATOZipCrypteDocumentGed(string fichierACrypter, string fichierDeSortie)
        {
            LiaisonInstance.PrepareAppel();
            LiaisonInstance.AddParam(fichierACrypter);
            LiaisonInstance.AddParam(fichierDeSortie);
            // Both paths pass through unchanged; the wrapper validates nothing and returns the
            // runtime's result converted to bool.
            m_LiaisonInstance.AppelMethodeInstance("BRIDATOZipCrypteDocumentGed", 1);
            object r = LiaisonInstance.pGetReturnedValue(typeof(bool));
            return (bool)System.Convert.ChangeType(r, typeof (bool));
        }

        public bool BRIDATOZipCrypteRepertoireGed(string repertoireACrypter, string fichierDeSortie)
        {
            LiaisonInstance.PrepareAppel();
            LiaisonInstance.AddParam(repertoireACrypter);
            LiaisonInstance.AddParam(fichierDeSortie);
            m_LiaisonInstance.AppelMethodeInstance("BRIDATOZipCrypteRepertoireGed", 1);
            object r = LiaisonInstance.pGetReturnedValue(typeof(bool));
            return (bool)System.Convert.ChangeType(r, typeof (bool));
        }

        /// <summary>
        /// Reverses the argument kinds of BRIDATOZipCrypteRepertoireGed: here the input is a single
        /// file and the output is a directory.
        /// </summary>
        public bool BRIDATODeZipDeCrypteRepertoireGed(string fichierADecrypter, string repertoireDeSortie)
        {
            LiaisonInstance.PrepareAppel();
            LiaisonInstance.AddParam(fichierADecrypter);
            LiaisonInstance.AddParam(repertoireDeSortie);
            m_LiaisonInstance.AppelMethodeInstance("BRIDATODeZipDeCrypteRepertoireGed", 1);
            object r = LiaisonInstance.pGetReturnedValue(typeof(bool));
            return (bool)System.Convert.ChangeType(r, typeof (bool));
        }

        /// <summary>
        /// Pairs by name with BRIDATOZipCrypteDocumentGed; both take an input file path followed by
        /// an output file path.
        /// </summary>
        public bool BRIDATODecrypteDezipDocumentGed(string fichierADecrypter, string fichierDecrypte)
        {
            LiaisonInstance.PrepareAppel();
            LiaisonInstance.AddParam(fichierADecrypter);
            LiaisonInstance.AddParam(fichierDecrypte);
            m_LiaisonInstance.AppelMethodeInstance("BRIDATODecrypteDezipDocumentGed", 1);
            object r = LiaisonInstance.pGetReturnedValue(typeof(bool));
            return (bool)System.Convert.ChangeType(r, typeof (bool));
        }
    }
}
