namespace DvrDesign.Core.Domain {
    
    /// <summary>
    /// E' un enum che elenca tutti i testi predefiniti che possono
    /// gestiti dal "menu contestuale Word"
    /// </summary>
    public enum ETestiPredefiniti {
        /// <summary>
        /// Values are explicit and grouped by hundreds or tens per section, so new texts should
        /// take a free number in their group instead of renumbering.
        /// </summary>
        _undef = 0,

        vre_mpp_generali_premessa = 1,
        vre_mpp_generali_provv_org = 2,
        vre_mpp_generali_mpp = 3,
        vre_conclusioni = 4,
        
        /// <summary>
        /// The stress texts start at 100, leaving 5 to 99 free for the first group.
        /// </summary>
        stressRel_parte1 = 100,
        stressRel_parte2 = 101,
        stressRel_parte3 = 102,
        
        /// <summary>
        /// The 110 block holds both the general texts and the ISPESL variants.
        /// </summary>
        vrslc_premessa = 110,
        vrslc_scopo = 111,
        vrslc_metodologia = 112,
        vrslc_ISPESL_premessa = 113,
        vrslc_ISPESL_metodologia = 114,
        vrslc_ISPESL_scopo = 115,
	
        /// <summary>
        /// The 120 block is the last group.
        /// </summary>
        fp_stima_rischio = 120,
        fp_conclusioni = 121
    }
}
