using System;

namespace DormeTra.RendaVan
{
    /// <summary>
    /// Thrown when a required automation method parameter is omitted.
    /// </summary>
    public class ParameterNotOptionalException : Exception
    {
        /// <summary>
        /// Initializes a COM-usable instance of <see cref="ParameterNotOptionalException"/>.
        /// </summary>
        [System.Security.SecuritySafeCriticalAttribute()]  // auto-generated
        public ParameterNotOptionalException() : base("Parameter not optional.")
        {
            
            // COM callers see DISP_E_PARAMNOTOPTIONAL in place of the generic code Exception would
            // carry.
            HResult = User.DISP_E_PARAMNOTOPTIONAL;
        }
    }
}
