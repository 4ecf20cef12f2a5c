// * WinDev: Do not remove the comments that start with //<WD

using WLangage.Runtime;

namespace WL
{
    [System.Runtime.InteropServices.ComVisible(false)]
    internal class MeldeTorContexte
    {
        private static object __Create0(LiaisonInstance liaison)
        {
            return new ACDWDLocalisation(liaison);
        }

        private static object __Create1(LiaisonInstance liaison)
        {
            return new ACDWDUtil(liaison);
        }

        internal static void InitContexte()
        {
            // -1 marks an unloaded context. The check keeps the library from loading again when
            // the second wrapper type initializes.
            if (m_nContexte == -1)
            {
                m_nContexte = LiaisonInstance.nInitWDL("", "MeldeTor.WDL", 0, -1);
                // The factories let the runtime wrap its own instances in these classes.
                LiaisonInstance.DeclareFactory(m_nContexte, "ACDWDLocalisation", new Factory(__Create0));
                LiaisonInstance.DeclareFactory(m_nContexte, "ACDWDUtil", new Factory(__Create1));
            }
        }
        internal static int m_nContexte = -1;
    }
}
