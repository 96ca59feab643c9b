using System;
using System.Windows.Forms;
using DvrDesign.Core;
using mivatix.ActDoc.Core;

namespace DvrDesign
{
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(CreaMainForm());
        }

        /// <summary>
        /// Inizializza il dominio e le immagini dei nodi e crea la finestra su un nuovo documento.
        /// </summary>
        public static MainForm CreaMainForm()
        {
            DvrDesign.Core.Domain.Globals.Initialize();
            CActiveDocNode.ImageProvider = new CImageProvider();
            CBinManager binMan = new CBinManager();
            return new MainForm(NewDocument.Create(binMan), binMan, new CBinItemStoreManager());
        }
    }
}
