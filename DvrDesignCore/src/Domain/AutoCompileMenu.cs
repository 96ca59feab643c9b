/*
 * Pairs a menu entry's text with the AutoCompleteMenuHandler to run for it and an optional Tag,
 * which the two-argument constructor leaves null.
 */
using System.Windows.Forms;

namespace DvrDesign.Core.Domain
{
    public class AutoCompileMenu
    {
        public AutoCompleteMenuHandler Evento;
        public string VoceMenu;
        public object Tag;

        public AutoCompileMenu(string _voce, AutoCompleteMenuHandler _evento)
        {
            VoceMenu = _voce;
            Evento = _evento;
        }

        public AutoCompileMenu(string voceMenu, AutoCompleteMenuHandler evento,object tag)
        {
            Evento = evento;
            VoceMenu = voceMenu;
            Tag = tag;
        }
    }
}
