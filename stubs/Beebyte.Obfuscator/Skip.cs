// Stand-in for the Beebyte Obfuscator attribute [Skip] (an asset-store library, not its code):
// it marks names the obfuscator keeps; here it does nothing.
using System;

namespace Beebyte.Obfuscator
{
    [AttributeUsage(AttributeTargets.All)]
    public class SkipAttribute : Attribute
    {
    }
}
