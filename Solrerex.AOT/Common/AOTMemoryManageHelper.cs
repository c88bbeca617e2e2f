using System.Reflection;
using System.Runtime.InteropServices;

namespace Solrerex.AOT.Common
{
    /// <summary>
    /// Provides a safe handle that frees a native memory allocation when the Dispose()
    /// method is called or when this instance is finalized.
    /// </summary>
    [Obfuscation(Feature = "renaming", Exclude = true)]
    public sealed class SafeNativeMemoryHandle : SafeHandle
    {
        /// <summary>
        /// A size of zero leaves the handle at IntPtr.Zero. IsInvalid is then true, so
        /// ReleaseHandle is never called for it.
        /// </summary>
        internal unsafe SafeNativeMemoryHandle(nuint size)
            : base(IntPtr.Zero, true)
        {
            if (size > 0)
            {
                SetHandle(Marshal.AllocHGlobal((nint)size));
            }
        }

        internal unsafe SafeNativeMemoryHandle(nuint size, bool isZeroed) : base(IntPtr.Zero, true)
        {
            if (size > 0)
            {
                if (isZeroed)
                {
                    // AllocHGlobal does not clear memory, so this zeroes all size bytes right
                    // after allocation.
                    SetHandle(Marshal.AllocHGlobal((nint)size)); new Span<byte>(handle.ToPointer(), (int)size).Clear();
                }
                else
                {
                    SetHandle(Marshal.AllocHGlobal((nint)size));
                }
            }
        }

        [Obfuscation(Feature = "renaming", Exclude = true)]
        public override bool IsInvalid => handle == IntPtr.Zero;

        [Obfuscation(Feature = "renaming", Exclude = true)]
        protected unsafe override bool ReleaseHandle()
        {
            Marshal.FreeHGlobal(handle);
            return true;
        }
    }

    /// <summary>
    /// Same ownership pattern with an int size. A size of zero or less yields an invalid handle
    /// that is never freed.
    /// </summary>
    internal sealed class SafeHGlobalHandle : SafeHandle
    {
        internal SafeHGlobalHandle(int size) : base(IntPtr.Zero, true)
        {
            if (size > 0)
            {
                SetHandle(Marshal.AllocHGlobal(size));
            }
        }

        [Obfuscation(Feature = "renaming", Exclude = true)]
        public override bool IsInvalid => handle == IntPtr.Zero;

        [Obfuscation(Feature = "renaming", Exclude = true)]
        protected override bool ReleaseHandle()
        {
            Marshal.FreeHGlobal(handle);
            return true;
        }
    }


}
