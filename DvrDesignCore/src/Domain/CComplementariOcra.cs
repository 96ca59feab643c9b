using System;
using System.Collections.Generic;
using System.Linq;
using ProjectBase.Utils;

namespace DvrDesign.Core.Domain
{
    /// <summary>
    /// Sezione di OCRA dalla gestione dei valori comlementari ai fini della valutazione
    /// del rischio
    /// </summary>
    [Serializable]
    public class CComplementariOcra : CSezioneOcraDxSx
    {
        #region valori complementari
        #region private
        /// <summary>
        /// Initialised to empty so the getters never return null for a new object.
        /// </summary>
        private string m_fattoriComplemntariPresenti = "";
        private string m_fattoriComplemntariPresentiPerTuttoIlTempo = "";
        #endregion
        #endregion
        /// <summary>
        /// Indice della opzioni selezionata Dx
        /// </summary>
        private int m_numOpzioneDx;

        /// <summary>
        /// Indice della opzioni selezionata Sx
        /// </summary>
        private int m_numOpzioneSx;

        /// <summary>
        /// Numero dell'opzione di rischio Dx
        /// </summary>
        private int m_rischioDx;

        /// <summary>
        /// Numero dell'opzione di rischio Sx
        /// </summary>
        private int m_rischioSx;
        /// <summary>
        /// Ottiene o imposta il numero nella lista dell'opzione selezionata per il rischio Dx
        /// </summary>
        public int NumOpzioneDx
        {
            get { return m_numOpzioneDx; }
            set { m_numOpzioneDx = value; }
        }
        /// <summary>
        /// Ottiene o imposta il numero nella lista dell'opzione selezionata per il rischio Sx
        /// </summary>
        public int NumOpzioneSx
        {
            get { return m_numOpzioneSx; }
            set { m_numOpzioneSx = value; }
        }

        /// <summary>
        /// Ottiene o imposta il determinante di rischio destro
        /// </summary>
        public int RischioDx
        {
            get { return m_rischioDx; }
            set { m_rischioDx = value; }
        }
        /// <summary>
        /// Ottiene o imposta il determinante di rischio sinistro
        /// </summary>
        public int RischioSx
        {
            get { return m_rischioSx; }
            set { m_rischioSx = value; }
        }
        /// <summary>
        /// Stores the score of option n in the risk field and remembers n, so the UI can show the
        /// chosen line again.
        /// </summary>
        public void SetRischioNumOption(int n, bool destro)
        {
            List<CDescrValoreOcra> ValoriRischio = this.ValoriRischio;
            // An index outside the list throws before either field changes, so score and option
            // number stay consistent.
            if (n < 0 || n >= ValoriRischio.Count)
                throw new OcraException("Complementari: valore non valido.");

            if (destro)
            {
                // The risk options are all whole numbers (0, 2 or 3), so converting to int loses
                // nothing.
                m_rischioDx = Convert.ToInt32(ValoriRischio[n].Valore);
                this.NumOpzioneDx = n;
            }
            else
            {
                m_rischioSx = Convert.ToInt32(ValoriRischio[n].Valore);
                this.NumOpzioneSx = n;
            }
        }

        /// <summary>
        /// Numnero dell'opzione selezionata nella lista di valori per il ritmo macchina dx
        /// </summary>
        private int m_numRitmoMacchinaDx;

        /// <summary>
        /// Numnero dell'opzione selezionata nella lista di valori per il ritmo macchina sx
        /// </summary>
        private int m_numRitmoMacchinaSx;

        /// <summary>
        /// Valore del ritmo macchina dx
        /// </summary>
        private int m_ritmoMacchinaDx;

        /// <summary>
        /// Valore del ritmo macchina sx
        /// </summary>
        private int m_ritmoMacchinaSx;
        /// <summary>
        /// Numnero dell'opzione selezionata nella lista di valori per il ritmo macchina dx
        /// </summary>
        public int NumRitmoMacchinaDx
        {
            get { return m_numRitmoMacchinaDx; }
            set { m_numRitmoMacchinaDx = value; }
        }
        /// <summary>
        /// Numnero dell'opzione selezionata nella lista di valori per il ritmo macchina sx
        /// </summary>
        public int NumRitmoMacchinaSx
        {
            get { return m_numRitmoMacchinaSx; }
            set { m_numRitmoMacchinaSx = value; }
        }

        /// <summary>
        /// Valore del ritmo macchina dx
        /// </summary>
        public int RitmoMacchinaDx
        {
            get { return m_ritmoMacchinaDx; }
            set { m_ritmoMacchinaDx = value; }
        }
        /// <summary>
        /// Valore del ritmo macchina sx
        /// </summary>
        public int RitmoMacchinaSx
        {
            get { return m_ritmoMacchinaSx; }
            set { m_ritmoMacchinaSx = value; }
        }
        /// <summary>
        /// Works like SetRischioNumOption, but for the machine-pace list.
        /// </summary>
        public void SetRitmoMacchina(int n, bool destro)
        {
            List<CDescrValoreOcra> ValoriRitmoMacchina = this.ValoriRitmoMacchina;
            if (n < 0 || n >= ValoriRitmoMacchina.Count)
                throw new OcraException("Complementari: valore non valido.");

            if (destro)
            {
                // The machine-pace options are 0, 1 or 2, so converting to int loses nothing.
                m_ritmoMacchinaDx = Convert.ToInt32(ValoriRitmoMacchina[n].Valore);
                this.m_numRitmoMacchinaDx = n;
            }
            else
            {
                m_ritmoMacchinaSx = Convert.ToInt32(ValoriRitmoMacchina[n].Valore);
                this.m_numRitmoMacchinaSx = n;
            }
        }

        /// <summary>
        /// Several different descriptions share score 2, so the option index, not the score,
        /// identifies the choice; that is why the index is stored as well.
        /// </summary>
        public List<CDescrValoreOcra> ValoriRischio
        {
            get
            {
                return new List<CDescrValoreOcra>
				{
					new CDescrValoreOcra(0,"")
					, new CDescrValoreOcra(2,"vengono usati per più della metà del tempo guanti inadeguati alla presa richiesta dal lavoro da svolgere (fastidiosi, troppo spessi, di taglia sbagliata, etc)")
					, new CDescrValoreOcra(2,"sono presenti movimenti bruschi o a strappo o contraccolpi con frequenze di 2 al minuto o più")
					, new CDescrValoreOcra(2,"sono presenti impatti ripetuti (uso delle mani come attrezzi) con frequenze di almeno 10 volte/ora")
					, new CDescrValoreOcra(2,"vengono usati strumenti vibranti o avvitatori con contraccolpo per almeno 1/3 del tempo")
					, new CDescrValoreOcra(2,"vengono usati strumenti con elevato contenuto di vibrazioni (es.: martello pneumatico; mole flessibili ecc.) per almeno 1/3 del tempo")
					, new CDescrValoreOcra(2,"vengono usati attrezzi che provocano compressioni sulle strutture muscolo tendinee")
					, new CDescrValoreOcra(2,"vengono svolti lavori di precisione per più della metà del tempo (lavori in aree inferiori ai 2-3 mm) che richiedono distanza visiva ravvicinata")
					, new CDescrValoreOcra(2,"sono presenti più fattori complementari che considerati complessivamente occupano più della metà del tempo")
					, new CDescrValoreOcra(3,"sono presenti uno o più fattori complementari che occupano quasi tutto il tempo")
				};
            }
        }


        public List<CDescrValoreOcra> ValoriRitmoMacchina
        {
            get
            {
                return new List<CDescrValoreOcra>
				{
					new CDescrValoreOcra(0,"")
					, new CDescrValoreOcra(1,"i ritmi di lavoro sono determinati dalla macchina ma esistono zone \"polmone\" per cui si accelerare o decelerare il ritmo di lavoro")
					, new CDescrValoreOcra(2,"i ritmi di lavoro sono completamente determinati dalla macchina")
				};
            }
        }


        /// <summary>
        /// Restituisce true se sono stati assegnati punteggi al braccio destro.
        /// </summary>
        public override bool BraccioDx
        {
            get { return PunteggioDx > 0; }
        }

        /// <summary>
        /// Restituisce true se sono stati assegnati punteggi al braccio sinistro.
        /// </summary>
        public override bool BraccioSx
        {
            get { return PunteggioSx > 0; }
        }

        /// <summary>
        /// Ottiene il punteggio del braccio destro
        /// </summary>
        public override decimal PunteggioDx
        {
            // Unlike posture, the two complementary scores are added. Example: risk 3 plus fully
            // machine-paced 2 gives 5.
            get { return this.RischioDx + this.RitmoMacchinaDx; }
        }

        /// <summary>
        /// Ottiene il punteggio del braccio sinistro
        /// </summary>
        public override decimal PunteggioSx
        {
            get { return this.RischioSx + this.RitmoMacchinaSx; }
        }

     
       
        /// <summary>
        /// Left empty: values come from the fixed lists through the SetXxx methods, and the plain
        /// setters are not checked.
        /// </summary>
        protected override void OnValidate(decimal valore)
        {

        }

        #region valori complementari
        #region public
        /// <summary>
        /// Elenco dei fattori complementari presenti nel compito
        /// </summary>
        public string FattoriComplemntariPresenti
        {
            get { return m_fattoriComplemntariPresenti; }
            set { m_fattoriComplemntariPresenti = value; }
        }

        /// <summary>
        /// Indica se esiste uno o più fattori complementari che sono presenti per tutto il tempo o quasi
        /// </summary>
        public string FattoriComplemntariPresentiPerTuttoIlTempo
        {
            get { return m_fattoriComplemntariPresentiPerTuttoIlTempo; }
            set { m_fattoriComplemntariPresentiPerTuttoIlTempo = value; }
        }

        #endregion
        #endregion
    }
}
