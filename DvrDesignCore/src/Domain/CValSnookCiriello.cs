/*
 * Rates a pulling, pushing or carrying task against fixed reference tables and turns the result
 * into a risk index, a risk class, labels, colours and report sentences. The constructor first
 * fills the time lists for each distance, then builds three lookup tables from those lists. Each
 * recommended value is found by snapping the measured distance, hand height and interval onto the
 * table grid with GetNormalizedValues, then reading the snapped values through a composed string
 * key. IRI, IRM and the weight ratio feed IndiceDiRischio, which Situazione classifies and the
 * text and colour members read. Nothing is cached, so every property read recomputes the whole
 * chain from the current inputs.
 */
using System;

namespace DvrDesign.Core.Domain
{
    /// <summary>
    /// The attribute covers every field, so the time lists and the three lookup tables are
    /// serialized along with the measured inputs.
    /// </summary>
    [Serializable]
    public class CValSnookCiriello
    {
        /// <summary>
        /// Selects which distance list, time list and table a lookup uses. undef is the default and
        /// is the only type for which IndiceDiRischio gives no value.
        /// </summary>
        public enum ETipoAzione
        {
            undef,
            tiro,
            spinta,
            trasporto
        }

        /// <summary>
        /// Stays null until the Descrizione setter or CopyFrom assigns it.
        /// </summary>
        private string m_descrizione;
        /// <summary>
        /// Stays undef until the type constructor or the TipoAzione setter changes it, and while it
        /// is undef every recommended value throws.
        /// </summary>
        private ETipoAzione m_tipoAzione = ETipoAzione.undef;
        /// <summary>
        /// Chooses between the male and female rows and height lists, and starts out as male.
        /// </summary>
        private bool m_isMaschio = true;
        /// <summary>
        /// Raw value in metres, kept as entered; GetNormalizedValues moves it to the nearest table
        /// distance on each lookup.
        /// </summary>
        private decimal m_distanzaOrizzMetri;
        /// <summary>
        /// Compared against the centimetre height lists, so it is read as centimetres.
        /// </summary>
        private decimal m_altezzaManiDaTerra;
        /// <summary>
        /// Interval in seconds, set directly or parsed by SetTempoIntervalloAzioni, and snapped to
        /// the nearest listed time on each lookup.
        /// </summary>
        private decimal m_tempoIntervalloAzioniSec;
        /// <summary>
        /// Divided by FI_Raccomandato to give IRI.
        /// </summary>
        private decimal m_FI_Misurato;
        /// <summary>
        /// Divided by FM_Raccomandato to give IRM.
        /// </summary>
        private decimal m_FM_Misurato;        
        /// <summary>
        /// Used only for carrying, where it is divided by PesoRaccomandato.
        /// </summary>
        private decimal m_pesoMisurato;

        /// <summary>
        /// Maps a distance's string form to its array of interval seconds. Pulling and pushing
        /// share these arrays, so both tables use the same time grid.
        /// </summary>
        private System.Collections.Hashtable m_tempiTiroSpinta;
        /// <summary>
        /// Same mapping as m_tempiTiroSpinta, but for carrying, and with shorter first times.
        /// </summary>
        private System.Collections.Hashtable m_tempiTrasporto;
        /// <summary>
        /// Holds both categories of pulling values, filled once by InitTabellaTiro.
        /// </summary>
        private CSnookCirielloTabella m_tabellaTiro;
        /// <summary>
        /// Holds both categories of pushing values, filled once by InitTabellaSpinta.
        /// </summary>
        private CSnookCirielloTabella m_tabellaSpinta;
        /// <summary>
        /// Holds only the first category, which is the recommended weight for carrying.
        /// </summary>
        private CSnookCirielloTabella m_tabellaTrasporto;

        public CValSnookCiriello()
        {
            // Time lists must be filled before the InitTabella calls below, because each row
            // loaded there reads its times from these tables through Tempi.
            m_tempiTiroSpinta = new System.Collections.Hashtable();

            #region  inserimento tempi nella tabella di tiro/spinta
            //2 m
            m_tempiTiroSpinta.Add( ( new decimal(2.0)).ToString(), 
                new decimal[]{ 6, 12, 60, 120, 300, 1800, 28800});

            //7.5 m
            m_tempiTiroSpinta.Add( ( new decimal(7.5)).ToString(), 
                new decimal[] { 15, 22, 60, 120, 300, 1800, 28800 });

            //15 m
            m_tempiTiroSpinta.Add(( new decimal(15.0)).ToString(), 
                new decimal[] { 25, 35, 60, 120, 300, 1800, 28800 });
            //30 m
            m_tempiTiroSpinta.Add(( new decimal(30.0)).ToString(), 
                new decimal[] { 60, 120, 300, 1800, 28800 });
            //45 m
            m_tempiTiroSpinta.Add(( new decimal(45.0)).ToString(), 
                new decimal[] { 60, 120, 300, 1800, 28800 });
            //60 m
            m_tempiTiroSpinta.Add(( new decimal(60.0)).ToString(), 
                new decimal[] { 120, 300, 1800, 28800 });
            #endregion


            // Carrying only goes up to 15 m, with 7 frequencies per distance.
            m_tempiTrasporto = new System.Collections.Hashtable();

            #region  inserimento tempi nella tabella di trasporto
            //2 m
            m_tempiTrasporto.Add(( new decimal(2.0)).ToString(), 
                new decimal[]{ 2, 12, 60, 120, 300, 1800, 28800});

            //7.5 m
            m_tempiTrasporto.Add(( new decimal(7.5)).ToString(), 
                new decimal[] { 10, 15, 60, 120, 300, 1800, 28800 });

            //15 m
            m_tempiTrasporto.Add( ( new decimal(15.0)).ToString(), 
                new decimal[]{ 18, 24, 60, 120, 300, 1800, 28800});
            #endregion

            // Built in every instance, including copies, so the tables never have to be copied or
            // serialized separately.
            InitTabellaTiro();

            // The three Init calls depend only on the time lists, not on each other, so their
            // order among themselves does not matter.
            InitTabellaSpinta();

            InitTabellaTrasporto();
        }

        /// <summary>
        /// Chains to the default constructor first, so the tables exist before the type is set.
        /// </summary>
        public CValSnookCiriello(ETipoAzione tipoAzione):this()
        {
            m_tipoAzione = tipoAzione;
        }

        /// <summary>
        /// The type is passed to this() because CopyFrom does not copy TipoAzione.
        /// </summary>
        public CValSnookCiriello(CValSnookCiriello anExample):this(anExample.TipoAzione)
        {
            // Runs after this(...) has built the tables and set the type, so only measured inputs
            // remain to be copied.
            this.CopyFrom(anExample);
        }

        /// <summary>
        /// Copies measured inputs only; the type and the tables are left as they are. The
        /// description field is written directly, so the setter's empty-check is bypassed.
        /// </summary>
        public void CopyFrom(CValSnookCiriello anExample)
        {
            // Reads the getter, which returns the field as it is, so a null description is copied
            // as null.
            this.m_descrizione = anExample.Descrizione;
            this.m_isMaschio = anExample.m_isMaschio;
            this.m_distanzaOrizzMetri = anExample.m_distanzaOrizzMetri;
            this.m_altezzaManiDaTerra = anExample.m_altezzaManiDaTerra;
            this.m_tempoIntervalloAzioniSec = anExample.m_tempoIntervalloAzioniSec;
            this.m_FI_Misurato = anExample.m_FI_Misurato;
            this.m_FM_Misurato = anExample.m_FM_Misurato;
            this.m_pesoMisurato = anExample.m_pesoMisurato;
        }
        #region Dati generali
        /// <summary>
        /// The getter may return null on a fresh instance, because only the setter refuses empty
        /// values.
        /// </summary>
        public string Descrizione
        {
            get { return m_descrizione; }
            set 
            {
                // Both null and "" are rejected.
                if(string.IsNullOrEmpty(value)) 
                {  
                    // Thrown before assigning, so a rejected value leaves the previous description
                    // in place.
                    throw new ApplicationException("La descrizione non può essere nulla."); 
                }
                m_descrizione = value;
            }
        }
        /// <summary>
        /// Gives an Italian display name for each action type.
        /// </summary>
        public string TipoAzioneAsString
        {
            get
            {
                switch (TipoAzione)
                {
                    case ETipoAzione.undef:
                        return "Indefinito";
                    case ETipoAzione.tiro:
                        return "Tiro";
                    case ETipoAzione.spinta:
                        return "Spinta";
                    case ETipoAzione.trasporto:
                        return "Trasporto";
                    default:
                        // Reached only when an integer outside the enum has been cast to
                        // ETipoAzione.
                        throw new ApplicationException("Tipo azione non prevista in CValSnookCiriello.");
                }
            }
        }
        /// <summary>
        /// Changing the type leaves the inputs alone. The next read of any recommended value or
        /// list uses the new type.
        /// </summary>
        public ETipoAzione TipoAzione
        {
            get { return m_tipoAzione; }
            set { m_tipoAzione = value; }
        }
        /// <summary>
        /// Changing sex switches both the table rows and the height grid, so the same raw height
        /// can snap to a different reference height.
        /// </summary>
        public bool IsMaschio
        {
            get { return m_isMaschio; }
            set { m_isMaschio = value; }
        }
        /// <summary>
        /// Any value is accepted, including negatives, because the lookup only ever uses the
        /// nearest listed distance.
        /// </summary>
        public decimal DistanzaOrizzMetri
        {
            get { return m_distanzaOrizzMetri; }
            set { m_distanzaOrizzMetri = value; }
        }
        public decimal AltezzaManiDaTerra
        {
            get { return m_altezzaManiDaTerra; }
            set { m_altezzaManiDaTerra = value; }
        }
        /// <summary>
        /// Stored in seconds, and the lookup snaps it to the time list that belongs to the snapped
        /// distance.
        /// </summary>
        public decimal TempoIntervalloAzioniSec
        {
            get { return m_tempoIntervalloAzioniSec; }
            set { m_tempoIntervalloAzioniSec = value; }
        }
        #endregion

        #region Tiro o Spinta
        /// <summary>
        /// Measured force matching the first table category.
        /// </summary>
        public decimal FI_Misurato
        {
            get { return m_FI_Misurato; }
            set { m_FI_Misurato = value; }
        }
        public decimal FM_Misurato
        {
            get { return m_FM_Misurato; }
            set { m_FM_Misurato = value; }
        }
        /// <summary>
        /// Tables only exist for pulling and pushing; any other type throws ApplicationException.
        /// </summary>
        public decimal FI_Raccomandato
        {
            get
            {
                decimal dist, alt, temp;
                // Normalization runs before the type check here. For carrying it succeeds and the
                // ApplicationException below follows; for undef, Tempi returns null, so
                // GetNearestValue throws first, on lista[0].
                this.GetNormalizedValues(m_tipoAzione, out dist, out alt, out temp);

                CSnookCirielloTabella t = null;
                if (m_tipoAzione == ETipoAzione.tiro)
                    t = m_tabellaTiro;
                else if (m_tipoAzione == ETipoAzione.spinta)
                    t = m_tabellaSpinta;
                else
                    throw new System.ApplicationException("tipo di azione non prevista");
                // Example: male pulling at 2 m, 145 cm, 6 s builds the key first|1|2|145|6, which
                // holds 14.
                return t.GetTableValue(CSnookCirielloTabella.ECatValue.first, this.IsMaschio, dist, alt, temp);
            }
        }
        /// <summary>
        /// The type is checked before normalizing, so an undef action fails with
        /// ApplicationException instead of inside the lookup.
        /// </summary>
        public decimal FM_Raccomandato
        {
            get
            {
                decimal dist, alt, temp;
                CSnookCirielloTabella t = null;
                if (m_tipoAzione == ETipoAzione.tiro)
                    t = m_tabellaTiro;
                else if (m_tipoAzione == ETipoAzione.spinta)
                    t = m_tabellaSpinta;
                else
                    throw new System.ApplicationException("tipo di azione non prevista");

                this.GetNormalizedValues(m_tipoAzione, out dist, out alt, out temp);
                // Example: the same male pull at 2 m, 145 cm, 6 s reads second|1|2|145|6, which
                // holds 8.
                return t.GetTableValue(CSnookCirielloTabella.ECatValue.second, this.IsMaschio, dist, alt, temp);
            }
        }
        /// <summary>
        /// Marked Serializable so an instance holding these tables can be serialized together with
        /// its owner.
        /// </summary>
        [Serializable]
        private class CSnookCirielloTabella
        {
            /// <summary>
            /// Flat map from the composed key to a boxed decimal, with two entries per time when
            /// there are two columns and one per time when there is one.
            /// </summary>
            private System.Collections.Hashtable m_tabella;
            public CSnookCirielloTabella()
            {
                m_tabella = new System.Collections.Hashtable();
            }
            /// <summary>
            /// first holds the FI value for pulling and pushing and the weight for carrying; second
            /// holds only the FM value.
            /// </summary>
            internal enum ECatValue { first, second }
            /// <summary>
            /// Key layout is "category|sex|distance|height|time", for example "first|1|2|145|6".
            /// Every part uses ToString, so lookups only hit when all values are formatted the same
            /// way as when they were stored.
            /// </summary>
            private string GetKey(ECatValue cat,  bool isMaschio, decimal distanza, decimal altezza, decimal tempo)
            {
                // Builds the key by joining the parts with "|", so no part can run into the next.
                // Example: a female carry at 7.5 m, 70 cm, 10 s gives first|0|7.5|70|10.
                string s = "";
                s += cat.ToString() + "|";
                // Sex is written as 1 or 0, not as the bool text.
                s += (isMaschio ? "1" : "0") + "|";
                s += distanza.ToString() + "|";
                s += altezza.ToString() + "|";
                s += tempo.ToString();
                return s;
            }
            /// <summary>
            /// Stores two values per time: first goes to category first, second to category second.
            /// All three arrays must have the same length. A key that is already present makes
            /// Hashtable.Add throw, so each row can be loaded once only.
            /// </summary>
            internal void SetTableValue(bool isMaschio, decimal distanza, decimal altezza, decimal[] tempi, decimal[] valori1, decimal[] valori2)
            {
                // Both value arrays are checked against the time array before anything is added,
                // so a bad row adds no keys at all.
                if (tempi.Length != valori1.Length)
                {
                    // Throws the base Exception type, not ApplicationException.
                    throw new System.Exception("SetValue() - parametri invalidi.");
                }
                if (tempi.Length != valori2.Length)
                {
                    throw new System.Exception("SetValue() - parametri invalidi.");
                }
                // Index i pairs the i-th time with the i-th value of each column, so each column
                // must follow the order of the time array.
                for(int i=0; i< tempi.Length; i++)
                {
                    string key = this.GetKey(ECatValue.first, isMaschio, distanza, altezza, tempi[i]);
                    m_tabella.Add(key, valori1[i]);
                    key = this.GetKey(ECatValue.second, isMaschio, distanza, altezza, tempi[i]);
                    m_tabella.Add(key, valori2[i]);
                }
            }
            /// <summary>
            /// Single-column form, used by carrying. Only category first is stored, so a lookup
            /// with second finds no key.
            /// </summary>
            internal void SetTableValue(bool isMaschio, decimal distanza, decimal altezza, decimal[] tempi, decimal[] valori1)
            {
                if (tempi.Length != valori1.Length)
                {
                    throw new System.Exception("SetValue() - parametri invalidi.");
                }
                for (int i = 0; i < tempi.Length; i++)
                {
                    string key = this.GetKey(ECatValue.first ,isMaschio, distanza, altezza, tempi[i]);
                    m_tabella.Add(key, valori1[i]);
                }
            }
            /// <summary>
            /// A missing key makes the indexer return null, and unboxing null to decimal throws.
            /// Callers must pass values already snapped by GetNormalizedValues.
            /// </summary>
            internal decimal GetTableValue(ECatValue cat, bool isMaschio, decimal distanza, decimal altezza, decimal tempo)
            {
                // Rebuilds the key with the same formatting as when the row was stored, so a hit
                // needs the exact snapped values.
                string key = this.GetKey(cat, isMaschio, distanza, altezza, tempo);
                return (decimal)this.m_tabella[key];
            }
        }

        /// <summary>
        /// Fills 36 rows: two sexes, six distances and three heights. Each row has as many values
        /// as Tempi gives for its distance: 7 up to 15 m, 5 at 30 and 45 m, and 4 at 60 m.
        /// </summary>
        private void InitTabellaSpinta()
        {
            // Starts from an empty table, so the Add calls below cannot meet keys left by an
            // earlier fill.
            m_tabellaSpinta = new CSnookCirielloTabella();
            decimal dist; //distanza
            //##########################################################################
            // SPINTA MASCHI
            //##########################################################################
            dist = new decimal(2.0);
            // Tempi finds this distance's times in m_tempiTiroSpinta, which the constructor has
            // already filled. In this row, 6 s pairs with 20 and 10, and 28800 s pairs with 31 and
            // 22.
            m_tabellaSpinta.SetTableValue(true, dist, 145, Tempi(dist, ETipoAzione.spinta), new decimal[] { 20, 22, 25, 25, 26, 26, 31 }, new decimal[] { 10, 13, 15, 16, 18, 18, 22 });
            m_tabellaSpinta.SetTableValue(true, dist, 95, Tempi(dist, ETipoAzione.spinta), new decimal[] { 21, 24, 26, 26, 28, 28, 34 }, new decimal[] { 10, 13, 16, 17, 19, 19, 23 });
            m_tabellaSpinta.SetTableValue(true, dist, 65, Tempi(dist, ETipoAzione.spinta), new decimal[] { 19, 22, 24, 24, 25, 26, 31 }, new decimal[] { 10, 13, 16, 16, 18, 19, 23 });
            dist = new decimal(7.5);
            m_tabellaSpinta.SetTableValue(true, dist, 145, Tempi(dist, ETipoAzione.spinta), new decimal[] { 14, 16, 21, 21, 22, 22, 26 }, new decimal[] { 8, 9, 13, 13, 15, 16, 18 });
            m_tabellaSpinta.SetTableValue(true, dist, 95, Tempi(dist, ETipoAzione.spinta), new decimal[] { 16, 18, 23, 23, 25, 25, 30 }, new decimal[] { 8, 10, 13, 13, 15, 15, 18 });
            m_tabellaSpinta.SetTableValue(true, dist, 65, Tempi(dist, ETipoAzione.spinta), new decimal[] { 13, 14, 20, 20, 21, 21, 26 }, new decimal[] { 8, 10, 12, 13, 14, 15, 18 });
            dist = new decimal(15);
            m_tabellaSpinta.SetTableValue(true, dist, 145, Tempi(dist, ETipoAzione.spinta), new decimal[] { 16, 18, 19, 19, 20, 21, 25 }, new decimal[] { 8, 9, 11, 12, 13, 14, 16 });
            m_tabellaSpinta.SetTableValue(true, dist, 95, Tempi(dist, ETipoAzione.spinta), new decimal[] { 18, 21, 22, 22, 23, 24, 28 }, new decimal[] { 8, 10, 11, 12, 13, 13, 16 });
            m_tabellaSpinta.SetTableValue(true, dist, 65, Tempi(dist, ETipoAzione.spinta), new decimal[] { 15, 17, 19, 19, 20, 20, 24 }, new decimal[] { 8, 10, 11, 11, 12, 13, 15 });
            dist = new decimal(30);
            // From 30 m on, the time list starts at 60 s and has five entries, so both value
            // arrays shrink to five.
            m_tabellaSpinta.SetTableValue(true, dist, 145, Tempi(dist, ETipoAzione.spinta), new decimal[] { 15, 16, 19, 19, 24 }, new decimal[] { 8, 10, 12, 13, 16 });
            m_tabellaSpinta.SetTableValue(true, dist, 95, Tempi(dist, ETipoAzione.spinta), new decimal[] { 17, 19, 22, 22, 27 }, new decimal[] { 8, 10, 12, 13, 16 });
            m_tabellaSpinta.SetTableValue(true, dist, 65, Tempi(dist, ETipoAzione.spinta), new decimal[] { 14, 16, 19, 19, 23 }, new decimal[] { 8, 9, 11, 13, 15 });
            dist = new decimal(45);
            m_tabellaSpinta.SetTableValue(true, dist, 145, Tempi(dist, ETipoAzione.spinta), new decimal[] { 13, 14, 16, 16, 20 }, new decimal[] { 7, 8, 10, 11, 13 });
            m_tabellaSpinta.SetTableValue(true, dist, 95, Tempi(dist, ETipoAzione.spinta), new decimal[] { 14, 16, 19, 19, 23 }, new decimal[] { 7, 8, 9, 11, 13 });
            m_tabellaSpinta.SetTableValue(true, dist, 65, Tempi(dist, ETipoAzione.spinta), new decimal[] { 12, 14, 16, 16, 20 }, new decimal[] { 7, 8, 9, 11, 13 });
            dist = new decimal(60);
            // No second values exist at 60 m for male pushing, so zeros are stored;
            // FM_Raccomandato returns 0 there and IRM becomes null.
            m_tabellaSpinta.SetTableValue(true, dist, 145, Tempi(dist, ETipoAzione.spinta), new decimal[] { 12, 14, 14, 18 }, new decimal[4]);
            m_tabellaSpinta.SetTableValue(true, dist, 95, Tempi(dist, ETipoAzione.spinta), new decimal[] { 14, 16, 16, 20 }, new decimal[4]);
            m_tabellaSpinta.SetTableValue(true, dist, 65, Tempi(dist, ETipoAzione.spinta), new decimal[] { 12, 14, 14, 17 }, new decimal[4]);

            //##########################################################################
            // SPINTA FEMMINE
            //##########################################################################
            dist = new decimal(2.0);
            // Female rows use the heights 135, 90 and 60 instead of the male 145, 95 and 65, to
            // match TiroSpinta_AltezzaManiCM.
            m_tabellaSpinta.SetTableValue(false, dist, 135, Tempi(dist, ETipoAzione.spinta), new decimal[] { 14, 15, 17, 18, 20, 21, 22 }, new decimal[] { 6, 8, 10, 10, 11, 12, 14 });
            m_tabellaSpinta.SetTableValue(false, dist, 90, Tempi(dist, ETipoAzione.spinta), new decimal[] { 14, 15, 17, 18, 20, 21, 22 }, new decimal[] { 6, 7, 9, 9, 10, 11, 13 });
            m_tabellaSpinta.SetTableValue(false, dist, 60, Tempi(dist, ETipoAzione.spinta), new decimal[] { 11, 12, 14, 14, 16, 17, 18 }, new decimal[] { 5, 6, 8, 8, 9, 9, 12 });
            dist = new decimal(7.5);
            m_tabellaSpinta.SetTableValue(false, dist, 135, Tempi(dist, ETipoAzione.spinta), new decimal[] { 15, 16, 16, 16, 18, 19, 20 }, new decimal[] { 6, 7, 7, 7, 8, 9, 11 });
            m_tabellaSpinta.SetTableValue(false, dist, 90, Tempi(dist, ETipoAzione.spinta), new decimal[] { 14, 15, 16, 17, 19, 19, 21 }, new decimal[] { 6, 7, 8, 8, 9, 9, 11 });
            m_tabellaSpinta.SetTableValue(false, dist, 60, Tempi(dist, ETipoAzione.spinta), new decimal[] { 11, 12, 14, 14, 16, 16, 17 }, new decimal[] { 6, 7, 7, 7, 8, 9, 11 });
            dist = new decimal(15);
            m_tabellaSpinta.SetTableValue(false, dist, 135, Tempi(dist, ETipoAzione.spinta), new decimal[] { 12, 14, 14, 14, 15, 16, 17 }, new decimal[] { 5, 6, 6, 6, 7, 7, 9 });
            m_tabellaSpinta.SetTableValue(false, dist, 90, Tempi(dist, ETipoAzione.spinta), new decimal[] { 11, 13, 14, 14, 16, 16, 17 }, new decimal[] { 5, 6, 6, 7, 7, 8, 10});
            m_tabellaSpinta.SetTableValue(false, dist, 60, Tempi(dist, ETipoAzione.spinta), new decimal[] { 9, 11, 12, 12, 13, 14, 15 }, new decimal[] { 5, 6, 6, 6, 7, 7, 9 });
            dist = new decimal(30);
            m_tabellaSpinta.SetTableValue(false, dist, 135, Tempi(dist, ETipoAzione.spinta), new decimal[] { 12, 13, 14, 15, 17 }, new decimal[] { 5, 6, 6, 6, 8 });
            m_tabellaSpinta.SetTableValue(false, dist, 90, Tempi(dist, ETipoAzione.spinta), new decimal[] { 12, 14, 15, 16, 18 }, new decimal[] { 5, 6, 6, 7, 9 });
            m_tabellaSpinta.SetTableValue(false, dist, 60, Tempi(dist, ETipoAzione.spinta), new decimal[] { 11, 12, 12, 13, 15 }, new decimal[] { 5, 6, 6, 6, 8 });
            dist = new decimal(45);
            m_tabellaSpinta.SetTableValue(false, dist, 135, Tempi(dist, ETipoAzione.spinta), new decimal[] { 12, 13, 14, 15, 17 }, new decimal[] { 5, 5, 5, 6, 8 });
            m_tabellaSpinta.SetTableValue(false, dist, 90, Tempi(dist, ETipoAzione.spinta), new decimal[] { 12, 14, 15, 16, 18 }, new decimal[] { 5, 6, 6, 6, 8 });
            m_tabellaSpinta.SetTableValue(false, dist, 60, Tempi(dist, ETipoAzione.spinta), new decimal[] { 11, 12, 12, 13, 15 }, new decimal[] { 5, 5, 5, 6, 7 });
            dist = new decimal(60);
            m_tabellaSpinta.SetTableValue(false, dist, 135, Tempi(dist, ETipoAzione.spinta), new decimal[] { 12, 13, 14, 15 }, new decimal[] { 4, 4, 4, 6 });
            m_tabellaSpinta.SetTableValue(false, dist, 90, Tempi(dist, ETipoAzione.spinta), new decimal[] { 12, 13, 14, 16 }, new decimal[] { 4, 4, 5, 6 });
            m_tabellaSpinta.SetTableValue(false, dist, 60, Tempi(dist, ETipoAzione.spinta), new decimal[] { 10, 11, 12, 13 }, new decimal[] { 4, 4, 4, 6 });
        }
        /// <summary>
        /// Same layout as InitTabellaSpinta, 36 rows, but every row here has real second values,
        /// including at 60 m.
        /// </summary>
        private void InitTabellaTiro()
        {
            m_tabellaTiro = new CSnookCirielloTabella();
            decimal dist; //distanza
            //##########################################################################
            // Tiro MASCHI
            //##########################################################################
            dist = new decimal(2.0);
            // Example: at 2 m and 145 cm a man pulling every 12 s gets 16 for the first value and
            // 10 for the second.
            m_tabellaTiro.SetTableValue(true, dist, 145, Tempi(dist, ETipoAzione.tiro), new decimal[] { 14, 16, 18, 18, 19, 19, 23 }, new decimal[] { 8, 10, 12, 13, 15, 15, 18 });
            m_tabellaTiro.SetTableValue(true, dist, 95, Tempi(dist, ETipoAzione.tiro), new decimal[] { 19, 22, 25, 25, 27, 27, 32 }, new decimal[] { 10, 13, 16, 17, 19, 20, 24 });
            m_tabellaTiro.SetTableValue(true, dist, 65, Tempi(dist, ETipoAzione.tiro), new decimal[] { 22, 25, 28, 28, 30, 30, 36 }, new decimal[] { 11, 14, 17, 18, 20, 21, 25 });
            dist = new decimal(7.5);
            m_tabellaTiro.SetTableValue(true, dist, 145, Tempi(dist, ETipoAzione.tiro), new decimal[] { 11, 13, 16, 16, 17, 18, 21 }, new decimal[] { 6, 8, 10, 11, 12, 12, 15 });
            m_tabellaTiro.SetTableValue(true, dist, 95, Tempi(dist, ETipoAzione.tiro), new decimal[] { 15, 18, 23, 23, 24, 24, 29 }, new decimal[] { 8, 10, 13, 14, 16, 16, 19 });
            m_tabellaTiro.SetTableValue(true, dist, 65, Tempi(dist, ETipoAzione.tiro), new decimal[] { 18, 20, 26, 26, 27, 28, 33 }, new decimal[] { 9, 11, 14, 15, 17, 17, 20 });
            dist = new decimal(15);
            m_tabellaTiro.SetTableValue(true, dist, 145, Tempi(dist, ETipoAzione.tiro), new decimal[] { 13, 15, 15, 15, 16, 17, 20 }, new decimal[] { 7, 8, 9, 9, 10, 11, 13 });
            m_tabellaTiro.SetTableValue(true, dist, 95, Tempi(dist, ETipoAzione.tiro), new decimal[] { 18, 20, 21, 21, 23, 23, 28 }, new decimal[] { 9, 10, 12, 12, 14, 14, 17 });
            m_tabellaTiro.SetTableValue(true, dist, 65, Tempi(dist, ETipoAzione.tiro), new decimal[] { 20, 23, 24, 24, 26, 26, 31 }, new decimal[] { 9, 11, 12, 13, 15, 15, 18 });
            dist = new decimal(30);
            m_tabellaTiro.SetTableValue(true, dist, 145, Tempi(dist, ETipoAzione.tiro), new decimal[] { 12, 13, 15, 15, 19 }, new decimal[] { 7, 8, 9, 11, 13 });
            m_tabellaTiro.SetTableValue(true, dist, 95, Tempi(dist, ETipoAzione.tiro), new decimal[] { 16, 18, 21, 21, 26 }, new decimal[] { 9, 10, 12, 14, 17 });
            m_tabellaTiro.SetTableValue(true, dist, 65, Tempi(dist, ETipoAzione.tiro), new decimal[] { 18, 21, 24, 24, 30 }, new decimal[] { 9, 11, 13, 15, 18 });
            dist = new decimal(45);
            m_tabellaTiro.SetTableValue(true, dist, 145, Tempi(dist, ETipoAzione.tiro), new decimal[] { 10, 11, 13, 13, 16 }, new decimal[] { 6, 7, 8, 9, 10 });
            m_tabellaTiro.SetTableValue(true, dist, 95, Tempi(dist, ETipoAzione.tiro), new decimal[] { 14, 16, 18, 18, 23 }, new decimal[] { 7, 9, 10, 12, 14 });
            m_tabellaTiro.SetTableValue(true, dist, 65, Tempi(dist, ETipoAzione.tiro), new decimal[] { 16, 18, 21, 21, 26 }, new decimal[] { 8, 9, 11, 12, 15 });
            dist = new decimal(60);
            m_tabellaTiro.SetTableValue(true, dist, 145, Tempi(dist, ETipoAzione.tiro), new decimal[] { 10, 11, 11, 14 }, new decimal[] { 6, 6, 7, 9 });
            m_tabellaTiro.SetTableValue(true, dist, 95, Tempi(dist, ETipoAzione.tiro), new decimal[] { 13, 16, 16, 19 }, new decimal[] { 7, 9, 10, 12 });
            m_tabellaTiro.SetTableValue(true, dist, 65, Tempi(dist, ETipoAzione.tiro), new decimal[] { 15, 18, 18, 22 }, new decimal[] { 8, 9, 10, 12 });

            //##########################################################################
            // Tiro FEMMINE
            //##########################################################################
            dist = new decimal(2.0);
            // Female pulling rows follow the female height set, and the same row lengths as the
            // male rows.
            m_tabellaTiro.SetTableValue(false, dist, 135, Tempi(dist, ETipoAzione.tiro), new decimal[] { 13, 16, 17, 18, 20, 21, 22 }, new decimal[] { 6, 9, 10, 10, 11, 12, 15 });
            m_tabellaTiro.SetTableValue(false, dist, 90, Tempi(dist, ETipoAzione.tiro), new decimal[] { 14, 16, 18, 19, 21, 22, 23 }, new decimal[] { 6, 9, 10, 10, 11, 12, 14 });
            m_tabellaTiro.SetTableValue(false, dist, 60, Tempi(dist, ETipoAzione.tiro), new decimal[] { 15, 17, 19, 20, 22, 23, 24 }, new decimal[] { 5, 8, 9, 9, 10, 11, 13 });
            dist = new decimal(7.5);
            m_tabellaTiro.SetTableValue(false, dist, 135, Tempi(dist, ETipoAzione.tiro), new decimal[] { 13, 14, 16, 16, 18, 19, 20 }, new decimal[] { 7, 8, 9, 9, 10, 11, 13 });
            m_tabellaTiro.SetTableValue(false, dist, 90, Tempi(dist, ETipoAzione.tiro), new decimal[] { 14, 15, 16, 17, 19, 20, 21 }, new decimal[] { 7, 8, 9, 9, 10, 10, 13 });
            m_tabellaTiro.SetTableValue(false, dist, 60, Tempi(dist, ETipoAzione.tiro), new decimal[] { 15, 16, 17, 18, 20, 21, 22 }, new decimal[] { 6, 7, 8, 8, 9, 10, 12 });
            dist = new decimal(15);
            m_tabellaTiro.SetTableValue(false, dist, 135, Tempi(dist, ETipoAzione.tiro), new decimal[] { 10, 12, 13, 14, 15, 16, 17 }, new decimal[] { 6, 7, 7, 8, 8, 9, 11 });
            m_tabellaTiro.SetTableValue(false, dist, 90, Tempi(dist, ETipoAzione.tiro), new decimal[] { 10, 12, 14, 14, 16, 17, 18 }, new decimal[] { 5, 6, 7, 7, 8, 9, 11 });
            m_tabellaTiro.SetTableValue(false, dist, 60, Tempi(dist, ETipoAzione.tiro), new decimal[] { 11, 13, 15, 15, 17, 18, 19 }, new decimal[] { 5, 6, 7, 7, 7, 8, 10 });
            dist = new decimal(30);
            m_tabellaTiro.SetTableValue(false, dist, 135, Tempi(dist, ETipoAzione.tiro), new decimal[] { 12, 13, 14, 15, 17 }, new decimal[] { 6, 7, 7, 8, 10 });
            m_tabellaTiro.SetTableValue(false, dist, 90, Tempi(dist, ETipoAzione.tiro), new decimal[] { 13, 14, 15, 16, 18 }, new decimal[] { 6, 7, 7, 7, 10 });
            m_tabellaTiro.SetTableValue(false, dist, 60, Tempi(dist, ETipoAzione.tiro), new decimal[] { 13, 14, 15, 17, 19 }, new decimal[] { 6, 6, 6, 7, 9 });
            dist = new decimal(45);
            m_tabellaTiro.SetTableValue(false, dist, 135, Tempi(dist, ETipoAzione.tiro), new decimal[] { 12, 13, 14, 15, 17 }, new decimal[] { 6, 6, 7, 7, 9 });
            m_tabellaTiro.SetTableValue(false, dist, 90, Tempi(dist, ETipoAzione.tiro), new decimal[] { 13, 14, 15, 16, 18 }, new decimal[] { 5, 6, 6, 7, 9 });
            m_tabellaTiro.SetTableValue(false, dist, 60, Tempi(dist, ETipoAzione.tiro), new decimal[] { 13, 14, 15, 17, 19 }, new decimal[] { 5, 6, 6, 6, 8 });
            dist = new decimal(60);
            m_tabellaTiro.SetTableValue(false, dist, 135, Tempi(dist, ETipoAzione.tiro), new decimal[] { 12, 13, 14, 15 }, new decimal[] { 5, 5, 5, 7 });
            m_tabellaTiro.SetTableValue(false, dist, 90, Tempi(dist, ETipoAzione.tiro), new decimal[] { 12, 13, 14, 16 }, new decimal[] { 5, 5, 5, 7 });
            m_tabellaTiro.SetTableValue(false, dist, 60, Tempi(dist, ETipoAzione.tiro), new decimal[] { 13, 14, 15, 17 }, new decimal[] { 4, 5, 5, 6 });
        }
        #region Lettura dai valori misurati
        /// <summary>
        /// Returns a new array on each read, so a caller that changes it cannot alter later
        /// lookups.
        /// </summary>
        private static decimal[] TiroSpinta_DistanzeMetri
        {
            get
            {
                decimal dist = new decimal(2.0);
                // Must be in the same order as, and format the same as, the keys of
                // m_tempiTiroSpinta, because snapped values are reused as lookup keys.
                decimal[] x = { dist, 7.5M, 15, 30, 45, 60 };
                return x;                 
            }
        }
        /// <summary>
        /// Heights depend on sex and must match the heights used in InitTabellaTiro and
        /// InitTabellaSpinta for that sex.
        /// </summary>
        private decimal[] TiroSpinta_AltezzaManiCM
        {
            get 
            {
                // Follows IsMaschio at the moment of reading, so it must be read after sex has
                // been set.
                if (IsMaschio)
                {
                    decimal[] x = { 145, 95, 65 };
                    return x; 
                }
                else
                {
                    decimal[] x = { 135, 90, 60 };
                    return x;
                }
            }
        }
        /// <summary>
        /// Only three distances, which matches the three keys of m_tempiTrasporto.
        /// </summary>
        private static decimal[] Trasporto_DistanzeMetri
        {
            get
            {
                decimal dist = new decimal(2.0);
                decimal[] x = { dist, 7.5M, 15 };
                return x;
            }
        }
        /// <summary>
        /// Heights must match those used in InitTabellaTrasporto for each sex.
        /// </summary>
        private decimal[] Trasporto_AltezzaManiCM
        {
            // Carrying heights are lower and fewer than the pulling and pushing heights, two per
            // sex.
            get
            {
                if (IsMaschio)
                {
                    decimal[] x = { 110, 80 };
                    return x;
                }
                else
                {
                    decimal[] x = { 100, 70 };
                    return x;
                }
            }
        }
        #endregion
        #endregion
        #region Trasporto
        /// <summary>
        /// Fills 12 single-column rows: two sexes, three distances and two heights, each with seven
        /// values that match the seven times stored for each carrying distance.
        /// </summary>
        private void InitTabellaTrasporto()
        {
            m_tabellaTrasporto = new CSnookCirielloTabella();
            decimal dist;
            //##########################################################################
            // Trasporto
            //##########################################################################
            dist = 2M;
            // Example: a man carrying at 2 m and 110 cm every 2 s gets 10, and every 8 h (28800 s)
            // gets 25.
            m_tabellaTrasporto.SetTableValue(true, dist, 110, Tempi(dist, ETipoAzione.trasporto), new decimal[] { 10, 14, 17, 17, 19, 21, 25 });
            m_tabellaTrasporto.SetTableValue(true, dist, 80, Tempi(dist, ETipoAzione.trasporto), new decimal[] { 13, 17, 21, 21, 23, 26, 31 });
            dist = 7.5M;
            m_tabellaTrasporto.SetTableValue(true, dist, 110, Tempi(dist, ETipoAzione.trasporto), new decimal[] { 9, 11, 15, 15, 17, 19, 22 });
            m_tabellaTrasporto.SetTableValue(true, dist, 80, Tempi(dist, ETipoAzione.trasporto), new decimal[] { 11, 14, 18, 19, 21, 23, 27 });
            // Only the decimal value matters to the key, so an integer literal reaches the same 15
            // m entry as new decimal(15.0).
            dist = 15;
            m_tabellaTrasporto.SetTableValue(true, dist, 110, Tempi(dist, ETipoAzione.trasporto), new decimal[] { 10, 11, 13, 13, 15, 17, 20 });
            m_tabellaTrasporto.SetTableValue(true, dist, 80, Tempi(dist, ETipoAzione.trasporto), new decimal[] { 13, 15, 17, 18, 20, 22, 26 });
            dist = new decimal(2.0);

            // Female carrying rows use the heights 100 and 70, matching Trasporto_AltezzaManiCM.
            m_tabellaTrasporto.SetTableValue(false, dist, 100, Tempi(dist, ETipoAzione.trasporto), new decimal[] { 11, 12, 13, 13, 13, 13, 18 });
            m_tabellaTrasporto.SetTableValue(false, dist, 70, Tempi(dist, ETipoAzione.trasporto), new decimal[] { 13, 14, 16, 16, 16, 16, 22 });
            dist = new decimal(7.5);
            m_tabellaTrasporto.SetTableValue(false, dist, 100, Tempi(dist, ETipoAzione.trasporto), new decimal[] { 9, 10, 13, 13, 13, 13, 18 });
            m_tabellaTrasporto.SetTableValue(false, dist, 70, Tempi(dist, ETipoAzione.trasporto), new decimal[] { 10, 11, 14, 14, 14, 14, 20 });
            dist = new decimal(15);
            m_tabellaTrasporto.SetTableValue(false, dist, 100, Tempi(dist, ETipoAzione.trasporto), new decimal[] { 10, 11, 12, 12, 12, 12, 16 });
            m_tabellaTrasporto.SetTableValue(false, dist, 70, Tempi(dist, ETipoAzione.trasporto), new decimal[] { 12, 12, 14, 14, 14, 14, 19 });
        }
        /// <summary>
        /// Measured weight, divided by PesoRaccomandato in IndiceDiRischio.
        /// </summary>
        public decimal PesoMisurato
        {
            get { return m_pesoMisurato; }
            set { m_pesoMisurato = value; }
        }
        /// <summary>
        /// Normalization runs before the type check, so the kind of exception for a wrong type
        /// depends on that order.
        /// </summary>
        public decimal PesoRaccomandato
        {
            get
            {
                decimal dist, alt, temp;
                // For pulling or pushing, normalization succeeds and the check below throws
                // ApplicationException; for undef, Tempi returns null and GetNearestValue throws
                // first.
                this.GetNormalizedValues(m_tipoAzione, out dist, out alt, out temp);
                CSnookCirielloTabella t = this.m_tabellaTrasporto;
                if(m_tipoAzione != ETipoAzione.trasporto)
                    throw new System.ApplicationException("tipo di azione non prevista");
                // Carrying keeps its weight in the first category, the only category its rows
                // store.
                return t.GetTableValue(CSnookCirielloTabella.ECatValue.first, this.IsMaschio, dist, alt, temp);
            }
        }
        #endregion

        #region Risultati comuni
        /// <summary>
        /// null only for undef. Carrying gives measured weight over recommended weight. Pushing and
        /// pulling take the larger of the two force ratios. Example: IRI 0.90 and IRM 1.20 gives
        /// 1.20, which is classed as rischio.
        /// </summary>
        public decimal? IndiceDiRischio
        {
            // Example for carrying: a man at 2 m, 110 cm, 2 s has a recommended value of 10, so a
            // measured 12 gives 1.2.
            get
            {
                if (this.TipoAzione == ETipoAzione.undef)
                    return null;
                else if(this.TipoAzione == ETipoAzione.trasporto)
                    return PesoMisurato / PesoRaccomandato;
                else
                {
                    // IRM is null where the table holds no second value, and then IRI alone
                    // decides.
                    if (!this.IRM.HasValue)
                        return this.IRI;
                    else
                        return Math.Max(this.IRI, this.IRM.Value);
                }
            }
        }
        /// <summary>
        /// "---" marks an undef action, where no index exists.
        /// </summary>
        public string IndiceDiRischioAsString
        {
            get
            {
                // Read once and kept in a local, so the whole index chain is evaluated a single
                // time here.
                decimal? rischio = this.IndiceDiRischio;
                if (!rischio.HasValue)
                    return "---";
                // F2 always shows two decimals, so 1.2 prints as 1.20, using the current culture's
                // decimal separator.
                return rischio.Value.ToString("F2");
            }
        }
        /// <summary>
        /// undef marks an index that cannot be computed. The other three values rise with the
        /// index.
        /// </summary>
        public enum ESituazione
        {
            undef,
            accettabile,
            attenzione,
            rischio
        }
        public ESituazione Situazione
        {
            get
            {
                // A null index only comes from an undef action, so that is the only case that
                // classes as undef.
                decimal? indice = this.IndiceDiRischio;
                if (!indice.HasValue)
                    return ESituazione.undef;
                else
                {
                    // Bounds are inclusive: exactly 0.85 is accettabile and exactly 1.00 is
                    // attenzione. Example: 0.86 is attenzione and 1.01 is rischio.
                    if (indice.Value <= CDvrAttivitaFattoreRischioCaricoFisico.SNOOK_NIOSH_LIM1)
                        return ESituazione.accettabile;
                    else if (indice.Value <= CDvrAttivitaFattoreRischioCaricoFisico.SNOOK_NIOSH_LIM2)
                        return ESituazione.attenzione;
                    else
                        return ESituazione.rischio;
                }
            }
        }
        /// <summary>
        /// Every enum value returns; the throw only runs for a value outside the enum.
        /// </summary>
        public static string SituazioneToString(ESituazione s)
        {
            // Maps each class to the Italian wording used in reports.
            switch(s)
            {
                case ESituazione.undef:
                    return "non valutabile";
                    
                case ESituazione.accettabile:
                    return "accettabile";
                case ESituazione.attenzione:
                    return "livello di attenzione";
                case ESituazione.rischio:
                    return "livello di rischio";
            }
            // Reached only when an integer outside the enum has been cast to ESituazione.
            throw new NotImplementedException();
        }
        /// <summary>
        /// Recomputes the index on each read by going through Situazione.
        /// </summary>
        public string SituazioneAsString
        {
            get
            {
                return SituazioneToString(this.Situazione);
            }
        }
        /// <summary>
        /// Text stays black except on red, where it turns white to keep contrast.
        /// </summary>
        public void SituazioneColori(out System.Drawing.Color back, out System.Drawing.Color fore)
        {
            // Set before the switch, so only the rischio branch has to change it.
            fore = System.Drawing.Color.Black;
            switch (this.Situazione)
            {
                case ESituazione.undef:
                    // Neutral grey for a task that cannot be rated.
                    back = System.Drawing.Color.FromArgb(176, 176, 176);
                    return;
                case ESituazione.accettabile:
                    // Green background for the acceptable class.
                    back = System.Drawing.Color.FromArgb(0x99, 0xCC, 0x00);
                    return;
                case ESituazione.attenzione:
                    back = System.Drawing.Color.Yellow;
                    return;
                case ESituazione.rischio:
                    fore = System.Drawing.Color.White;
                    back = System.Drawing.Color.Red;
                    return;
            }
            // Reached only when Situazione returns a value outside the enum.
            throw new NotImplementedException();
        }

        /// <summary>
        /// The limits written into these sentences are literals, separate from the constants
        /// Situazione compares against, so both must be changed together.
        /// </summary>
        public string SituazioneCommento
        {
            get
            {
                switch (this.Situazione)
                {
                    case ESituazione.undef:
                        return "poichè l'indice risulta indefinito non è possibile stabilire quanto la situazione sia a rischio.";
                    case ESituazione.accettabile:
                        // Each sentence begins with "poichè" and is meant to be followed by the
                        // matching SituazioneProvvedimentiSuggeriti sentence, which begins with
                        // "pertanto".
                        return "poichè l'indice risulta inferiore a "
                            + 0.85M.ToString("F2")
                            + " la situazione è ritenuta ad un LIVELLO ACCETTABILE.";
                    case ESituazione.attenzione:
                        return "poichè l'indice risulta compreso tra "
                            + 0.85M.ToString("F2")
                            + " e "
                            + 1.0M.ToString("F2")
                            + " la situazione è ritenuta ad un LIVELLO DI ATTENZIONE.";
                    case ESituazione.rischio:
                        return "poichè l'indice risulta superiore a "
                            + 1.0M.ToString("F2")
                            + " la situazione è ritenuta ad un LIVELLO DI RISCHIO.";
                }
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Picks the measures to recommend from the same class as SituazioneCommento, so the two
        /// sentences always agree with each other.
        /// </summary>
        public string SituazioneProvvedimentiSuggeriti
        {
            get
            {
                switch(this.Situazione)
                {
                    case ESituazione.undef:
                        return "pertanto non è possibile fornire alcun suggerimento sui provvedimenti da adottare.";
                    case ESituazione.accettabile:
                        return "pertanto non è neccessario adottare alcun provvedimento.";
                    case ESituazione.attenzione:
                        return "pertanto si suggerisce di addottare provvedimenti relativi a sorvaglianza sanitaria e formazione, informazione e addestramento.";
                    case ESituazione.rischio:
                        return "pertanto si suggeriscono interventi di prevenzione e protezione e di addottare provvedimenti relativi a sorvaglianza sanitaria e formazione, informazione e addestramento.";
                }
                throw new NotImplementedException();
            }
        }
        #endregion

        #region Risultati per Spinta e tiro
        /// <summary>
        /// A recommended value of 0 means there is no reference value, so the division is skipped
        /// and null is returned.
        /// </summary>
        public decimal? IRM
        {
            // FM_Raccomandato is read once for the test and again for the division, each time
            // redoing the normalization and the lookup. Carrying or undef makes the first read
            // throw.
            get
            {
                if(this.FM_Raccomandato == 0M)
                    return null;
                else
                    return this.FM_Misurato / this.FM_Raccomandato;
            }
        }
        /// <summary>
        /// Always evaluated for pushing and pulling; the FI table rows hold no zeros.
        /// </summary>
        public decimal IRI
        {
            // Example: a man pulling at 2 m, 145 cm, 6 s has a recommended value of 14, so a
            // measured 21 gives 1.5.
            get{return this.FI_Misurato / this.FI_Raccomandato;}
        }
        /// <summary>
        /// One value when IRM is null, otherwise "IRI - IRM", both with two decimals.
        /// </summary>
        public string IRI_IRM
        {
            get
            {
                // Only pulling and pushing reach IRI and IRM, because FI_Raccomandato throws for
                // any other type.
                if (this.TipoAzione == ETipoAzione.tiro || this.TipoAzione == ETipoAzione.spinta)
                {
                    decimal? irm = this.IRM;
                    if (!irm.HasValue)
                        return this.IRI.ToString("F2");
                    else
                        return this.IRI.ToString("F2") + " - " + this.IRM.Value.ToString("F2");
                }
                else
                    return "---";
            }
        }
        #endregion

        /// <summary>
        /// The list depends on TipoAzione only, so change the type before reading it.
        /// </summary>
        public decimal[] ListaDistanze
        {
            // Undef falls into the pulling and pushing list, so the list always has entries.
            get
            {
                if (TipoAzione == ETipoAzione.trasporto)
                    return Trasporto_DistanzeMetri;
                else
                    return TiroSpinta_DistanzeMetri;
            }
        }
        /// <summary>
        /// Labels must list the same frequencies, in the same order, as the seconds arrays in the
        /// constructor for the snapped distance. Example: pushing at 40 m snaps to 45 m, which
        /// gives five labels, the same as the 45 m array.
        /// </summary>
        public string[] ListaTempi
        {
            get
            {
                // Filled by GetNormalizedValues; only dist is used below.
                decimal dist, alt, temp;
                // An undefined action reads the pulling and pushing distances, as ListaDistanze does.
                this.GetNormalizedValues(TipoAzione == ETipoAzione.trasporto ? ETipoAzione.trasporto : ETipoAzione.spinta, out dist, out alt, out temp);
                // dist is always one of the listed distances, so each <= test below matches
                // exactly one table distance.
                if (TipoAzione == ETipoAzione.trasporto)
                {
                    // Example: carrying at 10 m snaps to 7.5 m (2.5 away against 5 from 15 m), so
                    // the second branch gives labels for 10 s and 15 s.
                    if (dist <= 2M)
                    {
                        string[] t = { "2s", "12s", "1m", "2m", "5m", "30m", "8h" };
                        return t;
                    }
                    else if (dist <= 7.5M)
                    {
                        string[] t = { "10s", "15s", "1m", "2m", "5m", "30m", "8h" };
                        return t;
                    }
                    else
                    {
                        string[] t = { "18s", "24s", "1m", "2m", "5m", "30m", "8h" };
                        return t;
                    }
                }
                else
                {
                    // The label order here mirrors the order of the seconds arrays in the
                    // constructor, such as 6 s and 12 s for 2 m.
                    if (dist <= 2M)
                    {
                        string[] t = { "6s", "12s", "1m", "2m", "5m", "30m", "8h" };
                        return t;
                    }
                    else if (dist <= 7.5M)
                    {
                        string[] t = { "15s", "22s", "1m", "2m", "5m", "30m", "8h" };
                        return t;
                    }
                    else if (dist <= 15M)
                    {
                        string[] t = { "25s", "35s", "1m", "2m", "5m", "30m", "8h" };
                        return t;
                    }
                    else if (dist <= 30M)
                    {
                        // 30 m and 45 m share the same five times in the constructor, so their
                        // labels are also the same.
                        string[] t = { "1m", "2m", "5m", "30m", "8h" };
                        return t;
                    }
                    else if (dist <= 45M)
                    {
                        string[] t = { "1m", "2m", "5m", "30m", "8h" };
                        return t;
                    }
                    else
                    {
                        // Only 60 m reaches this branch; its time list starts at 120 s, so there
                        // are four labels.
                        string[] t = { "2m", "5m", "30m", "8h" };
                        return t;
                    }
                }
            }
        }
        /// <summary>
        /// Same values as Trasporto_AltezzaManiCM and TiroSpinta_AltezzaManiCM, and they must stay
        /// in line with them.
        /// </summary>
        public decimal[] ListaAltezzeCm
        {
            // Returns a new array on each read, and the result follows both TipoAzione and
            // IsMaschio.
            get
            {
                if (TipoAzione == ETipoAzione.trasporto)
                {
                    if (IsMaschio)
                    {
                        decimal[] x = { 110, 80 };
                        return x;
                    }
                    else
                    {
                        decimal[] x = { 100, 70 };
                        return x;
                    }
                }
                else
                {
                    if (IsMaschio)
                    {
                        decimal[] x = { 145, 95, 65 };
                        return x;
                    }
                    else
                    {
                        decimal[] x = { 135, 90, 60 };
                        return x;
                    }
                }
            }
        }
        /// <summary>
        /// Picks the largest unit that divides exactly. Examples: 28800 gives "8h", 120 gives "2m",
        /// 90 gives "90s". Zero prints as "0h".
        /// </summary>
        public string TempoIntervalloAzioniAsString
        {
            get
            {
                // Uses decimal remainders, so fractional values still work: 1.5 is not a whole
                // minute and prints as "1.5s", while 7200 prints as "2h".
                decimal sec = this.TempoIntervalloAzioniSec;
                
                if (sec % 3600 == 0)
                    return (sec / 3600).ToString() + "h";
                else if (sec % 60 == 0)
                    return (sec / 60).ToString() + "m";
                else
                    return (sec).ToString() + "s";
            }
        }
        /// <summary>
        /// Reads digits up to the first s, m or h, ignoring any other character, and uses seconds
        /// when no unit is found. Examples: "30m" gives 1800, "8h" gives 28800, "12" gives 12. Text
        /// with no digits counts as 2. A null string throws at Trim, and a number too large for int
        /// makes int.Parse throw.
        /// </summary>
        public void SetTempoIntervalloAzioni(string sTempo)
        {
            // Trim removes only outer spaces; spaces inside the text are skipped by the loop
            // below.
            sTempo = sTempo.Trim();
            string sNumeri = string.Empty;
            string sLettera = "s";
            int n;
            // Digits are gathered across any other characters, so "1 2m" reads as 12 minutes and a
            // minus sign is dropped.
            for(n=0; n < sTempo.Length; n++)
            {
                // Example: "5 min" gathers 5, then stops at 'm' and gives 300 seconds.
                if (sTempo[n] >= '0' && sTempo[n] <= '9')
                    sNumeri += sTempo[n];
                else if (sTempo[n] == 's' || sTempo[n] == 'm' || sTempo[n] == 'h')
                {
                    // The first unit letter ends the scan, so any digits after it are ignored.
                    // Only lower case letters count, so "2H" is read as 2 seconds.
                    sLettera = sTempo[n].ToString();
                    break;
                }
            }
            // The value is multiplied after parsing, so "1m" and "60s" both store 60.
            if (string.IsNullOrEmpty(sNumeri))
                sNumeri = "2";
            // sNumeri holds only ASCII digits here, so the parse fails only on overflow.
            int t = int.Parse(sNumeri);
            // sLettera always holds s, m or h, so exactly one branch assigns the value.
            if (sLettera == "s")
                this.TempoIntervalloAzioniSec = t;
            else if (sLettera == "m")
                this.TempoIntervalloAzioniSec = 60 * t;
            else if (sLettera == "h")
                this.TempoIntervalloAzioniSec = 60 * 60 * t;
        }

        /// <summary>
        /// Snaps the raw inputs onto the grid the tables were filled with. Distance is snapped
        /// first because the allowed times depend on the chosen distance. Example: push at 20 m and
        /// 100 s snaps to 15 m, then to 120 s from {25, 35, 60, 120, ...}.
        /// </summary>
        private void GetNormalizedValues(ETipoAzione tipoAzione, out decimal distanzaRif, out decimal altezzaRif, out decimal tempoRif)
        {
            // Uses the type passed in rather than the field, so ListaTempi can ask for pushing
            // values while the instance is still undef.
            if (tipoAzione == ETipoAzione.trasporto)
            {
                // Carrying distances stop at 15 m, so anything beyond snaps to 15.
                distanzaRif = GetNearestValue(Trasporto_DistanzeMetri, this.DistanzaOrizzMetri);
                // Example: a woman carrying at 85 cm is 15 from both 100 and 70, and the tie goes
                // to 70.
                altezzaRif = GetNearestValue(this.Trasporto_AltezzaManiCM, this.AltezzaManiDaTerra);
            }
            else
            {
                // Any type other than carrying ends up here, undef included, and uses the pulling
                // and pushing grids.
                distanzaRif = GetNearestValue(TiroSpinta_DistanzeMetri, this.DistanzaOrizzMetri);
                // Example: a man pulling at 120 cm is 25 from both 145 and 95, and the tie goes to
                // 95.
                altezzaRif = GetNearestValue(this.TiroSpinta_AltezzaManiCM, this.AltezzaManiDaTerra);
            }
            // distanzaRif is a member of the distance list, so its string form matches a key used
            // when the time tables were built.
            decimal[] tempi = this.Tempi(distanzaRif, tipoAzione);
            // For undef, tempi is null, and GetNearestValue throws when it reads lista[0].
            tempoRif = GetNearestValue(tempi, this.TempoIntervalloAzioniSec);
        }
        /// <summary>
        /// Time lists are keyed by the distance's string form, so distanza must format exactly as
        /// one of the stored distances. An unknown distance or an undef action gives null.
        /// </summary>
        private decimal[] Tempi(decimal distanza, ETipoAzione tipoAzione)
        {
            // Formatted with the same ToString call the constructor used to build the keys, so a
            // snapped distance finds its own entry.
            string sdist = distanza.ToString();
            if(tipoAzione == ETipoAzione.tiro || tipoAzione == ETipoAzione.spinta)
                return (decimal[])m_tempiTiroSpinta[sdist];
            else if(tipoAzione == ETipoAzione.trasporto)
                return (decimal[])m_tempiTrasporto[sdist];
            else
                return null;
        }
        /// <summary>
        /// Returns the element of lista closest to valore; on a tie the smaller element wins, so
        /// the result is always a member of lista. Example: lista {2, 7.5, 15} and 4.75 gives 2,
        /// because both distances are 2.75. An empty lista throws on lista[0].
        /// </summary>
        private static decimal GetNearestValue(decimal[] lista, decimal valore)
		{
			//iniziamo con i primi valori della lista
			decimal distanza = Math.Abs(lista[0] - valore);
			// Starts from the first element, so a list of length one returns that element whatever
			// the input is.
			decimal piuVicino = lista[0];
			// A full linear scan, which leaves the result independent of the order of the list.
			for(int i = 1;  i < lista.Length; i++)
			{
				// Works with absolute differences, so values below the smallest or above the
				// largest element snap to that end of the list.
				decimal distanzaTmp = Math.Abs(lista[i] - valore);
				// The second condition keeps ties on the lower value whatever order the list has.
				if(distanzaTmp < distanza || (distanzaTmp == distanza && piuVicino > lista[i]))
				{
					distanza = distanzaTmp;
					piuVicino = lista[i];
				}
			}
			// Always an element of lista, so the caller can reuse it as part of a table key.
			return piuVicino;
		}
    }
}
