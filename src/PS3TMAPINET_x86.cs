using System;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;

using std;

internal partial class Module1
{
    /// <summary>
    /// FixedAddressValueType keeps each of these static fields at one address for the life of the
    /// domain, so native code can keep pointers to them.
    /// </summary>
    [FixedAddressValueType]
    internal static int exitInProgress;

    [FixedAddressValueType]
    internal static b.Progress.State exitProgress;

    [FixedAddressValueType]
    internal static bool hasExitHook;

    [FixedAddressValueType]
    internal static b.Progress.State loadProgress;

    [FixedAddressValueType]
    internal static int exitHookArmed;

    [FixedAddressValueType]
    internal static b.Progress.State unloadProgress;

    [FixedAddressValueType]
    internal static b.Progress.State registerProgress;

    [FixedAddressValueType]
    internal unsafe static delegate*<void>* @__onexitbegin_app_domain;

    [FixedAddressValueType]
    internal unsafe static void* lockHandle;

    [FixedAddressValueType]
    internal static uint @__exit_list_size_app_domain;

    [FixedAddressValueType]
    internal unsafe static delegate*<void>* @__onexitend_app_domain;

    [FixedAddressValueType]
    internal static int lockDepth;

    [DllImport("msvcr90", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void* _getFiberPtrId();

    [DllImport("msvcr90", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void _amsg_exit(int p0);

    [DllImport("msvcr90", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void __security_init_cookie();

    [DllImport("kernel32", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void Sleep(uint p0);

    [DllImport("msvcm90", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void ReportFailureWithException(string p0, Exception p1);

    [DllImport("msvcm90", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void ReportFailureMessage(string p0);

    [DllImport("msvcm90", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void ClearFailure();

    [DllImport("msvcm90", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void ChainExceptions(Exception p0, Exception p1);

    [DllImport("msvcm90", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void RegisterExitHandler(EventHandler p0);

    [DllImport("msvcr90", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void _cexit();

    [DllImport("msvcr90", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void terminate();

    /// <summary>
    /// For ThisCall imports, p0 is the object pointer passed as this.
    /// </summary>
    [DllImport("msvcp90", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern std.locale.facet* AddRefLocaleFacet(std.locale.facet* p0);

    [DllImport("msvcp90", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern std.ac* AssignBasicString(std.ac* p0, std.ac* p1);

    [DllImport("msvcp90", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void DestroyBasicString(std.ac* p0);

    [DllImport("msvcp90", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern sbyte* GetBasicStringData(std.ac* p0);

    [SuppressUnmanagedCodeSecurity]
    public unsafe static void* @new(uint p0) => NativeMemory.Alloc(p0);

    [SuppressUnmanagedCodeSecurity]
    public unsafe static void delete(void* p0) => NativeMemory.Free(p0);

    [DllImport("msvcr90", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void FreeMemory(void* p0);

    [DllImport("msvcp90", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void EnterFacetLock(int p0);

    [DllImport("msvcp90", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void ExitFacetLock(int p0);

    [DllImport("msvcp90", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern std.exception* AssignStdException(std.exception* p0, std.exception* p1);

    [DllImport("msvcp90", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void DestroyStdException(std.exception* p0);

    [DllImport("msvcr90", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void abort();

    [DllImport("msvcr90", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void* _encode_pointer(void* p0);

    [DllImport("msvcr90", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void* _decode_pointer(void* p0);

    [DllImport("msvcr90", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void* _encoded_null();

    [DllImport("msvcr90", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int @__FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

    [DllImport("msvcp90", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern std.ac* ConstructBasicString(std.ac* p0);

    [DllImport("msvcp90", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern sbyte* GetBasicStringAt(std.ac* p0, uint p1);

    [DllImport("msvcp90", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void ResizeBasicString(std.ac* p0, uint p1);

    [DllImport("msvcp90", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern NativeRefSwapper* AssignIterator(NativeRefSwapper* p0, NativeRefSwapper* p1);

    [DllImport("PS3TMAPI", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int SNPS3PowerOn(int p0);

    [DllImport("msvcr90", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void* @new(uint p0, std.nothrow_t* p1);

    [DllImport("PS3TMAPI", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int SNPS3EnableVRAMCapture(int p0);

    [DllImport("PS3TMAPI", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int SNPS3GetTargetFromName(sbyte* p0, int* p1);

    [DllImport("PS3TMAPI", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int SNPS3DeleteTarget(int p0);

    [DllImport("PS3TMAPI", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int SNPS3DownloadFile(int p0, sbyte* p1, sbyte* p2, uint* p3);

    [DllImport("PS3TMAPI", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int SNPS3Disconnect(int p0);

    [DllImport("PS3TMAPI", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int SNPS3ClearBreakPoint(int p0, uint p1, uint p2, ulong p3, ulong p4);

    [DllImport("PS3TMAPI", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int SNPS3GetTMVersion(sbyte** p0);

    [DllImport("PS3TMAPI", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int SNPS3AddTarget(sbyte* p0, sbyte* p1, uint p2, byte* p3, int* p4);

    [DllImport("PS3TMAPI", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int SNPS3CancelFileTransfer(int p0, uint p1);

    [DllImport("PS3TMAPI", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int SNPS3GetAPIVersion(sbyte** p0);

    [DllImport("PS3TMAPI", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int SNPS3EnableAutoStatusUpdate(int p0, uint p1, uint* p2);

    [DllImport("PS3TMAPI", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int SNPS3GetNumTargets(uint* p0);

    [DllImport("PS3TMAPI", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int SNPS3SaveSettings();

    [DllImport("PS3TMAPI", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int SNPS3PickTarget(HWND__* p0, int* p1);

    [DllImport("PS3TMAPI", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int SNPS3CancelTargetEvents(int p0);

    [DllImport("PS3TMAPI", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int SNPS3InitTargetComms();

    [DllImport("PS3TMAPI", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int SNPS3CancelFTPEvents(int p0);

    [DllImport("PS3TMAPI", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int SNPS3CancelTTYEvents(int p0, uint p1);

    [DllImport("PS3TMAPI", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int SNPS3Delete(int p0, sbyte* p1);

    [DllImport("PS3TMAPI", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int SNPS3CloseTargetComms();

    [DllImport("PS3TMAPI", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int SNPS3UnRegisterCustomProtocol(int p0, SNPS3Protocol* p1);

    [DllImport("kernel32", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int WideCharToMultiByte(
        uint p0,
        uint p1,
        char* p2,
        int p3,
        sbyte* p4,
        int p5,
        sbyte* p6,
        int* p7);

    [DllImport("PS3TMAPI", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int SNPS3ListTargetTypes(uint* p0, TMAPI_TARGET_TYPE* p1);

    [DllImport("PS3TMAPI", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int SNPS3ClearSPULoopPoint(int p0, uint p1, ulong p2, uint p3, int p4);

    [DllImport("PS3TMAPI", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int SNPS3ClearTTYCache(int p0);

    [DllImport("PS3TMAPI", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int SNPS3GetTargetInfo(SNPS3TargetInfo* p0);

    [DllImport("PS3TMAPI", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int SNPS3PowerOff(int p0, uint p1);

    [DllImport("PS3TMAPI", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int SNPS3FlashTarget(int p0, sbyte* p1, sbyte* p2);

    [DllImport("PS3TMAPI", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int SNPS3ForceDisconnect(int p0);

    [DllImport("PS3TMAPI", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int SNPS3Connect(int p0, sbyte* p1);

    [DllImport("PS3TMAPI", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int SNPS3Kick();

    [DllImport("PS3TMAPI", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int SNPS3Exit();

    [DllImport("PS3TMAPI", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int SNPS3SetConnectionInfo(int p0, TMAPI_TCPIP_CONNECT_PROP* p1);

    [DllImport("msvcr90", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void* AllocateNothrow(uint p0, std.nothrow_t* p1);

    [DllImport("msvcr90", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void* AllocateMemory(uint p0);

    [DllImport("PS3TMAPI", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int SNPS3DeleteEx(int p0, sbyte* p1, uint p2);

    [DllImport("PS3TMAPI", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int SNPS3DownloadDirectory(int p0, sbyte* p1, sbyte* p2, uint* p3);

    [DllImport("PS3TMAPI", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int SNPS3FootswitchControl(int p0, uint p1);

    [DllImport("msvcp90", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern sbyte* GetExceptionMessage(std.exception* p0);

    [DllImport("PS3TMAPI", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int SNPS3GetConnectStatus(int p0, ECONNECTSTATUS* p1, sbyte** p2);

    [DllImport("PS3TMAPI", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int SNPS3SendCustomProtocolData(int p0, SNPS3Protocol* p1, byte* p2, uint p3);

    [DllImport("PS3TMAPI", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int SNPS3GetPowerStatus(int p0, int* p1);

    [DllImport("PS3TMAPI", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int SNPS3TranslateError(int p0, sbyte** p1);

    [DllImport("PS3TMAPI", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int SNPS3GetConnectionInfo(int p0, TMAPI_TCPIP_CONNECT_PROP* p1);

    /// <summary>
    /// uint.MaxValue marks the reason as not set.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsDllMainReasonSet() => __native_dllmain_reason != uint.MaxValue;

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsDllMainProcessAttach() => __native_dllmain_reason == 1;

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsDllMainProcessDetach() => __native_dllmain_reason == 0;

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsVcclrItReasonSet() => __native_vcclrit_reason != uint.MaxValue;

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsNativeStartupPending()
    {
        int num;
        if (__native_dllmain_reason == uint.MaxValue)
        {
            num = 1;
        }
        else
        {
            num = ((__native_vcclrit_reason != uint.MaxValue) ? 1 : 0);
        }

        int num2;
        if (num == 0)
        {
            num2 = ((__native_dllmain_reason != 1 && __native_dllmain_reason != 0) ? 1 : 0);
        }
        else
        {
            num2 = 1;
        }

        return num2 != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsAppDomainExiting() => appDomainExiting;

    internal unsafe static int NoOpCallback(void* cookie)
    {
        GC.KeepAlive(int.MaxValue);
        return 0;
    }

    internal static void ResetExitHookArmed()
    {
        Module1.exitHookArmed = 0;
    }

    internal static void ResetExitInProgress()
    {
        Module1.exitInProgress = 0;
    }

    internal static void ClearExitHook()
    {
        Module1.hasExitHook = false;
    }

    internal static void ResetUnloadProgress()
    {
        Module1.unloadProgress = b.Progress.State.Uninitialized;
    }

    internal static void ResetLoadProgress()
    {
        Module1.loadProgress = b.Progress.State.Uninitialized;
    }

    internal static void ResetRegisterProgress()
    {
        Module1.registerProgress = b.Progress.State.Uninitialized;
    }

    internal static void ResetExitProgress()
    {
        Module1.exitProgress = b.Progress.State.Uninitialized;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool ShouldRunStartupExit()
    {
        int num = (((nc() && !hn) || (nd() && !hp && __native_startup_state == __enative_startup_state.__uninitialized)) ? 1 : 0);
        return num != 0;
    }

    internal unsafe static void ReportDefaultDomainLoadFailure(b.LanguageSupport* languageSupport)
    {
        // Stores the failure text in the handle slot before ng runs.
        SetHandleTarget((HandleSlot*)languageSupport, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
        ng();
    }

    [System.Diagnostics.DebuggerStepThrough]
    internal unsafe static void ReportUnloadRegistrationFailure(b.LanguageSupport* languageSupport)
    {
        // The text is stored before the exit handler is registered, so a failure report can read
        // it.
        SetHandleTarget((HandleSlot*)languageSupport, "The C++ module failed to load during registration for the unload events.\n");
        RegisterExitHandler(new EventHandler(OnAppExit));
    }

    internal static void InvokeAppExitCallback()
    {
        _app_exit_callback();
    }

    /// <summary>
    /// The exit callback runs first. Native runtime teardown and the reset of the startup state
    /// follow only when hy is set, so a later load starts from __uninitialized.
    /// </summary>
    internal unsafe static int OnDomainUnload(void* cookie)
    {
        _exit_callback();
        hn = false;
        if (hy)
        {
            _cexit();
            __native_startup_state = __enative_startup_state.__uninitialized;
            hy = false;
        }

        hp = false;
        return 0;
    }

    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [PrePrepareMethod]
    internal static void OnAppExit(object source, EventArgs arguments)
    {
        // Only the first call after the hook is armed gets past this test: Interlocked.Exchange
        // sets exitInProgress to 1 and returns the old value. Later or concurrent calls see 1 and
        // return without running the exit callback a second time.
        if (exitHookArmed != 0 && Interlocked.Exchange(ref exitInProgress, 1) == 0)
        {
            // Decrement before the callback so isLast reflects this registration. nx runs only
            // when the count reaches exactly 0.
            bool isLast = Interlocked.Decrement(ref appExitRegistrationCount) == 0;
            _app_exit_callback();
            if (isLast)
            {
                nx();
            }
        }
    }

    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [System.Diagnostics.DebuggerStepThrough]
    internal unsafe static void ExitWithCleanup(b.LanguageSupport* languageSupport, Exception innerException)
    {
        try
        {
            bool isLast = Interlocked.Decrement(ref appExitRegistrationCount) == 0;
            InvokeAppExitCallback();
            if (isLast)
            {
                nx();
            }
        }
        catch (Exception ex)
        {
            // The failure raised during cleanup is chained onto the original exception, so the
            // original is kept.
            ChainExceptions(innerException, ex);
        }
    }

    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [System.Diagnostics.DebuggerStepThrough]
    internal unsafe static void RunAppExitRegistration(b.LanguageSupport* languageSupport)
    {
        bool incremented = false;
        RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            SetHandleTarget((HandleSlot*)languageSupport, "The C++ module failed to load.\n");
            // The increment and the flag assignment sit in a finally block of a constrained
            // region, so they happen together or not at all. The catch block then undoes the count
            // only when it was really raised.
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
            }
            finally
            {
                Interlocked.Increment(ref appExitRegistrationCount);
                incremented = true;
            }

            // Any exception thrown from here on reaches the catch block with incremented already
            // true.
            nu(languageSupport);
        }
        catch (Exception ex)
        {
            // Roll back only a registration that happened. Decrementing without a matching
            // increment would let the count reach 0 too early.
            if (incremented)
            {
                ExitWithCleanup(languageSupport, ex);
            }

            // The message reported is whatever was last stored in the handle slot, which is the
            // text set at the top of this method unless something replaced it.
            ReportFailureWithException(GetHandleTarget((HandleSlot*)languageSupport), ex);
        }
    }

    internal unsafe static b.LanguageSupport* CreateHandleSlot(b.LanguageSupport* languageSupport)
    {
        // Returns the same pointer, now with its first 4 bytes holding a GCHandle.
        AllocHandle((HandleSlot*)languageSupport);
        return languageSupport;
    }

    internal unsafe static void ReleaseHandleSlot(b.LanguageSupport* languageSupport)
    {
        FreeHandle((HandleSlot*)languageSupport);
    }

    [System.Diagnostics.DebuggerStepThrough]
    internal unsafe static HandleSlot* AllocHandle(HandleSlot* slot)
    {
        IntPtr handle = (IntPtr)GCHandle.Alloc(null);
        *(int*)slot = (int)handle.ToPointer();
        return slot;
    }

    [System.Diagnostics.DebuggerStepThrough]
    internal unsafe static void FreeHandle(HandleSlot* slot)
    {
        // The slot is zeroed after the handle is freed.
        GCHandle handle = (GCHandle)new IntPtr(*(int*)slot);
        handle.Free();
        *(int*)slot = 0;
    }

    [System.Diagnostics.DebuggerStepThrough]
    internal unsafe static HandleSlot* SetHandleTarget(HandleSlot* slot, string target)
    {
        // The slot must already hold a handle from AllocHandle.
        GCHandle handle = (GCHandle)new IntPtr(*(int*)slot);
        handle.Target = target;
        return slot;
    }

    /// <summary>
    /// The handle target is cast to string. Within these helpers it is only ever set through
    /// SetHandleTarget with a string.
    /// </summary>
    internal unsafe static string GetHandleTarget(HandleSlot* slot)
    {
        GCHandle handle = (GCHandle)new IntPtr(*(int*)slot);
        return (string)handle.Target;
    }

    /// <summary>
    /// Assignment copies nothing; only this is returned. AssignAx below behaves the same way.
    /// </summary>
    [SpecialName]
    internal unsafe static std._Container_base_aux* AssignContainerAux(std._Container_base_aux* @this, std._Container_base_aux* rhs)
    {
        return @this;
    }

    internal unsafe static sbyte* GetLogicErrorMessage(std.logic_error* s)
    {
        // The string object sits at byte offset 12 inside the exception object. The same offset is
        // used for runtime_error.
        sbyte* ptr = GetBasicStringData((std.ac*)((byte*)s + 12));
        return ptr;
    }

    internal unsafe static sbyte* GetRuntimeErrorMessage(std.runtime_error* s)
    {
        sbyte* ptr = GetBasicStringData((std.ac*)((byte*)s + 12));
        return ptr;
    }

    internal unsafe static void _AtModuleExit_m(delegate*<void> pf)
    {
        // A nonzero return means the function could not be registered, and the process is aborted
        // rather than continuing without the exit hook.
        if (_atexit_m_appdomain(pf) != 0)
        {
            abort();
        }
    }

    /// <summary>
    /// Same 8-byte layout as in PushFacet: the next pointer at offset 0 and the facet pointer at
    /// offset 4.
    /// </summary>
    internal unsafe static std._Fac_node* InitFacNode(std._Fac_node* @this, std._Fac_node* _Nextarg, std.locale.facet* _Facptrarg)
    {
        *(std._Fac_node**)@this = _Nextarg;
        *(std.locale.facet**)((byte*)@this + 4) = _Facptrarg;
        return @this;
    }

    /// <summary>
    /// Destroys every node in the facet list under the facet lock. It is registered to run at
    /// module exit by PushFacet.
    /// </summary>
    internal unsafe static void _Fac_tidy_m()
    {
        std._Fac_node* node;
        int num = 0;
        bool flag = false;
        RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
            }
            finally
            {
                EnterFacetLock(num);
                flag = true;
            }

            while (Module1.facetListHead != null)
            {
                // The head is advanced to the next node before the old one is destroyed, so the
                // list never points at freed memory.
                node = Module1.facetListHead;
                Module1.facetListHead = *(std._Fac_node**)Module1.facetListHead;
                // Flag bit 0 set: the node memory is freed as well.
                DestroyFacNode(node, 1u);
            }
        }
        finally
        {
            if (flag)
            {
                ExitFacetLock(num);
            }
        }
    }

    internal unsafe static void* DestroyFacNode(std._Fac_node* node, uint flags)
    {
        pc(node);
        // Bit 0 of flags decides whether the node memory is also returned to delete. Without it,
        // only pc runs on the node.
        if ((flags & 1u) != 0u)
        {
            delete(node);
        }

        return node;
    }

    /// <summary>
    /// Pushes facet onto the front of the singly linked facet list.
    /// </summary>
    internal unsafe static void PushFacet(std.locale.facet* facet)
    {
        // The exit-time cleanup is registered whenever the list is empty. After a tidy empties the
        // list, the next push registers it again.
        if (Module1.facetListHead == null)
        {
            _AtModuleExit_m(&_Fac_tidy_m);
        }

        // Node layout on x86 is 8 bytes: a 4-byte next pointer at offset 0 and a 4-byte facet
        // pointer at offset 4.
        std._Fac_node* node = (std._Fac_node*)@new(8u);
        bool constructed = false;
        std._Fac_node* result;
        try
        {
            if (node != null)
            {
                *(std._Fac_node**)node = Module1.facetListHead;
                *(std.locale.facet**)((byte*)node + 4) = facet;
                result = node;
            }
            else
            {
                result = null;
            }

            constructed = true;
        }
        finally
        {
            // Frees the node only if an exception left construction unfinished.
            if (!constructed)
            {
                delete(node);
            }
        }

        Module1.facetListHead = result;
    }

    [SpecialName]
    internal unsafe static NativePtrSwapper* AssignAx(NativePtrSwapper* @this, NativePtrSwapper* _Right)
    {
        return @this;
    }

    /// <summary>
    /// Returns the GCHandle stored in lockHandle boxed as a ValueType, or null when no handle has
    /// been stored.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal unsafe static ValueType GetLockObject()
    {
        if (lockHandle != null)
        {
            IntPtr intPtr = new IntPtr(lockHandle);
            return (ValueType)GCHandle.FromIntPtr(intPtr);
        }

        return null;
    }

    [System.Diagnostics.DebuggerStepThrough]
    internal unsafe static void SetLockObject(object value)
    {
        // The old handle value is dropped before a new one is allocated for value.
        lockHandle = null;
        AllocLockHandle(value);
    }

    [System.Diagnostics.DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool HasLockObject()
    {
        return GetLockTarget() != null;
    }

    /// <summary>
    /// Creates the lock object on first use and resets the depth to 0. Every call then adds one
    /// level, and each level must be matched by one call to ExitLockDepth or ExitLockScope.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal unsafe static void EnsureLockObject()
    {
        if (!HasLockObject())
        {
            object value = new object();
            lockHandle = null;
            AllocLockHandle(value);
            lockDepth = 0;
        }

        lockDepth = lockDepth + 1;
    }

    [System.Diagnostics.DebuggerStepThrough]
    internal static void ExitLockDepth()
    {
        // When the depth returns to 0, the lock handle is released. A later EnsureLockObject then
        // creates a new lock object.
        lockDepth = lockDepth - 1;
        if (lockDepth == 0)
        {
            FreeLockHandle();
        }
    }

    [System.Diagnostics.DebuggerStepThrough]
    internal static void EnterLock()
    {
        // GetLockTarget must return non-null here, because Monitor.Enter throws
        // ArgumentNullException on null. TryEnterLock checks for the lock object first.
        Monitor.Enter(GetLockTarget());
    }

    [System.Diagnostics.DebuggerStepThrough]
    internal static void ExitLock()
    {
        Monitor.Exit(GetLockTarget());
    }

    /// <summary>
    /// Enters the monitor only when a lock object exists. The return value tells the caller whether
    /// TryExitLock must be paired with it.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TryEnterLock()
    {
        bool entered = false;
        if (HasLockObject())
        {
            Monitor.Enter(GetLockTarget());
            entered = true;
        }

        return entered;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TryExitLock()
    {
        bool exited = false;
        if (HasLockObject())
        {
            Monitor.Exit(GetLockTarget());
            exited = true;
        }

        return exited;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool EnsureAndCheckLock()
    {
        // Returns true only if the lock object exists after the depth has been raised.
        EnsureLockObject();
        return HasLockObject();
    }

    [System.Diagnostics.DebuggerStepThrough]
    internal static void ExitLockScope()
    {
        lockDepth = lockDepth - 1;
        if (lockDepth == 0)
        {
            FreeLockHandle();
        }
    }

    [System.Diagnostics.DebuggerStepThrough]
    internal unsafe static int _initatexit_m()
    {
        bool flag = true;
        int num = 0;
        if (EnsureAndCheckLock() == flag)
        {
            // 128 bytes hold 32 entries of 4-byte function pointers on x86, which matches the list
            // size of 32.
            IntPtr value = Marshal.AllocHGlobal(128);
            // The list start is stored encoded. begin equal to end means the list is empty.
            __onexitbegin_m = (delegate*<void>*)_encode_pointer(value.ToPointer());
            __onexitend_m = __onexitbegin_m;
            __exit_list_size_m = 32u;
            num = 1;
        }

        // Returns 0 when the lock could not be set up and 1 once the list is allocated.
        return num;
    }

    [System.Diagnostics.DebuggerStepThrough]
    internal unsafe static int _initatexit_app_domain()
    {
        bool flag = true;
        if (EnsureAndCheckLock() == flag)
        {
            IntPtr value = Marshal.AllocHGlobal(128);
            __onexitbegin_app_domain = (delegate*<void>*)_encode_pointer(value.ToPointer());
            __onexitend_app_domain = __onexitbegin_app_domain;
            __exit_list_size_app_domain = 32u;
        }

        // Returns 1 even when the lock check fails and no list was allocated.
        return 1;
    }

    [System.Diagnostics.DebuggerStepThrough]
    internal static ModuleHandle GetModuleHandleOfThis()
    {
        return typeof(b.ThisModule).Module.ModuleHandle;
    }

    /// <summary>
    /// The value passed in is a metadata method token of this module, not a callable address. It is
    /// resolved into a real function pointer here.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal unsafe static delegate*<void*> ResolveFunctionPointer(delegate*<void*> methodToken)
    {
        RuntimeMethodHandle handle = GetModuleHandleOfThis().ResolveMethodHandle((int)(void*)methodToken);
        IntPtr pointer = handle.GetFunctionPointer();
        return (delegate*<void*>)pointer.ToPointer();
    }

    /// <summary>
    /// Called from native code with the cdecl convention. It returns 1 when no handler is
    /// registered.
    /// </summary>
    [UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvCdecl) })]
    internal static int OnEnumTargets(int hTarget)
    {
        Tmapi.EnumTargetsCallbackDelegate enumTargetsCallbackDelegate = null;
        enumTargetsCallbackDelegate = Tmapi.c.EnumTargetsCallbackWrapper.s_handler;
        int num;
        if (enumTargetsCallbackDelegate == (MulticastDelegate)null)
        {
            num = 1;
        }
        else
        {
            num = enumTargetsCallbackDelegate(ToTarget(hTarget));
        }

        int result = num;
        return result;
    }

    [UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvCdecl) })]
    internal unsafe static void OnCustomProtocolData(int hTarget, byte* pData, uint uLength, void* pUser)
    {
        uint num = 0u;
        byte[] array = null;
        Tmapi.CustomProtocolCallbackDelegate customProtocolCallbackDelegate = null;
        array = null;
        // The handler is read once into a local, so the null check and the call use the same
        // delegate.
        customProtocolCallbackDelegate = Tmapi.c.CustomProtocolCallbackWrapper.s_handler;
        if (customProtocolCallbackDelegate != (MulticastDelegate)null)
        {
            // The native buffer is copied into a managed array, so the handler never holds pData
            // after the callback returns. A length of 0 gives an empty array and the handler is
            // still called. A uLength above int.MaxValue becomes negative after the cast, and the
            // array creation throws.
            array = new byte[(int)uLength];
            num = 0u;
            while (num < uLength)
            {
                array[(int)num] = pData[(int)num];
                num++;
            }

            customProtocolCallbackDelegate(ToTarget(hTarget), array);
        }
    }

    [UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvCdecl) })]
    internal unsafe static void OnHandleEvent(int hTarget, uint uType, uint uParam, int snr, uint uLength, byte* pData, void* pUser)
    {
        uint num = 0u;
        byte[] array = null;
        Tmapi.HandleEventCallbackDelegate handleEventCallbackDelegate = null;
        array = null;
        handleEventCallbackDelegate = Tmapi.c.HandleEventCallbackWrapper.s_handler;
        if (handleEventCallbackDelegate != (MulticastDelegate)null)
        {
            // Same copy as in OnCustomProtocolData: pData is only valid for the duration of this
            // callback.
            array = new byte[(int)uLength];
            num = 0u;
            while (num < uLength)
            {
                array[(int)num] = pData[(int)num];
                num++;
            }

            handleEventCallbackDelegate(ToTarget(hTarget), ToEventType(uType), ToResult(snr), array);
        }
    }

    internal unsafe static std.db* SetBufferPointer(std.db* @this, sbyte* _Ptr)
    {
        *(sbyte**)@this = _Ptr;
        return @this;
    }

    internal unsafe static void FreeBuffer(std.db* @this)
    {
        delete(*(void**)@this);
    }

    internal unsafe static sbyte* GetBufferPointer(std.db* @this)
    {
        sbyte* ptr = *(sbyte**)@this;
        return ptr;
    }

    /// <summary>
    /// Hands ownership of the buffer to the caller. The slot is cleared, so FreeBuffer on this
    /// object afterwards deletes null.
    /// </summary>
    internal unsafe static sbyte* ReleaseBufferPointer(std.db* @this)
    {
        sbyte* ptr = *(sbyte**)@this;
        *(sbyte**)@this = null;
        return ptr;
    }

    internal static Tmapi.PowerState ToPowerState(int powerStatus)
    {
        Tmapi.PowerState powerState;
        switch (powerStatus)
        {
        // Status 3 and any value outside 0 to 3 both give UNKNOWN.
        case 0:
            powerState = Tmapi.PowerState.OFF;
            break;
        case 1:
            powerState = Tmapi.PowerState.ON;
            break;
        case 2:
            powerState = Tmapi.PowerState.SUSPENDED;
            break;
        case 3:
            powerState = Tmapi.PowerState.UNKNOWN;
            break;
        default:
            powerState = Tmapi.PowerState.UNKNOWN;
            break;
        }

        Tmapi.PowerState result = powerState;
        return result;
    }

    internal static Tmapi.Result ToResult(int snr)
    {
        Tmapi.Result result2;
        int num = snr;
        // Shifts the native status by +37 so the switch starts at 0. For example, snr -37 gives
        // case 0, snr -7 gives case 30 (E_TIMEOUT), snr 0 gives case 37 (S_Ok), and snr 4 gives
        // case 41. Cases 5, 13, 21 and 39 (snr -32, -24, -16 and 2) have no label and fall to
        // E_ERROR, as does any snr below -37 or above 4.
        num -= -37;
        switch (num)
        {
        case 0:
            result2 = Tmapi.Result.E_PROTOCOL_ALREADY_REGISTERED;
            break;
        case 1:
            result2 = Tmapi.Result.E_COMMAND_CANCELLED;
            break;
        case 2:
            result2 = Tmapi.Result.E_CONNECT_TO_GAMEPORT_FAILED;
            break;
        case 3:
            result2 = Tmapi.Result.E_MODULE_NOT_FOUND;
            break;
        case 4:
            result2 = Tmapi.Result.E_CHECK_TARGET_CONFIGURATION;
            break;
        case 6:
            result2 = Tmapi.Result.E_LOAD_MODULE_FAILED;
            break;
        case 7:
            result2 = Tmapi.Result.E_NOT_SUPPORTED_IN_SDK_VERSION;
            break;
        case 8:
            result2 = Tmapi.Result.E_FILE_ERROR;
            break;
        case 9:
            result2 = Tmapi.Result.E_BAD_ALIGN;
            break;
        case 10:
            result2 = Tmapi.Result.E_DEPRECATED;
            break;
        case 11:
            result2 = Tmapi.Result.E_DATA_TOO_LONG;
            break;
        case 12:
            result2 = Tmapi.Result.E_INSUFFICIENT_DATA;
            break;
        case 14:
            result2 = Tmapi.Result.E_DECI_ERROR;
            break;
        case 15:
            result2 = Tmapi.Result.E_BUSY;
            break;
        case 16:
            result2 = Tmapi.Result.E_BAD_PARAM;
            break;
        case 17:
            result2 = Tmapi.Result.E_NO_SEL;
            break;
        case 18:
            result2 = Tmapi.Result.E_NO_TARGETS;
            break;
        case 19:
            result2 = Tmapi.Result.E_BAD_MEMSPACE;
            break;
        case 20:
            result2 = Tmapi.Result.E_TARGET_RUNNING;
            break;
        case 22:
            result2 = Tmapi.Result.E_DLL_NOT_INITIALISED;
            break;
        case 23:
            result2 = Tmapi.Result.E_TM_VERSION;
            break;
        case 24:
            result2 = Tmapi.Result.E_NOT_LISTED;
            break;
        case 25:
            result2 = Tmapi.Result.E_OUT_OF_MEM;
            break;
        case 26:
            result2 = Tmapi.Result.E_BAD_UNIT;
            break;
        case 27:
            result2 = Tmapi.Result.E_LOAD_ELF_FAILED;
            break;
        case 28:
            result2 = Tmapi.Result.E_TARGET_IN_USE;
            break;
        case 29:
            result2 = Tmapi.Result.E_HOST_NOT_FOUND;
            break;
        case 30:
            result2 = Tmapi.Result.E_TIMEOUT;
            break;
        case 31:
            result2 = Tmapi.Result.E_TM_COMMS_ERR;
            break;
        case 32:
            result2 = Tmapi.Result.E_COMMS_ERR;
            break;
        case 33:
            result2 = Tmapi.Result.E_NOT_CONNECTED;
            break;
        case 34:
            result2 = Tmapi.Result.E_BAD_TARGET;
            break;
        case 35:
            result2 = Tmapi.Result.E_TM_NOT_RUNNING;
            break;
        case 36:
            result2 = Tmapi.Result.E_NOT_IMPL;
            break;
        case 37:
            result2 = Tmapi.Result.S_Ok;
            break;
        case 38:
            result2 = Tmapi.Result.S_PENDING;
            break;
        case 40:
            result2 = Tmapi.Result.S_NO_MSG;
            break;
        case 41:
            result2 = Tmapi.Result.S_TM_VERSION;
            break;
        default:
            result2 = Tmapi.Result.E_ERROR;
            break;
        }

        Tmapi.Result result = result2;
        return result;
    }

    internal unsafe static void FillTargetConnection(ref Tmapi.Target target, TMAPI_TCPIP_CONNECT_PROP* pConnection)
    {
        // The IP address is read as a NUL-terminated ANSI string starting at the first byte of the
        // connection struct.
        target.Ip = new string((sbyte*)pConnection);
        target.Port = pConnection->uTCPPort;
    }

    internal unsafe static Tmapi.TargetInfo ToTargetInfo(Tmapi.Target target, SNPS3TargetInfo* pInfo)
    {
        Tmapi.TargetInfo result = null;
        Tmapi.TargetInfo targetInfo;
        // A null target or a null info pointer gives null, not a partly filled object.
        if (target == null)
        {
            targetInfo = null;
        }
        else if (pInfo == null)
        {
            targetInfo = null;
        }
        else
        {
            result = new Tmapi.TargetInfo();
            result.hTarget = target;
            result.Flags = (Tmapi.TargetInfoFlags)pInfo->uFlags;
            result.Name = new string(pInfo->pszName);
            result.Type = new string(pInfo->pszType);
            result.Info = new string(pInfo->pszInfo);
            result.HomeDir = new string(pInfo->pszHomeDir);
            result.FileServeDir = new string(pInfo->pszFileServeDir);
            result.Boot = pInfo->uBoot;
            targetInfo = result;
        }

        return targetInfo;
    }

    internal unsafe static Tmapi.TargetType ToTargetType(TMAPI_TARGET_TYPE* pType)
    {
        Tmapi.TargetType result = null;
        result = new Tmapi.TargetType();
        // The type name is read as a NUL-terminated ANSI string from the start of the struct.
        result.Type = new string((sbyte*)pType);
        result.Description = new string(pType->szDescription);
        Tmapi.TargetType targetType = result;
        return targetType;
    }

    internal static Tmapi.EventType ToEventType(uint uType)
    {
        Tmapi.EventType eventType;
        uint num = uType;
        // uint arithmetic, so any uType below 100 wraps to a very large value and lands in
        // UNKNOWN. For example, 103 gives case 3 (FTP) and 99 gives uint.MaxValue.
        num -= 100;
        switch (num)
        {
        case 0:
            eventType = Tmapi.EventType.TTY;
            break;
        case 1:
            eventType = Tmapi.EventType.TARGET;
            break;
        case 2:
            eventType = Tmapi.EventType.SYSTEM;
            break;
        case 3:
            eventType = Tmapi.EventType.FTP;
            break;
        case 4:
            eventType = Tmapi.EventType.PAD;
            break;
        case 5:
            eventType = Tmapi.EventType.FILE_TRACE;
            break;
        case 6:
            eventType = Tmapi.EventType.PAD_NOTIFY;
            break;
        default:
            eventType = Tmapi.EventType.UNKNOWN;
            break;
        }

        Tmapi.EventType result = eventType;
        return result;
    }

    internal static Tmapi.TargetEventType ToTargetEventType(uint uEvent)
    {
        Tmapi.TargetEventType targetEventType;
        switch (uEvent)
        {
        // Value 3 has no case and maps to UNKNOWN, like any value above 13.
        case 0:
            targetEventType = Tmapi.TargetEventType.UNIT_STATUS_CHANGE;
            break;
        case 1:
            targetEventType = Tmapi.TargetEventType.RESET_STARTED;
            break;
        case 2:
            targetEventType = Tmapi.TargetEventType.RESET_END;
            break;
        case 4:
            targetEventType = Tmapi.TargetEventType.DETAILS;
            break;
        case 5:
            targetEventType = Tmapi.TargetEventType.MODULE_LOAD;
            break;
        case 6:
            targetEventType = Tmapi.TargetEventType.MODULE_RUNNING;
            break;
        case 7:
            targetEventType = Tmapi.TargetEventType.MODULE_DONE_REMOVE;
            break;
        case 8:
            targetEventType = Tmapi.TargetEventType.MODULE_DONE_RESIDENT;
            break;
        case 9:
            targetEventType = Tmapi.TargetEventType.MODULE_STOPPED;
            break;
        case 10:
            targetEventType = Tmapi.TargetEventType.MODULE_STOPPED_REMOVE;
            break;
        case 11:
            targetEventType = Tmapi.TargetEventType.POWER_STATUS_CHANGE;
            break;
        case 12:
            targetEventType = Tmapi.TargetEventType.TTY_STREAM_ADDED;
            break;
        case 13:
            targetEventType = Tmapi.TargetEventType.TTY_STREAM_DELETED;
            break;
        default:
            targetEventType = Tmapi.TargetEventType.UNKNOWN;
            break;
        }

        Tmapi.TargetEventType result = targetEventType;
        return result;
    }
}
