/*
 * Models one questionnaire question: its code, text, position, dimension, owning model, the stress
 * measures it appears in, and an ordered range of answer values. The range is built through
 * AggiungiElementoRange, which also links each new value back to this question, and GeneraRange
 * fills it with a standard five-step scale. GetMaxValore reads the range to give the top score,
 * which is used elsewhere to turn averages into percentages. DimensioneToColor maps a dimension to
 * the display colour of its group of questions.
 */
using System;
using System.Collections.Generic;
using ProjectBase.Utils;
using DvrDesign.Core.Domain.VRSLC;
using System.Collections;
using System.Drawing;
namespace DvrDesign.Core.Domain.Stress
{
    public class CQuesito:DomainObject<Int32>
    {
        #region Campi
        private string m_Codice;
        private string m_Testo;
        private string m_hint;
        /// <summary>
        /// Answers refer to entries by their position in this list (their Indice), so entry order
        /// matters and must stay aligned with stored answers.
        /// </summary>
        private IList<CValoreQuesito> m_range = new List<CValoreQuesito>();
        private int m_posizione;
        private EQuesTipoDimensione m_Dimensione;
        private CQuestionarioModello m_Modello;
        private IList<CMisuraStress> m_MisureStress = new List<CMisuraStress>();
        #endregion
        #region costruttori
        public CQuesito() { }
        /// <summary>
        /// Only sets Codice; the range stays empty until GeneraRange or AggiungiElementoRange is
        /// called.
        /// </summary>
        public CQuesito(string codice)
        {
            this.Codice = codice;
        }
        #endregion
        #region proprieta'
        /// <summary>
        /// Codice univoco del quesito (campo Testo)
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        public virtual string Codice
        {
            get
            {
                return m_Codice;
            }
            set
            {
                m_Codice = value;
            }
        }
        public virtual string Testo
        {
            get
            {
                return m_Testo;
            }
            set
            {
                m_Testo = value;
            }
        }
        public string hint
        {
            get
            {
                return m_hint;
            }
            set
            {
                m_hint = value;
            }
        }
        /// <summary>
        /// Il range dei valori possibili per il quesito
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        public virtual IList<CValoreQuesito> Range
        {
            get { return m_range; }
            set { m_range = value; }
        }
        public int Posizione
        {
            get
            {
                return m_posizione;
            }
            set
            {
                m_posizione = value;
            }
        }

        public virtual EQuesTipoDimensione Dimensione
        {
            get
            {
                return m_Dimensione;
            }
            set
            {
                m_Dimensione = value;
            }
        }
        
        public CQuestionarioModello Modello
        {
            get
            {
                return m_Modello;
            }
            set
            {
                m_Modello = value;
            }
        }
        /// <summary>
        /// Lista delle misure di stress in cui compare il quesito
        /// </summary>
        public IList<CMisuraStress> MisureStress
        {
            get
            {
                return m_MisureStress;
            }
            set
            {
                m_MisureStress = value;
            }
        }

        
        #endregion
        /// <summary>
        /// Appends five entries with values 0 to 4, so each entry's index equals its value. Index 0
        /// is the undefined answer, which answer value lookup and opportunity scoring treat as no
        /// answer. Calling it twice appends the scale again rather than replacing it.
        /// </summary>
        public virtual void GeneraRange()
        {
            AggiungiElementoRange("indefinito",0);
            AggiungiElementoRange("assolutamente in disaccordo", 1);
            AggiungiElementoRange("in disaccordo", 2);
            AggiungiElementoRange("in accordo",3);
            AggiungiElementoRange("assolutamente in accordo",4);
        }     




        /// <summary>
        /// Restituisce il colore associato alla dimensione del quesito
        /// </summary>
        /// <param name="dimensione">dimensione del quesito</param>
        /// <returns></returns>
        public static Color DimensioneToColor(EQuesTipoDimensione dimensione)
        {
            // Several dimensions share one colour, including each dimension and its inverted
            // variant. indefinito and any value without a case give Color.Empty, and the three
            // groups of the Spisal areas take their colours from CQuestionarioModelloSpisal
            // constants.
            switch (dimensione)
            {
                case EQuesTipoDimensione.indefinito:
                    return Color.Empty;
                case EQuesTipoDimensione.CSS:
                    return Color.FromArgb(255, 0, 255);
                case EQuesTipoDimensione.DA:
                case EQuesTipoDimensione.DA_invertito:
                    return Color.FromArgb(255, 153, 0);
                case EQuesTipoDimensione.JI:
                case EQuesTipoDimensione.JI_invertito:
                    return Color.FromArgb(192, 192, 192);
                case EQuesTipoDimensione.macro_level_autority:
                case EQuesTipoDimensione.decision_latitude_group:
                case EQuesTipoDimensione.decision_latitude_formal:
                    return Color.FromArgb(255, 255, 255);
                case EQuesTipoDimensione.Phy_JD:
                case EQuesTipoDimensione.Phy_JD_exertion:
                    return Color.FromArgb(204, 153, 255);
                case EQuesTipoDimensione.psy_JD:
                    return Color.FromArgb(0, 204, 255);
                case EQuesTipoDimensione.SD:
                case EQuesTipoDimensione.SD_invertito:
                    return Color.FromArgb(255, 255, 0);
                case EQuesTipoDimensione.SSS:
                    return Color.FromArgb(255, 255, 153);
                case EQuesTipoDimensione.SU:
                    return Color.FromArgb(255, 102, 0);
                case EQuesTipoDimensione.aziendali:
                    return CQuestionarioModelloSpisal.BACKCOLOR_INDIAZIENDALI;
                case EQuesTipoDimensione.funzione_cultura_organizzativa:
                case EQuesTipoDimensione.ruolo_in_organizzazione:
                case EQuesTipoDimensione.evoluzione_carriera:
                case EQuesTipoDimensione.autonomia_decisionale:
                case EQuesTipoDimensione.rapporti_interpersonali:
                case EQuesTipoDimensione.interfaccia_casa_lavoro:
                    return CQuestionarioModelloSpisal.BACKCOLOR_CONTESTOLAVORO;
                case EQuesTipoDimensione.ambiente_attrezzature:
                case EQuesTipoDimensione.pianificazione_compiti:
                case EQuesTipoDimensione.carico_ritmo_lavoro:
                case EQuesTipoDimensione.orario_lavoro:
                    return CQuestionarioModelloSpisal.BACKCOLOR_CONTENUTOLAVORO;

                default:
                    return Color.Empty;
            }

        }

        #region metodi con il MetaModello
        public void AggiungiElementoRange(string descrizione,int valore)
        {
            AggiungiElementoRange(descrizione, valore, Color.Empty);
        }
        /// <summary>
        /// The entry is added to Range before its Quesito back-reference is set, so the range and
        /// the value point at each other; values are not checked for duplicates.
        /// </summary>
        public void AggiungiElementoRange(string descrizione, int valore,Color colore)
        {
            CValoreQuesito element = new CValoreQuesito();
            element.Descrizione = descrizione;
            element.Valore = valore;
            element.Colore = colore;
            this.Range.Add(element);
            element.Quesito = this;
        }
        /// <summary>
        /// Scans the whole range for the largest Valore, starting from 0, so an empty range or one
        /// with only negative values returns 0. With the GeneraRange scale the result is 4.
        /// </summary>
        public decimal GetMaxValore()
        {
            decimal max = 0;
            foreach (CValoreQuesito item in Range)
            {
                if (max < item.Valore)
                {
                    max = item.Valore;
                }
            }
            return max;
        }
        #endregion


        /// <summary>
        /// Hash combines the runtime type name, Codice and ID, so changing Codice or ID after the
        /// object is placed in a hash-based collection changes its hash.
        /// </summary>
        public override int GetHashCode()
        {
            return (GetType().FullName + "|" + Codice + "|" + ID).GetHashCode();
        }
    }
}
