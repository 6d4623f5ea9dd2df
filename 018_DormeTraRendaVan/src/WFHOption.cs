namespace DormeTra.RendaVan
{
    /// <summary>
    /// Option bits for the watchdog session. The values are distinct powers of two and may be ORed
    /// together, for example 1 | 4 = 5. Bits 1 and 2 choose opposite sources for the WFParms
    /// object, so setting both at once is contradictory.
    /// </summary>
    public static class WFHOption
    {
        /// <summary>
        /// input WFParms object provided to AttachWatchDog call is used rather than memorized at Login WFParms object. OR it has a meaning of the 1-st step session.
        /// </summary>
        public static uint WFHOPT_USE_WFPARAMS_INSTEAD_SID = 1;
        /// <summary>
        /// input WFParms object provided to AttachWatchDog call is ignored and memorized at Login WFParms object is used instead.
        /// </summary>
        public static uint WFHOPT_USE_SID_INSTEAD_WFPARAMS   = 2;  
        /// <summary>
        /// watch dog will create a self embedded thread for protecting the SID
        /// </summary>
        public static uint WFHOPT_CREATE_WATCHDOG_THREAD = 4;
        /// <summary>
        /// only if IPRO+ in non-interactive mode and Incoming documents are added with WFPARAMS with doc id is not absent or zero!!! 
        /// if flag is set on every document added to site the step will be made as if it was directly selected by user then flag unsets. 
        /// If user does direct selection before by himself nothing happens to next added documents.       
        /// </summary>
        public static uint WFHOPT_SEL_ALL_NEW_DOC_PAGES = 8;
        /// <summary>
        /// only if IPRO+ in non-interactive mode and Incoming documents are added with WFPARAMS with doc id is not absent or zero!!! 
        /// if flag is set first document added to site the step will be made as if it was directly selected by user then flag unsets. 
        /// If user direct-selects of automatic launch of the step occurs; 
        /// after stepping into first document flag resets for restoring normal operation mode
        /// </summary>
        public static uint   WFHOPT_SEL_FIRST_NEW_DOC_PAGE = 16;
        /// <summary>
        /// Key under which the current option bits are stored and read.
        /// </summary>
        public static string MDN_CURRENTWFHOPT = "crwfhopt";
    }
}
