/*
 * Declares the native PS3TMAPI layouts and three Cdecl entry points into the PS3TMAPI library,
 * plus a helper that wraps a raw target handle. Target details come back as sbyte pointers to
 * native strings. Target types and TCP/IP connection properties carry their text in fixed inline
 * buffers instead. Callbacks are passed as unmanaged Cdecl function pointers, not delegates, so no
 * marshalling stub sits between the library and the managed code.
 */
using System.Runtime.InteropServices;
using System.Security;

// The native PS3TMAPI structures that Module1's imports and converters use.
internal struct SNPS3Protocol
{
    public uint uProtocol;
    public uint uPort;
}

internal unsafe struct SNPS3TargetInfo
{
    public uint uFlags;
    public int hTarget;
    public sbyte* pszName;
    public sbyte* pszType;
    public sbyte* pszInfo;
    public sbyte* pszHomeDir;
    public sbyte* pszFileServeDir;
    public ulong uBoot;
}

internal unsafe struct TMAPI_TARGET_TYPE
{
    /// <summary>
    /// Fixed buffers sit inline in the struct, 64 and 256 bytes here, so the struct's size includes
    /// them and the text is read in place rather than through a pointer.
    /// </summary>
    public fixed sbyte szType[64];
    public fixed sbyte szDescription[256];
}

internal unsafe struct TMAPI_TCPIP_CONNECT_PROP
{
    public fixed sbyte szIPAddress[256];
    public uint uTCPPort;
}

internal enum ECONNECTSTATUS
{
}

internal struct HWND__
{
}

internal struct _EXCEPTION_POINTERS
{
}

internal partial class Module1
{
    /// <summary>
    /// SetLastError asks the marshaller to save the native error code after the call, so
    /// Marshal.GetLastWin32Error can read it afterwards.
    /// </summary>
    [DllImport("PS3TMAPI", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int SNPS3EnumerateTargets(delegate* unmanaged[Cdecl]<int, int> p0);

    [DllImport("PS3TMAPI", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int SNPS3RegisterTargetEventHandler(
        int p0,
        delegate* unmanaged[Cdecl]<int, uint, uint, int, uint, byte*, void*, void> p1,
        void* p2);

    [DllImport("PS3TMAPI", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int SNPS3RegisterCustomProtocol(
        int p0,
        uint p1,
        uint p2,
        uint p3,
        SNPS3Protocol* p4,
        delegate* unmanaged[Cdecl]<int, byte*, uint, void*, void> p5,
        void* p6);

    /// <summary>
    /// Each call builds a new Target, so two calls with the same handle give objects that are not
    /// reference-equal.
    /// </summary>
    internal static Tmapi.Target ToTarget(int hTarget)
    {
        return new Tmapi.Target(hTarget);
    }
}
