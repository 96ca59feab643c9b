namespace DvrDesign.Core.Domain.Stress {
    /// <summary>
    /// tipo di dimensione testo di un questionario
    /// </summary>
    public enum EQuesTipoDimensione {
        /// <summary>
        /// dimensione non individuata
        /// </summary>
        indefinito,
        /// <summary>
        /// Contenuto e replitività del lavoro
        /// sfruttamento delle capacità soggettive
        /// </summary>
        SD,
        /// <summary>
        /// invertito
        /// </summary>
        SD_invertito,
        /// <summary>
        /// Controllo del lavoro/latitudine decisionale
        /// </summary>
        DA,
        /// <summary>
        /// invertito
        /// </summary>
        DA_invertito,
        /// <summary>
        /// Autorità a livelo macrso (organizzazione aziendale)
        /// </summary>
        macro_level_autority,
        /// <summary>
        /// The numbering runs on implicitly from the members above; the members from aziendali
        /// onward have explicit values.
        /// </summary>
        decision_latitude_group,
        decision_latitude_formal,
        /// <summary>
        /// Controllo del lavoro/latitudine decisionale
        /// </summary>
        psy_JD,
        /// <summary>
        /// Fisicità del lavoro
        /// </summary>
        Phy_JD,
        /// <summary>
        /// Members without an explicit value take the previous value plus one, so moving one shifts
        /// all that follow up to aziendali.
        /// </summary>
        Phy_JD_exertion,
        /// <summary>
        /// Tempistica
        /// </summary>
        JI,
        /// <summary>
        /// invertito
        /// </summary>
        JI_invertito,
        /// <summary>
        /// Supporto sociale
        /// </summary>
        SSS,
        /// <summary>
        /// competenza sociale
        /// </summary>
        CSS,
        /// <summary>
        /// SU and psy_JD_invertito are implicit and must stay below 21 so they do not collide with
        /// aziendali.
        /// </summary>
        SU,
        psy_JD_invertito,
        /// <summary>
        /// Aspetti aziendali
        /// </summary>
        aziendali = 21,
        /// <summary>
        /// funzione della cultura organizzativa
        /// </summary>
        funzione_cultura_organizzativa = 22,
        /// <summary>
        /// nel ruolo in organizzazione
        /// </summary>
        ruolo_in_organizzazione = 23,
        /// <summary>
        /// evoluzione di carriera
        /// </summary>
        evoluzione_carriera = 24,
        /// <summary>
        /// These continue the block from 21 to 31 with consecutive explicit values.
        /// </summary>
        autonomia_decisionale = 25,
        rapporti_interpersonali = 26,
        interfaccia_casa_lavoro = 27,
        ambiente_attrezzature = 28,
        pianificazione_compiti = 29,
        carico_ritmo_lavoro = 30,
        orario_lavoro = 31
    }
}
