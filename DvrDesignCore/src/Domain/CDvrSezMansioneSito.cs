/*
 * Document section that, when built with a title, major and minor numbers and a section revision,
 * takes ID 1 and that revision. It can look up, among its child Nodi, the first safety-risk factor
 * node and the first health-risk factor node.
 */
using DvrDesign.Core.DomainDB;

using mivatix.ActDoc.Core;

namespace DvrDesign.Core.Domain
{
    public class CDvrSezMansioneSito : CDvrSezione
    {
        public CDvrSezMansioneSito()
        {
        }

        public CDvrSezMansioneSito(
            string titolo,
            int majorNum,
            int minorNum,
            CRevisioneSez revSez)
            : base(titolo, majorNum, minorNum)
        {
            // Every section built through this constructor gets the same ID, 1.
            this.ID = 1;
            this.RevisioneCorrente = revSez;
        }

        public CDvrFattoriRischioSicurezza GetNodoRischiSicurezza()
        {
            // Scans Nodi in order and returns the first safety-risk node, or null when none
            // matches.
            foreach (var node in this.Nodi)
            {
                if (node is CDvrFattoriRischioSicurezza)
                    return node as CDvrFattoriRischioSicurezza;
            }
            return null;
        }

        public CDvrFattoriRischioSalute GetNodoRischiSalute()
        {
            // Same scan as the safety lookup, but for the first health-risk node.
            foreach (var node in this.Nodi)
            {
                if (node is CDvrFattoriRischioSalute)
                    return node as CDvrFattoriRischioSalute;
            }
            return null;
        }
    }
}
