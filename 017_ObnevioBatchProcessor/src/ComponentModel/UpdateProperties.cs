/*
 * Flag set naming which entry aspects to update; each value is a distinct bit, so members combine
 * with bitwise OR.
 */
using System;
using System.CodeDom.Compiler;

namespace Obnevio.BatchProcessor.ComponentModel
{
    [Flags]
    public enum UpdateProperties
    {
        None = 0,
        Path = 0x00000001,
        Volume = 0x00000002,
        Template = 0x00000004,
        Tags = 0x00000008,
        Fields = 0x00000010,
        EntryType = 0x00000020,
    }
}
