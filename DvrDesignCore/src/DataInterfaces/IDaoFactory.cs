/*
 * Single point from which callers get each data-access object, with one getter per DAO interface,
 * so code can be written against these interfaces alone.
 */
namespace DvrDesign.Core.DataInterfaces {
    public interface IDaoFactory
     {
         ICContestoDao GetContestoDao();       
         /// <summary>
         /// The settore, textual-data and elenco-valutazioni DAOs add their own queries beyond
         /// IDao: by codice, by key and value, and the category list.
         /// </summary>
         ICSettoreDao GetSettoreDao();       
         ICTextualDataDao GetTextualDataDao();       
         ICChiaveRicercaDao GetChiaveRicercaDao();
         ICFattoreRischioLinkDao GetFattoreRischioLinkDao();
         ICRischioLinkDao GetRischioLinkDao();
         ICFattoreRischioDao GetFattoreRischioDao();
         ICFattoreRischioRepartoDao GetFattoreRischioRepartoDao();
         ICFattoreRischioAttivitaDao GetFattoreRischioAttivitaDao();
         ICFattoreRischioChimicoDao GetFattoreRischioChimicoDao();
         ICFattoreRischioAttivitaAttrezzaturaDao GetFattoreRischioAttivitaAttrezzaturaDao();
         ICDpiDao GetDpiDao();
         ICFormazioneDao GetFormazioneDao();
         ICElencoValutazioniDao GetElencoValutazioniDao();
         ICRischioDao GetRischioDao();
         ICMisurePrevProtDao GetMisurePrevProtDao();
         ICSorveglianzaMisurazioneDao GetSorveglianzaMisurazioneDao();
     }
}
