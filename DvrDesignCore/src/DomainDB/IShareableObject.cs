/*
 * State of an object shared through an editing-to-publication flow: current state, owning user id,
 * state history, revision number, and the id of a linked element.
 */
using System.Collections.Generic;

namespace DvrDesign.Core.DomainDB {
    public interface IShareableObject {
        EShareState ShareState { get; set; }
        int? UserOwner { get; set; }
        IList<ShareStateHistory> StatesList { get; set; }
        int Revisione { get; }
        bool HasNewRevInEdit { get; }
        bool HasPublishedRev { get; }
        int? IdLinkedElement { get; }
    }
}
