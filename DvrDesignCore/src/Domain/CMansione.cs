/*
 * A job role with a name, a description and a position. Its hash combines the type name, Nome and
 * ID, so renaming the role changes its hash.
 */
namespace DvrDesign.Core.Domain
{
    using ProjectBase.Utils;
    using System;

    public class CMansione : DomainObject<Int32>
    {
        public string Nome { get; set; }
        public string Descrizione { get; set; }
        public Int32 Posizione { get; set; }

        public override Int32 GetHashCode()
        {
            String key = GetType().FullName + "|" + this.Nome + "|" + this.ID;
            return key.GetHashCode();
        }
    }
}
