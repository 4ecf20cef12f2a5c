/*
 * Wraps a class loaded from MeldeTor.WDL: the static constructor fetches its identifier once, and
 * each call stages arguments on CClasseWDL, invokes, then reads back the ref arguments and the
 * result.
 */
using System;
using System.Runtime.InteropServices;

namespace WL
{
	[ComVisible(false)]
	public class ACDWDLocalisation : WDClasse
	{
		/// <summary>
		/// Shared by every instance; it stays -1 until the static constructor has run.
		/// </summary>
		protected internal static int m_nIdentifier = -1;
		protected internal CClasseWDL m_clClasseWDL = new CClasseWDL();
		static ACDWDLocalisation() 
		{ 
			m_nIdentifier = CClasseWDL.nInitWDL("", "MeldeTor.WDL", 0, -1);
		} 
		protected internal ACDWDLocalisation(CClasseWDL clWDL) {} 
		public ACDWDLocalisation()
		{
			CClasseWDL.PrepareAppel(); 
			m_clClasseWDL.AlloueInstance(m_nIdentifier, "ACDWDLocalisation"); 
		} 
		public static string getxml(ref int itype, ref string scrypt) 
		{
			CClasseWDL.PrepareAppel(); 
			CClasseWDL.AddParam(itype); 
			CClasseWDL.AddParam(scrypt); 
			CClasseWDL.AppelMethodeStatique(m_nIdentifier, 1417486834302140582 /* getxml */, 0x070000, 1); 
			// Ref arguments are read back by the position they were added in: 0 is itype and 1 is
			// scrypt, so the caller sees values written by the call.
			itype = (int)CClasseWDL.pGetParam(0); 
			scrypt = (string)CClasseWDL.pGetParam(1); 
			object __WD_retour = CClasseWDL.pGetReturnedValue(typeof(string)); 
			return (string)System.Convert.ChangeType(__WD_retour, typeof(string)); 
		}
	} 
}
