/*
 * Two-value enum with a COM Guid: WALITERAL is 0 and WAREGEXP is 1.
 */
using System;
using System.Runtime.InteropServices;

namespace DormeTra.RendaVan
{
    [Guid("A19320AF-CFAF-4661-9566-2AA953BEC288")]
    public enum ITEMATTRIBUTE
    {
        WALITERAL,
        WAREGEXP
    }
}
