// Stand-in for the WLangage runtime (host code, not ours). It loads the library that nInitWDL
// names, a .NET assembly beside the application, and calls its classes through reflection.

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace WLangage.Runtime
{
    public delegate object Factory(LiaisonInstance liaison);

    public class InternalConstructor
    {
    }

    /// <summary>
    /// Gives a library static method the identifier that AppelMethodeStatique calls it by.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class IdentifiantAttribute : Attribute
    {
        public IdentifiantAttribute(ulong nIdentifiant)
        {
            Identifiant = nIdentifiant;
        }

        public ulong Identifiant { get; }
    }

    public class LiaisonInstance
    {
        private static readonly List<Assembly> s_tabBibliotheque = new List<Assembly>();
        private static readonly Dictionary<(Assembly, string), Factory> s_dicFactory = new Dictionary<(Assembly, string), Factory>();

        // The pending call belongs to the thread that prepares it.
        [ThreadStatic] private static object[] t_tabParam;
        [ThreadStatic] private static object t_Retour;

        private readonly object m_Instance;

        private LiaisonInstance(object pInstance)
        {
            m_Instance = pInstance;
        }

        // nOptions and nReserve are not used by this stand-in.
        public static int nInitWDL(string psRepertoire, string psNom, int nOptions, int nReserve)
        {
            lock (s_tabBibliotheque)
            {
                int nContexte = s_tabBibliotheque.FindIndex(b => b.GetName().Name == psNom);
                if (nContexte != -1)
                    return nContexte;
                s_tabBibliotheque.Add(Assembly.LoadFrom(Path.Combine(AppContext.BaseDirectory, psRepertoire, psNom + ".dll")));
                return s_tabBibliotheque.Count - 1;
            }
        }

        public static void DeclareFactory(int nContexte, string psClasse, Factory pFactory)
        {
            lock (s_tabBibliotheque)
                s_dicFactory[(s_tabBibliotheque[nContexte], psClasse)] = pFactory;
        }

        public static void PrepareAppel()
        {
            t_tabParam = [];
        }

        public static void AddParam(object pValeur)
        {
            t_tabParam = [.. t_tabParam, pValeur];
        }

        // pEnveloppe, the wrapper being built, is not used by this stand-in.
        public static LiaisonInstance AlloueInstance(int nContexte, string psClasse, object pEnveloppe)
        {
            return new LiaisonInstance(Activator.CreateInstance(s_tabBibliotheque[nContexte].GetTypes().Single(t => t.Name == psClasse),
                BindingFlags.Public | BindingFlags.Instance | BindingFlags.DoNotWrapExceptions, null, t_tabParam, null));
        }

        public void AppelMethodeInstance(string psMethode, int nRetour)
        {
            Appelle(m_Instance.GetType().GetMethods().Single(m => m.Name == psMethode && m.GetParameters().Length == t_tabParam.Length), m_Instance);
        }

        public static void AppelMethodeStatique(int nContexte, ulong nIdentifiant, uint nOptions, int nRetour)
        {
            Appelle(s_tabBibliotheque[nContexte].GetTypes().SelectMany(t => t.GetMethods(BindingFlags.Public | BindingFlags.Static))
                .Single(m => m.GetCustomAttribute<IdentifiantAttribute>()?.Identifiant == nIdentifiant), null);
        }

        public static object pGetParam(int nIndice)
        {
            return Enveloppe(t_tabParam[nIndice]);
        }

        public static object pGetReturnedValue(Type pType)
        {
            return Enveloppe(t_Retour);
        }

        // Reflection writes by-ref arguments back into t_tabParam.
        private static void Appelle(MethodInfo pMethode, object pInstance)
        {
            t_Retour = pMethode.Invoke(pInstance, BindingFlags.DoNotWrapExceptions, null, t_tabParam, null);
        }

        private static object Enveloppe(object pValeur)
        {
            return pValeur != null && s_dicFactory.TryGetValue((pValeur.GetType().Assembly, pValeur.GetType().Name), out Factory pFactory)
                ? pFactory(new LiaisonInstance(pValeur)) : pValeur;
        }
    }
}
