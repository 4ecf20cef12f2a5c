// * WinDev: Do not remove the comments that start with //<WD

using WLangage.Runtime;

namespace WL
{
    [System.Runtime.InteropServices.ComVisible(false)]
    internal class MeldeTorContexte
    {
        private static object CreeACDWDLocalisation(LiaisonInstance liaison)
        {
            return new ACDWDLocalisation(liaison);
        }

        private static object CreeACDWDUtil(LiaisonInstance liaison)
        {
            return new ACDWDUtil(liaison);
        }

        internal static void InitContexte()
        {
            // The value -1 marks an uninitialised context, so the library is loaded and the
            // factories declared only on the first call from either class's static constructor.
            if (m_nContexte == -1)
            {
                m_nContexte = LiaisonInstance.nInitWDL("", "MeldeTor.WDL", 0, -1);
                // These strings must match the names each class passes to AlloueInstance.
                LiaisonInstance.DeclareFactory(m_nContexte, "ACDWDLocalisation", new Factory(CreeACDWDLocalisation));
                LiaisonInstance.DeclareFactory(m_nContexte, "ACDWDUtil", new Factory(CreeACDWDUtil));
            }
        }
        /// <summary>
        /// Set by the type initializer before InitContexte can first run, so the -1 check sees it.
        /// </summary>
        internal static int m_nContexte = -1;
    }
}
