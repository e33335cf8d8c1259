#pragma warning disable 1591

namespace System.Runtime.CompilerServices
{
    using System;

    /// <summary>
    /// Gives the default nullability for the members inside its target, so members that match the
    /// default need no NullableAttribute of their own.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Delegate | AttributeTargets.Interface | AttributeTargets.Method | AttributeTargets.Struct, AllowMultiple = false, Inherited = false)]
    internal sealed class NullableContextAttribute : Attribute
    {
        /// <summary>
        /// Public for use by compiler.
        /// </summary>
        public readonly byte Flag;

        /// <summary>
        /// Public for use by compiler.
        /// </summary>
        public NullableContextAttribute(byte flag)
        {
            // This one byte is that default for every member that has no flag of its own.
            Flag = flag;
        }
    }
}
