using System;
using System.Collections.Generic;
using System.Text;
using mivatix.ActDoc.Core;
using DvrDesign.Core.Domain;

namespace DvrDesign.Core.Domain {
    /// <summary>
    /// Metodi che vanno ripetuti per tutti gli assemblies in modo da poter avere i singleton di ciascun assembly.
    /// </summary>
    public class Globals {
        /// <summary>
        /// Registers the paragraph node types with NodiParagrafiBase for this assembly; each
        /// assembly repeats this so its own singletons exist, and it must run before any of these
        /// node types are looked up.
        /// </summary>
        public static void Initialize() {
            // Adding a new node type here means adding one more Register call; a type left
            // unregistered is not known to NodiParagrafiBase.
            NodiParagrafiBase.Register(typeof(CDvrParRtf));
            NodiParagrafiBase.Register(typeof(CDvrNodeImageList));
        }
    }
}
namespace DvrDesign.Core {
    /// <summary>
    /// Selects which area of the binary store an id belongs to; values are implicit and positional,
    /// so inserting a member in the middle shifts every later number.
    /// </summary>
    public enum ETipoBinData {
        indefinito,
        img_esplosione,
        testiPredefiniti,
        fileContainer,
        img_fattoriRischio,
        dvrRtfData,
    };

    /// <summary>
    /// Gestione del banck binario per contenimento immagini e file di grandi dimensioni
    /// </summary>
    public interface IBinManager {
        /// <summary>
        /// Every member keys data by the triple of area, id and field name; the same triple must be
        /// used to write and to read back.
        /// </summary>
        bool SetImage(ETipoBinData tipoBinData, Int32 id, String fieldName, System.Drawing.Image img);

        System.Drawing.Image GetImage(ETipoBinData tipoBinData, Int32 id, String fieldName);

        /// <summary>
        /// The class constraint means a missing item can be reported as null instead of a default
        /// struct.
        /// </summary>
        T GetSerializedObject<T>(ETipoBinData tipoBinData, Int32 id, String fieldName) where T: class;

        bool SetBinData(ETipoBinData tipoBinData, Int32 id, String fieldName, byte[] data);

        byte[] GetBinData(ETipoBinData tipoBinData, Int32 id, String fieldName);

        bool SetStringData(ETipoBinData tipoBinData, Int32 id, String fieldName, StringBuilder data);

        StringBuilder GetStringData(ETipoBinData tipoBinData, Int32 id, String fieldName);

        /// <summary>
        /// Lets a caller check for an item before fetching it.
        /// </summary>
        bool ExistsData(ETipoBinData tipoBinData, Int32 id, String fieldName);

        /// <summary>
        /// Returns the ids in one area that point to the given foreign key value through the named
        /// field; the misspelled name is the contract and must be kept by implementers.
        /// </summary>
        List<int> GetIdsByForeognKey(ETipoBinData tipoBinData, Int32 fk, String fkFieldName);
    }
}
