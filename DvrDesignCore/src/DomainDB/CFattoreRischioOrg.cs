/*
 * Defines a serializable subtype of CFattoreRischio that adds no state, only constructors
 * forwarding to the base and a Clone override.
 */
using System;

namespace DvrDesign.Core.DomainDB
{
    [Serializable]
    public class CFattoreRischioOrg : CFattoreRischio
    {
        public CFattoreRischioOrg()
        {
        }

        public CFattoreRischioOrg(string codice, string titolo, ECategoriaFattoreRischio cat)
            :
            base(codice, titolo, cat)
        {
        }

        /// <summary>
        /// With no code given, the fixed code "COD00" is used.
        /// </summary>
        public CFattoreRischioOrg(string titolo, ECategoriaFattoreRischio cat)
            :
            base("COD00", titolo, cat)
        {
        }

        /// <summary>
        /// This serialization constructor restores the fields through the base.
        /// </summary>
        public CFattoreRischioOrg(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext ctxt)
            : base(info, ctxt)
        {
        }

        public override CFattoreRischio Clone(bool deepCopy)
        {
            // Creating this subtype, not the base, keeps the clone's runtime type; CopyFrom then
            // fills it, deep or shallow per deepCopy.
            CFattoreRischioOrg fatt = new CFattoreRischioOrg();
            fatt.CopyFrom(this, deepCopy);
            return fatt;
        }
    }
}
