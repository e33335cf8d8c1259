namespace Microsoft.CodeAnalysis
{
    using System;

    //resharper disable once CheckNamespace

    /// <summary>
    /// Indicates code is to be embedded in downstream compilations.
    /// </summary>
    internal sealed class EmbeddedAttribute : Attribute
    {
    }
}
