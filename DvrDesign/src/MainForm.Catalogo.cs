/*
 * Builds the risk-factor catalogue, read from the database, as a second tree below the document
 * tree, and copies a chosen catalogue factor into the document. CaricaCatalogo opens a fresh DAO
 * session. It turns each sector into a DbSettore with per-activity and per-department branches,
 * safety and health lists, factors, equipment factors and risks. The result hangs under a DbRoot.
 * Selecting in this tree passes through the navigator m_nav, whose OnUnselectNode can veto the
 * change.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DvrDesign.Core.Dao;
using DvrDesign.Core.DataInterfaces;
using DvrDesign.Core.Domain;
using DvrDesign.Core.DomainDB;
using mivatix.ActDoc.Core;
using DMSoft.ObjectRepository.Interf;
using UIWindowsControls;

namespace DvrDesign
{
    /// <summary>
    /// Catalogo dei fattori di rischio (database) sotto l'albero del documento: settori, fattori per
    /// attività / per reparti, sicurezza / salute, fattori, rischi.
    /// </summary>
    public partial class MainForm
    {
        /// <summary>
        /// Each TreeNode's Tag holds a CActiveDocNode, which NodoCatalogoSelezionato casts back.
        /// </summary>
        private readonly TreeView m_catalogTree = new TreeView();
        /// <summary>
        /// Null before the first successful load and while a reload runs; it stays null if reading
        /// failed.
        /// </summary>
        private DbRoot m_catalogo;

        public TreeView AlberoCatalogo
        {
            get { return m_catalogTree; }
        }

        public DbRoot Catalogo
        {
            get { return m_catalogo; }
        }

        public CActiveDocNode NodoCatalogoSelezionato
        {
            get { return m_catalogTree.SelectedNode == null ? null : (CActiveDocNode)m_catalogTree.SelectedNode.Tag; }
        }

        private Control CreaPannelloAlberi()
        {
            m_catalogTree.ImageList = m_images;
            m_catalogTree.HideSelection = false;
            m_catalogTree.Dock = DockStyle.Fill;
            // When OnUnselectNode returns true, the change is cancelled and the current view
            // stays.
            m_catalogTree.BeforeSelect += (s, e) => { if (m_nav.OnUnselectNode()) e.Cancel = true; };
            m_catalogTree.AfterSelect += (s, e) => ApriNodo(NodoCatalogoSelezionato);
            // A right click selects the node so that the context menu acts on it. A left click on
            // the node that is already selected reopens it, because AfterSelect does not fire when
            // the selection does not change.
            m_catalogTree.NodeMouseClick += (s, e) =>
            {
                if (e.Button == MouseButtons.Right)
                    m_catalogTree.SelectedNode = e.Node;
                else if (e.Node == m_catalogTree.SelectedNode && !m_nav.OnUnselectNode())
                    ApriNodo(NodoCatalogoSelezionato);
            };
            ContextMenuStrip menu = new ContextMenuStrip();
            // Acts on two selections: the catalogue node as source, and the document tree's
            // NodoSelezionato as destination.
            menu.Items.Add(Voce("&Prendi nel documento", () => PrendiNelDocumento(NodoCatalogoSelezionato, NodoSelezionato)));
            menu.Items.Add(Voce("&Ricarica il catalogo", CaricaCatalogo));
            m_catalogTree.ContextMenuStrip = menu;

            Label titolo = new Label();
            titolo.Text = "Catalogo";
            titolo.Dock = DockStyle.Top;
            titolo.Height = 18;

            SplitContainer alberi = new SplitContainer();
            alberi.Orientation = Orientation.Horizontal;
            alberi.Size = new Size(380, ClientSize.Height);
            // SplitterDistance is in pixels, taken from the current client height; for example,
            // 600 gives 300.
            alberi.SplitterDistance = ClientSize.Height / 2;
            alberi.Dock = DockStyle.Fill;
            alberi.Panel1.Controls.Add(m_tree);
            alberi.Panel2.Controls.Add(m_catalogTree);
            // The label is added after the tree, so docking lays it out first and it takes the top
            // strip; the filling tree gets the rest.
            alberi.Panel2.Controls.Add(titolo);
            return alberi;
        }

        /// <summary>
        /// Riapre il nodo già selezionato quando la vista mostra un nodo dell'altro albero.
        /// </summary>
        private void ApriNodo(CActiveDocNode nodo)
        {
            // A repeat call for the node already on view does nothing, so the select and click
            // handlers can both fire without rebuilding the view.
            if (nodo == null || (m_nav.CurrentNodeView != null && m_nav.CurrentNodeView.Nodo == nodo))
                return;
            Esegui(() =>
            {
                m_nav.SelezionaNodo(nodo, m_factory, m_daoManProv);
                RefreshTitle(nodo);
            });
        }

        /// <summary>
        /// All'avvio: senza database il catalogo resta vuoto.
        /// </summary>
        private void MostraCatalogo()
        {
            // Failures are shown, not thrown. CaricaCatalogo clears the tree and m_catalogo before
            // reading, so the program goes on with an empty catalogue.
            try
            {
                CaricaCatalogo();
            }
            catch (Exception ex)
            {
                DialogBox.DisplayError(this, "Il catalogo dei fattori di rischio non è disponibile: " + ex.Message, ex.ToString(), "Catalogo");
            }
        }

        /// <summary>
        /// Legge i settori dal database e ne costruisce l'albero sotto un DbRoot.
        /// </summary>
        public void CaricaCatalogo()
        {
            m_catalogTree.Nodes.Clear();
            m_catalogo = null;

            IDaoFactory daoFactory = m_daoManProv.DaoFactory;
            // Una sessione nuova: si rilegge il database e le modifiche non salvate si perdono.
            ((NHibernateDaoFactory)daoFactory).CloseSession();
            IFattoriGenericiProvider generici = new FattoriGenericiProvider(daoFactory);
            DbRoot root = new DbRoot("Catalogo dei fattori di rischio");
            foreach (CSettore settore in daoFactory.GetSettoreDao().GetAll())
                root.AddNode(CreaDbSettore(settore, generici));

            // Set only once every sector is built, so an exception leaves it null.
            m_catalogo = root;
            m_catalogTree.BeginUpdate();
            m_catalogTree.Nodes.Add(CreaTreeNode(root));
            m_catalogTree.Nodes[0].Expand();
            m_catalogTree.EndUpdate();
            // La vista che mostrava un nodo del catalogo letto prima passa alla radice del nuovo.
            if (m_nav.CurrentNodeView != null && m_nav.CurrentNodeView.Nodo is DbNodoBase)
                m_catalogTree.SelectedNode = m_catalogTree.Nodes[0];
        }

        private static DbSettore CreaDbSettore(CSettore settore, IFattoriGenericiProvider generici)
        {
            // The sector's factors, taken from its links, are used below to find the equipment
            // factors of each activity factor.
            List<CFattoreRischio> fattoriDelSettore = new List<CFattoreRischio>();
            foreach (CFattoreRischioLink link in settore.FattoriRischioLink)
                fattoriDelSettore.Add(link.Fattore);

            DbSettore nodo = new DbSettore(settore);
            DbPerAttivita perAttivita = new DbPerAttivita();
            DbPerReparti perReparti = new DbPerReparti();
            nodo.AddNode(perAttivita);
            nodo.AddNode(perReparti);
            // Two branches times two categories gives four DbListaFattori per sector: the flag is
            // true for those under perAttivita and false for those under perReparti.
            foreach (ECategoriaFattoreRischio cat in new ECategoriaFattoreRischio[] { ECategoriaFattoreRischio.sicurezza, ECategoriaFattoreRischio.salute })
            {
                perAttivita.AddNode(CreaDbListaFattori(new DbListaFattori(settore, true, cat), generici, fattoriDelSettore));
                perReparti.AddNode(CreaDbListaFattori(new DbListaFattori(settore, false, cat), generici, fattoriDelSettore));
            }
            return nodo;
        }

        private static DbListaFattori CreaDbListaFattori(DbListaFattori lista, IFattoriGenericiProvider generici, List<CFattoreRischio> fattoriDelSettore)
        {
            foreach (CFattoreRischio f in lista.Fattori(generici))
            {
                DbFattoreRischio nodo;
                // Only an activity factor marked as a group becomes a composite node; every other
                // factor, including a plain activity factor, gets a DbFattoreRischio.
                if (f is CFattoreRischioAttivita && f.IsGroup)
                    nodo = new DbFattoreRischioComposto(lista.Settore, (CFattoreRischioAttivita)f);
                else
                    nodo = new DbFattoreRischio(lista.Settore, f);
                // Any activity factor, composite or not, gets one child per equipment factor, each
                // with its own risks. The cast requires each returned item to be a
                // CFattoreRischioAttivitaAttrezzatura.
                if (f is CFattoreRischioAttivita)
                {
                    foreach (CFattoreRischio attr in lista.Settore.GetFattoriRischioAttivitaAttr(fattoriDelSettore, (CFattoreRischioAttivita)f))
                        nodo.AddNode(AggiungiDbRischi(new DbFattoreRischioAttrezzatura(lista.Settore, (CFattoreRischioAttivitaAttrezzatura)attr)));
                }
                // Risks are added after the equipment children, so under an activity factor the
                // equipment nodes come first.
                lista.AddNode(AggiungiDbRischi(nodo));
            }
            return lista;
        }

        private static DbFattoreRischio AggiungiDbRischi(DbFattoreRischio nodo)
        {
            foreach (CRischio r in nodo.Fattore.GetRischiDiSettore(nodo.Settore))
                nodo.AddNode(new DbRischio(nodo.Settore, r));
            return nodo;
        }

        /// <summary>
        /// Prende il fattore del catalogo sotto il nodo del documento che lo accetta (AcceptFromDb).
        /// Il documento riceve una copia del fattore con i suoi rischi, fatta con la sua
        /// serializzazione, così le modifiche nel documento non toccano il catalogo.
        /// </summary>
        public CActiveDocNode PrendiNelDocumento(CActiveDocNode dbNodo, CActiveDocNode dest)
        {
            // Both a catalogue node and a destination are required, and the destination decides
            // through AcceptFromDb.
            if (dbNodo == null || dest == null)
                throw new ExcActDocInvalidData("Selezionare un fattore del catalogo e il nodo del documento che lo riceve.");
            if (!dest.AcceptFromDb(dbNodo))
                throw new ExcActDocInvalidData("Il nodo \"" + dbNodo.Titolo + "\" del catalogo non può essere preso in \"" + dest.Titolo + "\".");

            // Writing the factor out and reading it back gives a separate copy. The cast requires
            // dbNodo to be a DbFattoreRischio.
            CFattoreRischio fattore = (CFattoreRischio)SerializationReader.BytesToObject(SerializationWriter.ObjectToBytes(((DbFattoreRischio)dbNodo).Fattore));
            CActiveDocNode nodo;
            // The first match wins, in this order: a composite catalogue node, then a chemical
            // factor, then a department factor, and otherwise an activity factor. The composite
            // takes only the title, category and NomeElementi.
            if (dbNodo is DbFattoreRischioComposto)
            {
                CDvrAttivitaFattoreRischioComposto composto = new CDvrAttivitaFattoreRischioComposto(fattore.Titolo, fattore.Categoria);
                composto.NomeElementi = ((CFattoreRischioAttivita)fattore).NomeElementi;
                nodo = composto;
            }
            else if (fattore is CFattoreRischioChimico)
                nodo = new CDvrEsposizAgentiChimici(fattore.Titolo) { Fattore = fattore };
            else if (fattore is CFattoreRischioReparto)
                nodo = new CDvrRepartoFattoreRischio((CFattoreRischioReparto)fattore);
            else
                nodo = new CDvrAttivitaFattoreRischio(fattore);
            PasteNodo(nodo, dest, false);
            return nodo;
        }
    }
}
