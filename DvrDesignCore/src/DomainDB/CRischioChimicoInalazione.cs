/*
 * Turns six selected options into an inhalation exposure figure by chaining four lookup tables and
 * scaling the result by a distance factor. Physical state and quantity pick a level from table
 * one; that level and the use type pick one from table two; that and the control type pick one
 * from table three; that and the exposure time pick a level in table four, which becomes 1, 3, 7
 * or 10. An undef option anywhere along the chain makes the result null. Both constructors build
 * the tables first, and serialization stores the six options as ints after the base data.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Diagnostics;

using DMSoft.ObjectRepository;
using DMSoft.ObjectRepository.Interf;

namespace DvrDesign.Core.DomainDB
{    
    /// <summary>
    /// Inhalation variant of the chemical risk. It holds the six option fields and owns the four
    /// tables, and it overrides the base class's exposure factor, option groups, determinations and
    /// serialization.
    /// </summary>
    [Serializable()]
    public class CRischioChimicoInalazione : CRischioChimico
    {        
        /// <summary>
        /// Table one, sized 4 by 5 and indexed by the int values of EPropsChimicoFisiche and
        /// EQtaUso. Each table is filled once per instance and only read afterwards.
        /// </summary>
        private CRischioChimico.EGravitaRischio[, ] matriceUno;
        /// <summary>
        /// Table two, 4 by 4. Its row comes from the level produced by table one and its column
        /// from the use type.
        /// </summary>
        private CRischioChimico.EGravitaRischio[, ] matriceDue;
        /// <summary>
        /// Table three, 3 by 5. Its row comes from the level produced by table two and its column
        /// from ETipiControllo.
        /// </summary>
        private CRischioChimico.EGravitaRischio[, ] matriceTre;
        /// <summary>
        /// Table four, 3 by 5. Its row comes from the level produced by table three and its column
        /// from the exposure time, and its entries become the numeric index.
        /// </summary>
        private CRischioChimico.EGravitaRischio[, ] matriceQuattro;

        /// <summary>
        /// Members 0 to 3 are the rows of table one. Undef is -1, so it can never be a valid index,
        /// and it is screened out before any lookup.
        /// </summary>
        public enum EPropsChimicoFisiche
        {
            undef = -1,
            solidoNebbia = 0,
            bassaVolatilita = 1,
            medioAltaVolatilita = 2,
            gassoso = 3
        }

        /// <summary>
        /// Members 0 to 4 are the columns of table one, ordered by rising quantity. Undef is
        /// rejected before indexing.
        /// </summary>
        public enum EQtaUso
        {
            undef = -1,
            minore_1hg = 0,
            tra_1hg_1kg = 1,
            tra_1kg_10kg = 2,
            tra_10kg_100kg = 3,
            maggiore_100kg = 4
        }

        /// <summary>
        /// Members 0 to 4 are the columns of table three. The table rates them non-decreasing in
        /// this order, from contenimento up to manipolazione.
        /// </summary>
        public enum ETipiControllo
        {
            undef = -1,           
            contenimento = 0,
            aspirazione = 1,
            segregazione = 2,
            ventilazione = 3,
            manipolazione = 4            
        }
        

        /// <summary>
        /// These six selections drive the whole calculation. A new instance holds 0 in each field.
        /// For the three enums declared in this class, 0 is the first real option, not undef.
        /// </summary>
        private EPropsChimicoFisiche m_propChimicoFisiche;
        private ETipiUso m_tipoUso;
        private ETempiEsposizione m_tempoEsposizione;
        private EQtaUso m_qtaUso;
        private ETipiControllo m_tipoControllo;
        private EDistanza m_distanza;
        //############################################################################  
        public CRischioChimicoInalazione() 
        {
            // The tables must exist before any property reads them. The deserialization
            // constructor repeats these four calls because it does not chain to this one.
            CostruisciMatriceUno();
            CostruisciMatriceDue();
            CostruisciMatriceTre();
            CostruisciMatriceQuattro();            
        }

        //############################################################################
        public EDistanza Distanza
        {
            // The setters store any value without checks. The lookups treat only undef specially,
            // so each value must be a named member to stay inside the table bounds.
            get { return m_distanza; }
            set { m_distanza = value; }
        }
        //############################################################################
        public ETipiControllo TipoControllo
        {
             get { return m_tipoControllo; }
             set { m_tipoControllo = value; }
         }
         //############################################################################
        public EQtaUso QtaUso
        {
             get { return m_qtaUso; }
             set { m_qtaUso = value; }
         }
         //############################################################################
        public ETempiEsposizione TempoEsposizione
        {
             get { return m_tempoEsposizione; }
             set { m_tempoEsposizione = value; }
         }
        //############################################################################
        public ETipiUso TipoUso
        {
            get { return m_tipoUso; }
            set { m_tipoUso = value; }
        }
        //############################################################################
        public EPropsChimicoFisiche PropChimicoFisiche
        {
            get { return m_propChimicoFisiche; }
            set { m_propChimicoFisiche = value; }
        }
        //############################################################################
        public override decimal? FattoreEsposizione
        {
            get
            {
                // Each stage feeds the next, and an undef result passes straight through the later
                // stages, so one missing option anywhere ends in null from table four.
                ValoriRisultatiMatrici valIndDisp = GetValoreMatriceUno();
                ValoriRisultatiMatrici valIndUso = GetValoreMatriceDue(valIndDisp);
                ValoriRisultatiMatrici valIndComp = GetValoreMatriceTre(valIndUso);
                decimal? valRiscio = GetValoreMatriceQuattro(valIndComp);

                // The distance factor is computed apart from the tables. It is null only when no
                // distance is chosen.
                decimal? valDis = DeterminaDistanza();
                                
                // Example: a table-four level of Alto gives 10 and a 3 to 5 m distance gives 0.5,
                // so the exposure is 10 * 0.5 = 5.0. If either factor is null, the result is null
                // instead of a partial value.
                if ((valDis == null) || (valRiscio == null))
                    return null;
                else
                    return valDis * valRiscio;
            }
        }
        //############################################################################
        public override GruppiOpzioniDescr GetGruppiOpzioniDescr()
        {
            // The groups are added in a fixed order, and the SetChecked calls below index them by
            // that same position. Both lists must change together.
            GruppiOpzioniDescr res = new GruppiOpzioniDescr();            
            res.Add( GetOpzioniNome(typeof(EPropsChimicoFisiche)));
            res.Add(GetOpzioniNome(typeof(EQtaUso)));
            res.Add(GetOpzioniNome(typeof(ETipiUso)));            
            res.Add(GetOpzioniNome(typeof(ETipiControllo)));            
            res.Add(GetOpzioniNome(typeof(ETempiEsposizione)));
            res.Add(GetOpzioniNome(typeof(EDistanza)));
                        
            // i_ind walks the groups in the order they were added, so the nth SetChecked marks the
            // current value in the nth group.
            int i_ind = 0;            
            res[i_ind++].SetChecked(this.PropChimicoFisiche);
            res[i_ind++].SetChecked(this.QtaUso);
            res[i_ind++].SetChecked(this.TipoUso);
            res[i_ind++].SetChecked(this.TipoControllo);            
            res[i_ind++].SetChecked(this.TempoEsposizione);
            res[i_ind++].SetChecked(this.Distanza);                        

            return res;
        }
        //####################################################################################################

        public override GruppoOpzioniDescr GetOpzioniNome(Type t)
        {                        
            // The group starts empty. The option count left after the branches is how the method
            // tells whether it recognised the type.
            GruppoOpzioniDescr res = new GruppoOpzioniDescr();

            // Types are compared by exact identity. Only the three enums declared in this class
            // get labels here, and each label is paired with the enum member it selects.
            if (t == typeof(EPropsChimicoFisiche))
            {
                res.Titolo = "Proprietà chimico-fisiche";
                res.AddOpzione("Solido-nebbie", EPropsChimicoFisiche.solidoNebbia);
                res.AddOpzione("Bassa volatilità", EPropsChimicoFisiche.bassaVolatilita);
                res.AddOpzione("Media/alta volatilità e polveri fini", EPropsChimicoFisiche.medioAltaVolatilita);
                res.AddOpzione("Stato gassoso", EPropsChimicoFisiche.gassoso);                
            }
            else if (t == typeof(EQtaUso))
            {
                res.Titolo = "Quantità in uso";
                res.AddOpzione("< 0,1 Kg", EQtaUso.minore_1hg);
                res.AddOpzione("0,1 - 1 Kg", EQtaUso.tra_1hg_1kg);
                res.AddOpzione("1 - 10 Kg", EQtaUso.tra_1kg_10kg);
                res.AddOpzione("10 - 100 Kg", EQtaUso.tra_10kg_100kg);
                res.AddOpzione("> 100 Kg", EQtaUso.maggiore_100kg);                
            }
            else if (t == typeof(ETipiControllo))
            {
                res.Titolo = "Tipologia di controllo";
                res.AddOpzione("Contenimento completo", ETipiControllo.contenimento);
                res.AddOpzione("Aspirazione localizzata", ETipiControllo.aspirazione);
                res.AddOpzione("Segregazione/Separazione", ETipiControllo.segregazione);
                res.AddOpzione("Ventilazione generale", ETipiControllo.ventilazione);
                res.AddOpzione("Manipolazione diretta", ETipiControllo.manipolazione);                
            }

            // The three enums specific to inhalation are handled here. Other types fall through to
            // the base class. The assert requires that some class knows the requested type.
            if (res.Opzioni.Count == 0)
                res = base.GetOpzioniNome(t);

            // An unknown type is reported through the trace listeners here rather than passed on
            // silently as an empty group.
            Trace.Assert(res.Opzioni.Count > 0);
            return res;
        }

        //####################################################################################################
        public override List<DeterminazioneDescr> GetDeterminazioni()
        {
            List<DeterminazioneDescr> res = new List<DeterminazioneDescr>();

            // Two result sections are built. Each value is read from a property at call time, so
            // the list is a snapshot of the current options.
            res.Add(new DeterminazioneDescr("Determinazione dell’indice di esposizione E|inal|"));            
            // The name array and the value array must stay the same length, because the entries
            // pair up by position.
            res[0].Nomi = new string[] {"Determinazione dell’esposizione (E|inal|)"};
            // FattoreEsposizione re-runs the whole table chain. A null here means some option is
            // still undef.
            res[0].Valori = new decimal?[] { this.FattoreEsposizione };

            res.Add(new DeterminazioneDescr("Determinazione dell’indice di rischio R|inal|"));
            res[1].Nomi = new string[] { "Valore dell’indice di pericolosità (P)", "Determinazione del rischio da esposizione (R|inal|)" };
            // Both values come from members of the base class. They sit in the second section and
            // pair with their labels by position.
            res[1].Valori = new decimal?[] { this.IndicePericolosita, this.ValutazioneRischio };

            return res;
        }
        //##################################################################################################################################
        public decimal? D { get { return CRischioChimico.ValoriRisultatiMatrici2Decimal(GetValoreMatriceUno()); } }

        public decimal? U { get { return CRischioChimico.ValoriRisultatiMatrici2Decimal(GetValoreMatriceDue(GetValoreMatriceUno())); } }

        /// <summary>
        /// Gives the level after table three, converted with the base helper. An undef from any
        /// earlier stage carries through to the result.
        /// </summary>
        public decimal? C
        {
            get
            {
                ValoriRisultatiMatrici valIndDisp = GetValoreMatriceUno();
                ValoriRisultatiMatrici valIndUso = GetValoreMatriceDue(valIndDisp);
                ValoriRisultatiMatrici valIndComp = GetValoreMatriceTre(valIndUso);
                return CRischioChimico.ValoriRisultatiMatrici2Decimal(valIndComp);
            }
        }

        /// <summary>
        /// Works like FattoreEsposizione without the distance factor. It returns 1, 3, 7 or 10 from
        /// table four, or null.
        /// </summary>
        public decimal? I
        {
            get
            {
                ValoriRisultatiMatrici valIndDisp = GetValoreMatriceUno();
                ValoriRisultatiMatrici valIndUso = GetValoreMatriceDue(valIndDisp);
                ValoriRisultatiMatrici valIndComp = GetValoreMatriceTre(valIndUso);
                return GetValoreMatriceQuattro(valIndComp);
            }
        }

        /// <summary>
        /// Gives the distance multiplier alone, from 1 down to 0.1, or null when the distance is
        /// undef.
        /// </summary>
        public decimal? d { get { return DeterminaDistanza(); } }

        

        //##################################################################################################################################
        private ValoriRisultatiMatrici GetValoreMatriceUno()
        {
            // Both inputs are checked for undef before they are used as indices, because -1 would
            // fall outside the table.
            if (m_propChimicoFisiche == EPropsChimicoFisiche.undef)
                return ValoriRisultatiMatrici.undef;
            if (m_qtaUso == EQtaUso.undef)
                return ValoriRisultatiMatrici.undef;
            //
            EGravitaRischio eValIndMatriceIndDisp = matriceUno[(int)m_propChimicoFisiche, (int)m_qtaUso];
            // This default is returned for any table value the switch does not name. Table one
            // only holds Basso, MedioBasso, MedioAlto and Alto.
            ValoriRisultatiMatrici valore = ValoriRisultatiMatrici.Uno;
            // Maps the four table levels in rising order. Example: gassoso with 1 to 10 kg reads
            // matriceUno[3, 2], which is Alto, so the result is Quattro.
            switch (eValIndMatriceIndDisp)
            {
                case EGravitaRischio.Basso: valore = ValoriRisultatiMatrici.Uno; break;
                case EGravitaRischio.MedioBasso: valore = ValoriRisultatiMatrici.Due; break;
                case EGravitaRischio.MedioAlto: valore = ValoriRisultatiMatrici.Tre; break;
                case EGravitaRischio.Alto: valore = ValoriRisultatiMatrici.Quattro; break;
            }
            return valore;
        }
        //##################################################################################################################################
        private ValoriRisultatiMatrici GetValoreMatriceDue(ValoriRisultatiMatrici valoreIndDisp)
        {
            // An undef level from table one ends the chain here without touching the table.
            if (valoreIndDisp == ValoriRisultatiMatrici.undef)
                return ValoriRisultatiMatrici.undef;
            if (m_tipoUso == ETipiUso.undef)
                return ValoriRisultatiMatrici.undef;
            //
            EGravitaRischio eValIndMatriceIndUso = matriceDue[(int)valoreIndDisp, (int)m_tipoUso];
            // Table two uses the three levels Basso, Medio and Alto, unlike table one, which uses
            // four.
            ValoriRisultatiMatrici valore = ValoriRisultatiMatrici.Uno;
            // The three possible results match the three rows of table three. This stage therefore
            // collapses four input levels into three.
            switch (eValIndMatriceIndUso)
            {
                case EGravitaRischio.Basso: valore = ValoriRisultatiMatrici.Uno; break;
                case EGravitaRischio.Medio: valore = ValoriRisultatiMatrici.Due; break;
                case EGravitaRischio.Alto: valore = ValoriRisultatiMatrici.Tre; break;
            }
            return valore;
        }
        //##################################################################################################################################
        private ValoriRisultatiMatrici GetValoreMatriceTre(ValoriRisultatiMatrici valIndUso)
        {
            if (valIndUso == ValoriRisultatiMatrici.undef)
                return ValoriRisultatiMatrici.undef;
            if (m_tipoControllo == ETipiControllo.undef)
                return ValoriRisultatiMatrici.undef;
            //
            EGravitaRischio eValIndMatriceIndComp = matriceTre[(int)valIndUso, (int)m_tipoControllo];
            // Follows the same default-and-switch pattern as table two. Basso, Medio and Alto map
            // to the three levels that select the rows of table four.
            ValoriRisultatiMatrici valore = ValoriRisultatiMatrici.Uno;
            switch (eValIndMatriceIndComp)
            {
                case EGravitaRischio.Basso: valore = ValoriRisultatiMatrici.Uno; break;
                case EGravitaRischio.Medio: valore = ValoriRisultatiMatrici.Due; break;
                case EGravitaRischio.Alto: valore = ValoriRisultatiMatrici.Tre; break;
            }
            return valore;
        }
        //##################################################################################################################################
        private decimal? GetValoreMatriceQuattro(ValoriRisultatiMatrici valIndComp)
        {
            // From this stage on, a missing value is null rather than undef, because the result is
            // a number.
            if (valIndComp == ValoriRisultatiMatrici.undef)
                return null;
            if (m_tempoEsposizione == ETempiEsposizione.undef)
                return null;

            // The 5 columns assume ETempiEsposizione has values 0..4.
            EGravitaRischio eRischio = matriceQuattro[(int)valIndComp, (int)m_tempoEsposizione];
            // This 0 is only returned if the table holds a level the switch does not name. The
            // table is built with just the four levels handled below.
            decimal dres = 0.0m;

            // The four levels map to the scale 1, 3, 7, 10. Example: the third row in exposure
            // column 2 holds Alto, which gives 10.
            switch (eRischio)
            {
                case EGravitaRischio.Basso: dres = 1.0m; break;
                case EGravitaRischio.MedioBasso: dres = 3.0m; break;
                case EGravitaRischio.MedioAlto: dres = 7.0m; break;
                case EGravitaRischio.Alto: dres = 10.0m; break;
            }
            return dres;
        }
        //##################################################################################################################################
        private decimal? DeterminaDistanza()
        {
            // Unlike the table chain, this factor depends on the distance alone.
            if (m_distanza == EDistanza.undef)
                return null;

            // Any EDistanza value not listed below keeps factor 1, the same as the closest band.
            decimal d = 1.0m;
            // Factors fall as distance grows: 1, 0.75, 0.5, 0.25, 0.1. Moving from under 1 m to 10
            // m or more therefore cuts the exposure tenfold.
            switch (m_distanza)
            {
                case EDistanza.minore_1m: d = 1.0m; break;
                case EDistanza.tra_1m_3m: d = 0.75m; break;
                case EDistanza.tra_3m_5m: d = 0.5m; break;
                case EDistanza.tra_5m_10m: d = 0.25m; break;
                case EDistanza.maggiore_uguale_10m: d = 0.1m; break;
            }

            return d;
        }
        //##################################################################################################################################

        private void CostruisciMatriceUno()
        {
            // Table one, indexed [physical state, quantity]. Risk rises with volatility and with
            // quantity.
            matriceUno = new EGravitaRischio[4, 5];
            
            // Entries are set column by column, one quantity band at a time. All 20 cells of the 4
            // by 5 array are assigned, so none keeps the enum's default.
            matriceUno[0, 0] = EGravitaRischio.Basso;
            matriceUno[1, 0] = EGravitaRischio.Basso;
            matriceUno[2, 0] = EGravitaRischio.Basso;
            matriceUno[3, 0] = EGravitaRischio.MedioBasso;
            //
            matriceUno[0, 1] = EGravitaRischio.Basso;
            matriceUno[1, 1] = EGravitaRischio.MedioBasso;
            matriceUno[2, 1] = EGravitaRischio.MedioAlto;
            matriceUno[3, 1] = EGravitaRischio.MedioAlto;
            //
            matriceUno[0, 2] = EGravitaRischio.Basso;
            matriceUno[1, 2] = EGravitaRischio.MedioAlto;
            matriceUno[2, 2] = EGravitaRischio.MedioAlto;
            matriceUno[3, 2] = EGravitaRischio.Alto;
            //
            matriceUno[0, 3] = EGravitaRischio.MedioBasso;
            matriceUno[1, 3] = EGravitaRischio.MedioAlto;
            matriceUno[2, 3] = EGravitaRischio.Alto;
            matriceUno[3, 3] = EGravitaRischio.Alto;
            //
            matriceUno[0, 4] = EGravitaRischio.MedioBasso;
            matriceUno[1, 4] = EGravitaRischio.Alto;
            matriceUno[2, 4] = EGravitaRischio.Alto;
            matriceUno[3, 4] = EGravitaRischio.Alto;
        }
        //############################################################################
        private void CostruisciMatriceDue()
        {
            // Table two, indexed [D level, use type].
            matriceDue = new EGravitaRischio[4, 4];
           
            // Each column holds one use type. Within a column the level never drops as the row
            // from table one rises. All 16 cells are set.
            matriceDue[0, 0] = EGravitaRischio.Basso;
            matriceDue[1, 0] = EGravitaRischio.Basso;
            matriceDue[2, 0] = EGravitaRischio.Basso;
            matriceDue[3, 0] = EGravitaRischio.Medio;
            //
            matriceDue[0, 1] = EGravitaRischio.Basso;
            matriceDue[1, 1] = EGravitaRischio.Medio;
            matriceDue[2, 1] = EGravitaRischio.Medio;
            matriceDue[3, 1] = EGravitaRischio.Alto;
            //
            matriceDue[0, 2] = EGravitaRischio.Basso;
            matriceDue[1, 2] = EGravitaRischio.Medio;
            matriceDue[2, 2] = EGravitaRischio.Alto;
            matriceDue[3, 2] = EGravitaRischio.Alto;
            //
            matriceDue[0, 3] = EGravitaRischio.Medio;
            matriceDue[1, 3] = EGravitaRischio.Alto;
            matriceDue[2, 3] = EGravitaRischio.Alto;
            matriceDue[3, 3] = EGravitaRischio.Alto;
        }
        //############################################################################
        private void CostruisciMatriceTre()
        {
            // All 15 cells are set: the loop fills column 0 and the explicit assignments fill
            // columns 1 to 4. Columns 3 and 4 hold the same values, so ventilazione and
            // manipolazione rate alike.
            matriceTre = new EGravitaRischio[3, 5];

            // Column 0 is the contenimento control, which gives Basso for every row.
            for (int n = 0; n < 3; n++)
                matriceTre[n, 0] = EGravitaRischio.Basso;
            //
            matriceTre[0, 1] = EGravitaRischio.Basso;
            matriceTre[1, 1] = EGravitaRischio.Medio;
            matriceTre[2, 1] = EGravitaRischio.Medio;
            //
            matriceTre[0, 2] = EGravitaRischio.Basso;
            matriceTre[1, 2] = EGravitaRischio.Medio;
            matriceTre[2, 2] = EGravitaRischio.Alto;
            //
            matriceTre[0, 3] = EGravitaRischio.Medio;
            matriceTre[1, 3] = EGravitaRischio.Alto;
            matriceTre[2, 3] = EGravitaRischio.Alto;
            //
            matriceTre[0, 4] = EGravitaRischio.Medio;
            matriceTre[1, 4] = EGravitaRischio.Alto;
            matriceTre[2, 4] = EGravitaRischio.Alto;
        }
        //############################################################################
        private void CostruisciMatriceQuattro()
        {
            // Table four, indexed [C level, exposure time]. Its four levels become 1, 3, 7 and 10.
            matriceQuattro = new EGravitaRischio[3, 5];
            
            // Each column is one exposure time band. All 15 cells are set, and within a column the
            // level never drops as the row rises. Columns 2 and 3 are identical.
            matriceQuattro[0, 0] = EGravitaRischio.Basso;
            matriceQuattro[1, 0] = EGravitaRischio.Basso;
            matriceQuattro[2, 0] = EGravitaRischio.MedioBasso;
            //
            matriceQuattro[0, 1] = EGravitaRischio.Basso;
            matriceQuattro[1, 1] = EGravitaRischio.MedioBasso;
            matriceQuattro[2, 1] = EGravitaRischio.MedioAlto;
            //
            matriceQuattro[0, 2] = EGravitaRischio.MedioBasso;
            matriceQuattro[1, 2] = EGravitaRischio.MedioAlto;
            matriceQuattro[2, 2] = EGravitaRischio.Alto;
            //
            matriceQuattro[0, 3] = EGravitaRischio.MedioBasso;
            matriceQuattro[1, 3] = EGravitaRischio.MedioAlto;
            matriceQuattro[2, 3] = EGravitaRischio.Alto;
            //
            matriceQuattro[0, 4] = EGravitaRischio.MedioAlto;
            matriceQuattro[1, 4] = EGravitaRischio.Alto;
            matriceQuattro[2, 4] = EGravitaRischio.Alto;            
        }       
        //##################################################################################################################################
        public override int GetHashCode()
        {
            //Per poter trovare l'oggetto nel control
            return (GetType().FullName + "|" + ID).GetHashCode();
        }
        //##################################################################################################################################
        //Deserialization
        public CRischioChimicoInalazione(SerializationInfo info, StreamingContext ctxt) 
        {
            // The tables are rebuilt here because they are not part of the stored data; only the
            // option values are stored.
            CostruisciMatriceUno();
            CostruisciMatriceDue();
            CostruisciMatriceTre();
            CostruisciMatriceQuattro();
            //
            int version;
            //Get class data (for this specific version)
            SerializationReader sr = SerializationReader.GetReader(info, this, out version);
            // Only version 1 is read. For any other version every field keeps its default, and the
            // enum fields then hold 0 rather than undef.
            if (version == 1)
            {
                // Base data comes first, matching SetBaseDataToWriter in GetObjectData. The two
                // base properties follow, then the enums.
                GetBaseDataFromReader(sr);                
                ModalitaUso = sr.ReadString();
                // The as cast leaves Sostanza null if the stored object is not a CSostanza.
                Sostanza = sr.ReadObject() as CSostanza;                
                // These fields must be read in exactly the order GetObjectData writes them:
                // physical state, use type, exposure time, quantity, control, distance. Swapping
                // two reads silently puts one option's value into another field.
                m_propChimicoFisiche = (EPropsChimicoFisiche)sr.ReadInt32();
                m_tipoUso = (ETipiUso)sr.ReadInt32();
                m_tempoEsposizione = (ETempiEsposizione)sr.ReadInt32();
                m_qtaUso = (EQtaUso)sr.ReadInt32();
                m_tipoControllo = (ETipiControllo)sr.ReadInt32();
                m_distanza = (EDistanza)sr.ReadInt32();
            }
        }        
        //##################################################################################################################################
        //Serialization
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {                      
            // Everything is written into one writer, which is handed to info at the end through
            // AddToInfo.
            SerializationWriter sw = SerializationWriter.GetWriter(this);
            
            // The write order here is base data, ModalitaUso, Sostanza, then the six enums. The
            // deserialization constructor relies on this order.
            SetBaseDataToWriter(sw);
            sw.Write(ModalitaUso);
            sw.WriteObject(Sostanza);
            // The enums are written as their int values. Renumbering any enum member changes the
            // meaning of files that were already saved.
            sw.Write((int)m_propChimicoFisiche);
            sw.Write((int)m_tipoUso);
            sw.Write((int)m_tempoEsposizione);
            sw.Write((int)m_qtaUso);
            sw.Write((int)m_tipoControllo);
            sw.Write((int)m_distanza); 

            sw.AddToInfo(info);                           
        }
        //##################################################################################################################################        
        public override int Version { get { return 1; } }
        /// <summary>
        /// The display name follows Titolo, so it changes whenever that value does.
        /// </summary>
        public override string DefaultName { get { return Titolo;} }
    }
}
