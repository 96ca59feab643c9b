using System;

namespace mivatix.ActDoc.Core
{
    /// <summary>
    /// Checks a document tree: every node inside an Inspectable node (the node included) adds
    /// its alerts through OnInspect.
    /// </summary>
    public class CInspector
    {
        public CAlertCollection Inspect(CActiveDocNode nodo)
        {
            CAlertCollection alerts = new CAlertCollection();
            Inspect(nodo, false, alerts);
            return alerts;
        }

        private void Inspect(CActiveDocNode nodo, bool ispezionato, CAlertCollection alerts)
        {
            ispezionato = ispezionato || nodo.Inspectable;
            if (ispezionato)
            {
                bool alertOnFolder;
                nodo.OnInspect(this, alerts, out alertOnFolder);
            }
            foreach (CActiveDocNode n in nodo.Nodi)
                Inspect(n, ispezionato, alerts);
        }
    }
}
