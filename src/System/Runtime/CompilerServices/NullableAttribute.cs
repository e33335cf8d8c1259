#pragma warning disable 1591

namespace System.Runtime.CompilerServices
{
    using System;

    /// <summary>
    /// A single flag applies to the whole annotated type, while an array holds one flag for each
    /// nested type part, in order.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Event | AttributeTargets.Field | AttributeTargets.GenericParameter | AttributeTargets.Parameter | AttributeTargets.Property | AttributeTargets.ReturnValue, AllowMultiple = false, Inherited = false)]
    internal sealed class NullableAttribute : Attribute
    {
        /// <summary>
        /// Public for use by compiler.
        /// </summary>
        public readonly byte[] NullableFlags;

        /// <summary>
        /// Public for use by compiler.
        /// </summary>
        public NullableAttribute(byte flag)
        {
            // Wraps the single flag in a one-element array so both constructors give the same
            // field shape.
            NullableFlags = new[] { flag };
        }

        /// <summary>
        /// Public for use by compiler.
        /// </summary>
        public NullableAttribute(byte[] flags)
        {
            NullableFlags = flags;
        }
    }
}
