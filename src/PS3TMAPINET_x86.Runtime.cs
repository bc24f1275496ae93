/*
 * Holds the C++ runtime's start-up and exit state as static fields, with stub routines that do
 * nothing or return a fixed false or zero. The one working piece is a GCHandle slot kept in
 * lockHandle as a raw pointer. AllocLockHandle fills the slot, GetLockTarget reads it, and
 * FreeLockHandle releases it. Those three calls must run in that order for each object.
 */
using System;
using System.Runtime.InteropServices;

// The C++ runtime's start-up and exit plumbing that Module1 names. Nothing starts it on .NET.
internal enum __enative_startup_state
{
    __uninitialized,
    __initializing,
    __initialized
}

internal struct HandleSlot
{
}

internal partial class Module1
{
    /// <summary>
    /// Both reason fields start at uint.MaxValue rather than 0, and no code here changes them.
    /// </summary>
    internal static uint __native_dllmain_reason = uint.MaxValue;

    internal static uint __native_vcclrit_reason = uint.MaxValue;

    /// <summary>
    /// Never assigned here, so it keeps the enum's default, __uninitialized.
    /// </summary>
    internal static __enative_startup_state __native_startup_state;

    internal static bool appDomainExiting;

    internal static bool hn;

    internal static bool hp;

    internal static bool hy;

    internal static int appExitRegistrationCount;

    internal unsafe static std._Fac_node* facetListHead;

    internal unsafe static delegate*<void>* __onexitbegin_m;

    internal unsafe static delegate*<void>* __onexitend_m;

    internal static uint __exit_list_size_m;

    /// <summary>
    /// MarshalAs U1 marshals the bool as a single byte wherever it crosses a native boundary.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool nc() => false;

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool nd() => false;

    internal static void ng()
    {
    }

    internal unsafe static void nu(b.LanguageSupport* languageSupport)
    {
    }

    internal static void nx()
    {
    }

    internal static void _app_exit_callback()
    {
    }

    internal static void _exit_callback()
    {
    }

    /// <summary>
    /// Returns 0 without storing pf, so the exit callback is never run.
    /// </summary>
    internal unsafe static int _atexit_m_appdomain(delegate*<void> pf) => 0;

    internal unsafe static void pc(std._Fac_node* node)
    {
    }

    /// <summary>
    /// A normal GCHandle keeps value alive until it is freed. Call FreeLockHandle before allocating
    /// again, because a second call overwrites the pointer and the earlier handle can then never be
    /// freed.
    /// </summary>
    internal unsafe static void AllocLockHandle(object value)
    {
        lockHandle = GCHandle.ToIntPtr(GCHandle.Alloc(value)).ToPointer();
    }

    internal unsafe static object GetLockTarget()
    {
        // A null pointer means no handle is held, so this returns null instead of calling
        // GCHandle.FromIntPtr on zero.
        return lockHandle == null ? null : GCHandle.FromIntPtr(new IntPtr(lockHandle)).Target;
    }

    internal unsafe static void FreeLockHandle()
    {
        // The null check makes a second free a no-op.
        if (lockHandle != null)
        {
            GCHandle.FromIntPtr(new IntPtr(lockHandle)).Free();
            // Clearing the pointer keeps GetLockTarget from reading a handle that has already been
            // freed.
            lockHandle = null;
        }
    }
}

namespace b
{
    internal static class Progress
    {
        internal enum State
        {
            Uninitialized
        }
    }

    internal struct LanguageSupport
    {
    }

    internal class ThisModule
    {
    }
}

namespace std
{
    internal struct ac
    {
    }

    internal struct exception
    {
    }

    internal struct db
    {
    }

    internal struct locale
    {
        internal struct facet
        {
        }
    }

    internal struct _Fac_node
    {
    }

    internal struct _Container_base_aux
    {
    }

    internal struct nothrow_t
    {
    }

    internal struct logic_error
    {
    }

    internal struct runtime_error
    {
    }
}
