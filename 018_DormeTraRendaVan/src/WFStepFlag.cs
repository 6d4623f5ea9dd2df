/*
 * Integer bit constants for workflow steps: two high bits for direct or separate step mode, and
 * single-bit codes for the predefined infrastructure steps.
 */
namespace DormeTra.RendaVan
{
    public static class WFStepFlag
    {
        /// <summary>
        /// These are bits 28 and 29, above every CWFF value, so either can be OR-ed with a step
        /// code without overlap, e.g. IWFT_WFS_DIRECT | CWFF_RECOGNIZE = 0x10000020.
        /// </summary>
        public static int IWFT_WFS_DIRECT = 0x10000000;
        public static int IWFT_WFS_SEPARATE = 0x20000000;

        #region Predefined flags for Infrastructure use
        /// <summary>
        /// CWFF_UNKNOWN has no bit set, so an AND test against it is always zero; the others are
        /// distinct powers of two, e.g. CWFF_LOADIMG | CWFF_RECOGNIZE = 0x24.
        /// </summary>
        public static int CWFF_UNKNOWN = 0x00;
        public static int CWFF_INPUTLINK = 0x01;
        public static int CWFF_QUICKCONV = 0x02;
        public static int CWFF_LOADIMG = 0x04;
        public static int CWFF_PREPROCIMG = 0x08;
        public static int CWFF_ZONEIMG = 0x10;
        public static int CWFF_RECOGNIZE = 0x20;
        public static int CWFF_PROOFREAD = 0x40;
        public static int CWFF_EXPORTDOC = 0x80;
        public static int CWFF_OUTPUTLINK = 0x100;

        public static int CWFF_SCANIMAGE = 0x200;
        public static int CWFF_LOADOPD = 0x400;
        public static int CWFF_SAVEOPD = 0x800;
        public static int CWFF_MARKTEXT = 0x1000;
        public static int CWFF_FORMDATAEXT             = 0x2000;
        public static int CWFF_CLASSIFY                = 0x4000;
        #endregion
    }
}
