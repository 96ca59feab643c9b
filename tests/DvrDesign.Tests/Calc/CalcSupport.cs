using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using DvrDesign.Core;
using DvrDesign.Core.Domain.Stress;

namespace DvrDesign.Tests.Calc
{
    /// <summary>In-memory IBinManager: stores nothing, so predefined texts come back empty.</summary>
    internal class EmptyBinManager : IBinManager
    {
        public bool SetImage(ETipoBinData tipoBinData, int id, string fieldName, Image img) { return false; }
        public Image GetImage(ETipoBinData tipoBinData, int id, string fieldName) { return null; }
        public T GetSerializedObject<T>(ETipoBinData tipoBinData, int id, string fieldName) where T : class { return null; }
        public bool SetBinData(ETipoBinData tipoBinData, int id, string fieldName, byte[] data) { return false; }
        public byte[] GetBinData(ETipoBinData tipoBinData, int id, string fieldName) { return null; }
        public bool SetStringData(ETipoBinData tipoBinData, int id, string fieldName, StringBuilder data) { return false; }
        public StringBuilder GetStringData(ETipoBinData tipoBinData, int id, string fieldName) { return new StringBuilder(); }
        public bool ExistsData(ETipoBinData tipoBinData, int id, string fieldName) { return false; }
        public List<int> GetIdsByForeognKey(ETipoBinData tipoBinData, int fk, string fkFieldName) { return new List<int>(); }
    }

    internal static class Checklist
    {
        /// <summary>
        /// Answers every item of a SPISAL/ISPESL checklist: the items picked by <paramref name="alto"/>
        /// get their highest-scoring answer, the others their lowest (ties go to the later answer,
        /// so the harassment item a.1.11 is answered "no").
        /// </summary>
        public static T Compila<T>(T q, Func<string, bool> alto) where T : CQuestionarioSpisal
        {
            foreach (CRispostaBase r in q.Risposte)
            {
                IList<CValoreQuesito> range = r.Quesito.Range;
                int best = 1;
                for (int i = 1; i < range.Count; i++)
                {
                    bool better = alto(r.Codice) ? range[i].Valore >= range[best].Valore : range[i].Valore <= range[best].Valore;
                    if (better) best = i;
                }
                r.SetIndice(best);
            }
            return q;
        }

        public static Func<string, bool> Aree(params string[] prefissi)
        {
            return codice =>
            {
                foreach (string p in prefissi)
                    if (codice == p || codice.StartsWith(p + ".")) return true;
                return false;
            };
        }
    }
}
