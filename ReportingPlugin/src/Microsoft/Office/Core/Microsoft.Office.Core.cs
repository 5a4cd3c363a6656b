/*
 * Declares the Office XlVAlign enum locally, tied to Office's own type by the TypeIdentifier scope
 * GUID and name, so its negative values must match the ones Excel expects.
 */
namespace Microsoft.Office.Core
{
    using Microsoft.CSharp.RuntimeBinder;
    using Microsoft.Office.Core;
    using System.Runtime;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [TypeIdentifier("2df8d04c-5bfa-101b-bde5-00aa0044de52", "Microsoft.Office.Core.XlVAlign")]
    public enum XlVAlign
    {
        xlVAlignBottom = -4107,
        xlVAlignCenter = -4108,
        xlVAlignDistributed = -4117,
        xlVAlignJustify = -4130,
        xlVAlignTop = -4160
    }
}
