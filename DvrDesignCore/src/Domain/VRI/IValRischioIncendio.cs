/*
 * Data for a fire-risk assessment: introductory texts, material sources in other premises and from
 * external firms, ignition-source considerations, training texts, whether the company is subject
 * to VVFF control, and a switch for auto-filling the training texts.
 */
using System;

namespace DvrDesign.Core.Domain.VRI {
    public interface IValRischioIncendio {
        int ID { get; set; }
        String IntroIdentificazionePericoli { get; set; }
        String IntroRiduzionePericoli { get; set; }
        AltraFonteMateriali AltriLocaliMateriali { get; set; }
        AltraFonteMateriali DitteEsterneMateriali { get; set; }
        String ConsiderazioniGenSorgentiInnesco { get; set; }
        String FormazioneIntro { get; set; }
        String FormazioneLavoriDitteEsterne { get; set; }
        String FormazioneInfoFormaz { get; set; }
        String FormazioneGestEmergenza { get; set; }
        String FormazioneEsercitazioneAntincendio { get; set; }
        bool AziendaSoggettaControlloVVFF { get; set; }
        /// <summary>
        /// Nullable, so an unanswered worker-count question (null) stays distinct from true and
        /// false.
        /// </summary>
        Nullable<Boolean> NumLavoratoriNonMenoDi10 { get; set; }
        bool AutoCompilaInformazioneFormazione { get; set; }
    }
}
