// * WinDev: Do not remove the comments that start with //<WD

using WLangage.Runtime;

namespace WL
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ACDWDLocalisation
    {
        /// <summary>
        /// Handle to the runtime-side object: the public constructor allocates it, the factory
        /// passes it in, and the InternalConstructor overload leaves it null.
        /// </summary>
        protected internal LiaisonInstance m_LiaisonInstance;

        /// <summary>
        /// Runs before the first construction or getxml call, so MeldeTorContexte.m_nContexte holds
        /// a loaded context before either reads it.
        /// </summary>
        static ACDWDLocalisation()
        {
            MeldeTorContexte.InitContexte();
        }

        protected internal ACDWDLocalisation(InternalConstructor p)
        {
        }

        protected internal ACDWDLocalisation(LiaisonInstance p)
        {
            m_LiaisonInstance = p;
        }

        public ACDWDLocalisation()
        {
            LiaisonInstance.PrepareAppel();
            m_LiaisonInstance = LiaisonInstance.AlloueInstance(MeldeTorContexte.m_nContexte, "ACDWDLocalisation", this);
        }

        public static string getxml(ref int itype, ref string scrypt)
        {
            LiaisonInstance.PrepareAppel();
            LiaisonInstance.AddParam(itype);
            LiaisonInstance.AddParam(scrypt);
            LiaisonInstance.AppelMethodeStatique(MeldeTorContexte.m_nContexte, 1417486834302140582ul, 0x070000u, 1);

            // Each ref argument is read back by the position it was added in, 0 for itype and 1
            // for scrypt, so runtime-side changes reach the caller.
            itype = (int)LiaisonInstance.pGetParam(0);
            scrypt = (string)LiaisonInstance.pGetParam(1);
            object r = LiaisonInstance.pGetReturnedValue(typeof(string));
            return (string)System.Convert.ChangeType(r, typeof (string));
        }
    }
}
