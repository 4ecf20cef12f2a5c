/*
 * Wraps an instance of a class loaded from MeldeTor.WDL, exposing string and file encryption, file
 * compression, deserialisation and a last-error message. Every method follows the same sequence on
 * the shared CClasseWDL: PrepareAppel, then AddParam for each argument in declared order, then
 * AppelMethodeInstance by method name, then reading ref arguments and the return value. Because
 * staged arguments and results are held by CClasseWDL rather than by this object, these steps must
 * run in this order within one call. In this class, the second argument to AppelMethodeInstance is
 * 1 for each method that reads a return value and 0 for the two void ones.
 */
using System;
using System.Runtime.InteropServices;

namespace WL
{
	[ComVisible(false)]
	public class ACDWDUtil : WDClasse
	{
		/// <summary>
		/// Identifier shared by all instances, set once by the static constructor and passed to
		/// AlloueInstance.
		/// </summary>
		protected internal static int m_nIdentifier = -1;
		protected internal CClasseWDL m_clClasseWDL = new CClasseWDL();
		static ACDWDUtil() 
		{ 
			m_nIdentifier = CClasseWDL.nInitWDL("", "MeldeTor.WDL", 0, -1);
		} 
		/// <summary>
		/// Allocates nothing and ignores clWDL, although the field initializer still gives
		/// m_clClasseWDL a new CClasseWDL.
		/// </summary>
		protected internal ACDWDUtil(CClasseWDL clWDL) {} 
		public ACDWDUtil(string psCle)
		{
			CClasseWDL.PrepareAppel(); 
			// psCle is staged before AlloueInstance, so it is the single argument passed with the
			// instance allocation.
			CClasseWDL.AddParam(psCle); 
			m_clClasseWDL.AlloueInstance(m_nIdentifier, "ACDWDUtil"); 
		} 
		public string BRIDATODecrypte(string psChaineCrypte)
		{
			CClasseWDL.PrepareAppel(); 
			CClasseWDL.AddParam(psChaineCrypte); 
			m_clClasseWDL.AppelMethodeInstance("BRIDATODecrypte", 1); 
			// The returned object is converted to string with Convert.ChangeType before the cast.
			object __WD_retour = CClasseWDL.pGetReturnedValue(typeof(string)); 
			return (string)System.Convert.ChangeType(__WD_retour, typeof(string)); 
		}
		public string BRIDATOCrypte(string psChaine)
		{
			CClasseWDL.PrepareAppel(); 
			CClasseWDL.AddParam(psChaine); 
			m_clClasseWDL.AppelMethodeInstance("BRIDATOCrypte", 1); 
			object __WD_retour = CClasseWDL.pGetReturnedValue(typeof(string)); 
			return (string)System.Convert.ChangeType(__WD_retour, typeof(string)); 
		}
		/// <summary>
		/// Takes a source and a destination file path and returns the bool result of the call.
		/// </summary>
		public bool BRIDATOGedCrypte(string psCheminDuFichierACrypter, string psCheminDUFichierCrypte)
		{
			CClasseWDL.PrepareAppel(); 
			CClasseWDL.AddParam(psCheminDuFichierACrypter); 
			CClasseWDL.AddParam(psCheminDUFichierCrypte); 
			m_clClasseWDL.AppelMethodeInstance("BRIDATOGedCrypte", 1); 
			object __WD_retour = CClasseWDL.pGetReturnedValue(typeof(bool)); 
			return (bool)System.Convert.ChangeType(__WD_retour, typeof(bool)); 
		}
		public bool BRIDATOGedDecrypte(string psCheminDuFichierADeCrypter, string psCheminDUFichierDecrypte)
		{
			CClasseWDL.PrepareAppel(); 
			CClasseWDL.AddParam(psCheminDuFichierADeCrypter); 
			CClasseWDL.AddParam(psCheminDUFichierDecrypte); 
			m_clClasseWDL.AppelMethodeInstance("BRIDATOGedDecrypte", 1); 
			object __WD_retour = CClasseWDL.pGetReturnedValue(typeof(bool)); 
			return (bool)System.Convert.ChangeType(__WD_retour, typeof(bool)); 
		}
		public bool WDFCrypte(string psCheminDuFichierACrypter, string psCheminDUFichierCrypte, ref string psPass)
		{
			CClasseWDL.PrepareAppel(); 
			CClasseWDL.AddParam(psCheminDuFichierACrypter); 
			CClasseWDL.AddParam(psCheminDUFichierCrypte); 
			CClasseWDL.AddParam(psPass); 
			m_clClasseWDL.AppelMethodeInstance("WDFCrypte", 1); 
			// psPass was the third argument added, so position 2 is read back into the caller's
			// ref string after the call.
			psPass = (string)CClasseWDL.pGetParam(2); 
			object __WD_retour = CClasseWDL.pGetReturnedValue(typeof(bool)); 
			return (bool)System.Convert.ChangeType(__WD_retour, typeof(bool)); 
		}
		public bool WDFDecrypte(string psCheminDuFichierADeCrypter, string psCheminDuFichierDeCrypter, ref string psPass)
		{
			CClasseWDL.PrepareAppel(); 
			CClasseWDL.AddParam(psCheminDuFichierADeCrypter); 
			CClasseWDL.AddParam(psCheminDuFichierDeCrypter); 
			CClasseWDL.AddParam(psPass); 
			m_clClasseWDL.AppelMethodeInstance("WDFDecrypte", 1); 
			// As in WDFCrypte, psPass is read back from position 2.
			psPass = (string)CClasseWDL.pGetParam(2); 
			object __WD_retour = CClasseWDL.pGetReturnedValue(typeof(bool)); 
			return (bool)System.Convert.ChangeType(__WD_retour, typeof(bool)); 
		}
		public bool WDDecompress(string psFichierADecompresser, string psFichierDecompresse)
		{
			CClasseWDL.PrepareAppel(); 
			CClasseWDL.AddParam(psFichierADecompresser); 
			CClasseWDL.AddParam(psFichierDecompresse); 
			m_clClasseWDL.AppelMethodeInstance("WDDecompress", 1); 
			object __WD_retour = CClasseWDL.pGetReturnedValue(typeof(bool)); 
			return (bool)System.Convert.ChangeType(__WD_retour, typeof(bool)); 
		}
		/// <summary>
		/// Void, so the flag is 0 and no return value is read.
		/// </summary>
		public void WDDeserialise(object pVariable, string psBuffer)
		{
			CClasseWDL.PrepareAppel(); 
			CClasseWDL.AddParam(pVariable); 
			CClasseWDL.AddParam(psBuffer); 
			m_clClasseWDL.AppelMethodeInstance("WDDeserialise", 0); 
		}
		/// <summary>
		/// Same as the two-argument overload, except that pbinaire is staged as a third argument.
		/// </summary>
		public void WDDeserialise(object pVariable, string psBuffer, bool pbinaire)
		{
			CClasseWDL.PrepareAppel(); 
			CClasseWDL.AddParam(pVariable); 
			CClasseWDL.AddParam(psBuffer); 
			CClasseWDL.AddParam(pbinaire); 
			m_clClasseWDL.AppelMethodeInstance("WDDeserialise", 0); 
		}
		public string getDernierMessageErreur()
		{
			CClasseWDL.PrepareAppel(); 
			// No arguments are staged; only the returned string is read.
			m_clClasseWDL.AppelMethodeInstance("getDernierMessageErreur", 1); 
			object __WD_retour = CClasseWDL.pGetReturnedValue(typeof(string)); 
			return (string)System.Convert.ChangeType(__WD_retour, typeof(string)); 
		}
		public bool WDCompress(string psFichierACompresser, string psFichierCompresser)
		{
			CClasseWDL.PrepareAppel(); 
			CClasseWDL.AddParam(psFichierACompresser); 
			CClasseWDL.AddParam(psFichierCompresser); 
			// The returned object is converted to bool with Convert.ChangeType before the cast.
			m_clClasseWDL.AppelMethodeInstance("WDCompress", 1); 
			object __WD_retour = CClasseWDL.pGetReturnedValue(typeof(bool)); 
			return (bool)System.Convert.ChangeType(__WD_retour, typeof(bool)); 
		}
	} 
}
