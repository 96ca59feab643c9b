/*
 * Models a group of people exposed to fire risk as an entry derived from ElementoIndivRiduzione.
 * Each entry gets a title and a CValRischioIncendio value, both handed unchanged to the base
 * constructor. A parameterless constructor is also kept. A static factory builds the preset set of
 * groups for one fire-risk value.
 */
namespace DvrDesign.Core.Domain.VRI
{
    using System.Collections.Generic;

    /// <summary>
    /// Dati standard di 'Distribuzione dei gruppi di persone esposte'
    /// </summary>
    public class GruppoPersoneEsposte : ElementoIndivRiduzione
    {
        /// <summary>
        /// Costruttore 
        /// </summary>
        public GruppoPersoneEsposte() : base() { }

        /// <summary>
        /// Nuovo elemento. Titolo specificato
        /// </summary>
        /// <param name="titolo"></param>
        /// <param name="rischioIncendio"></param>
        public GruppoPersoneEsposte(string titolo, CValRischioIncendio rischioIncendio)
            : base(titolo, rischioIncendio) { }

        /// <summary>
        /// Valori predefiniti
        /// </summary>
        /// <param name="rischioIncendio"></param>
        /// <returns></returns>
        public static List<GruppoPersoneEsposte> GetTitoliDefault(CValRischioIncendio rischioIncendio)
        {
            // Each call builds a new list, so a caller can edit it without changing later results.
            // The six titles always come in this fixed order. Every entry gets the same
            // rischioIncendio argument, with no null check made here.
            return new List<GruppoPersoneEsposte>
            {
                new GruppoPersoneEsposte("Persone presenti in maniera occasionale o saltuaria", rischioIncendio),
                new GruppoPersoneEsposte("Lavoratori con problemi di mobilità, udito, vista", rischioIncendio),
                new GruppoPersoneEsposte("Persone che non hanno familiarità con i luoghi e con le relative vie di esodo", rischioIncendio),
                new GruppoPersoneEsposte("Lavoratori in aree a specifico rischio d’incendio", rischioIncendio),
                new GruppoPersoneEsposte("Lavoratori incapaci di reagire prontamente o che possano essere ignari del pericolo causato da un incendio", rischioIncendio),
                new GruppoPersoneEsposte("Lavoratori di ditte esterne", rischioIncendio),
            };
        }
    }
}
