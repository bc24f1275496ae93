/*
 * Static wrappers over native target-management calls. Each method that takes a Target first
 * checks it for null, then passes target.Id and the other arguments to the matching Module1 native
 * function, turns the native status into a Result with Module1.ToResult and returns it. Callbacks
 * are registered by storing the managed delegate in a static s_handler slot and giving native code
 * the address of a Module1 static function. A native protocol block is held in Target.m_protocol
 * between RegisterCustomProtocol and UnRegisterCustomProtocol, and SendCustomProtocolData needs
 * that block.
 */
using System;

using Tmapi;
using Tmapi.c;

using std;

namespace Tmapi
{
  public static class Api
  {
    /// <summary>
    /// A null target throws TmapiException with E_BAD_PARAM instead of returning a code; the inner
    /// ArgumentNullException names the parameter.
    /// </summary>
    public static Result CancelFileTransfer(Target target, uint txId)
    {
      if (target == null) throw new TmapiException(Result.E_BAD_PARAM, new ArgumentNullException("target"));

      Result res = Module1.ToResult(Module1.SNPS3CancelFileTransfer(target.Id, txId));

      return res;
    }
    public static Result CancelFTPEvents(Target target)
    {
      if (target == null) throw new TmapiException(Result.E_BAD_PARAM, new ArgumentNullException("target"));

      Result res = Module1.ToResult(Module1.SNPS3CancelFTPEvents(target.Id));

      return res;
    }

    public static Result CancelTargetEvents(Target target)
    {
      if (target == null) throw new TmapiException(Result.E_BAD_PARAM, new ArgumentNullException("target"));

      Result res = Module1.ToResult(Module1.SNPS3CancelTargetEvents(target.Id));

      return res;
    }

    public static Result CancelTTYEvents(Target target, uint streamId)
    {
      if (target == null) throw new TmapiException(Result.E_BAD_PARAM, new ArgumentNullException("target"));

      Result res = Module1.ToResult(Module1.SNPS3CancelTTYEvents(target.Id, streamId));

      return res;
    }

    public static Result ClearBreakPoint(Target target, uint unit, uint procId, ulong threadId, ulong addr)
    {
      if (target == null) throw new TmapiException(Result.E_BAD_PARAM, new ArgumentNullException("target"));

      Result res = Module1.ToResult(Module1.SNPS3ClearBreakPoint(target.Id, unit, procId, threadId, addr));

      return res;
    }

    public static Result ClearSPULoopPoint(Target target, uint procId, ulong threadId, uint addr, bool bCurrentPC)
    {
      if (target == null) throw new TmapiException(Result.E_BAD_PARAM, new ArgumentNullException("target"));

      // The native call takes an integer flag, so bCurrentPC is passed as 1 for true and 0 for
      // false.
      Result res = Module1.ToResult(Module1.SNPS3ClearSPULoopPoint(target.Id, procId, threadId, addr, bCurrentPC ? 1 : 0));

      return res;
    }

    public static Result ClearTTYCache(Target target)
    {
      if (target == null) throw new TmapiException(Result.E_BAD_PARAM, new ArgumentNullException("target"));

      Result res = Module1.ToResult(Module1.SNPS3ClearTTYCache(target.Id));

      return res;
    }

    public static Result CloseTargetComms()
    {
      Result res = Module1.ToResult(Module1.SNPS3CloseTargetComms());

      return res;
    }

    public static unsafe Result Connect(Target target, string szApplication)
    {
      if (target == null) throw new TmapiException(Result.E_BAD_PARAM);

      Result res = Module1.ToResult(Module1.SNPS3Connect(target.Id, null));

      return res;
    }

    public static Result DeleteTarget(Target target)
    {
      if (target == null) throw new TmapiException(Result.E_BAD_PARAM, new ArgumentNullException("target"));

      Result res = Module1.ToResult(Module1.SNPS3DeleteTarget(target.Id));

      return res;
    }

    public static Result Disconnect(Target target)
    {
      if (target == null) throw new TmapiException(Result.E_BAD_PARAM, new ArgumentNullException("target"));

      Result res = Module1.ToResult(Module1.SNPS3Disconnect(target.Id));

      return res;
    }

    public static Result EnableVRAMCapture(Target target)
    {
      if (target == null) throw new TmapiException(Result.E_BAD_PARAM, new ArgumentNullException("target"));

      Result res = Module1.ToResult(Module1.SNPS3EnableVRAMCapture(target.Id));

      return res;
    }

    public static unsafe Result EnumerateTargets(EnumTargetsCallbackDelegate callback)
    {
      // The handler is stored before the native call so that OnEnumTargets can forward each target
      // to it while enumeration runs; it replaces any earlier handler and stays set even if
      // enumeration fails.
      EnumTargetsCallbackWrapper.s_handler = callback;

      Result res = Module1.ToResult(Module1.SNPS3EnumerateTargets(&Module1.OnEnumTargets));

      return res;
    }

    public static Result Exit()
    {
      Result res = Module1.ToResult(Module1.SNPS3Exit());

      return res;
    }

    public static Result FootswitchControl(Target target, uint enabled)
    {
      if (target == null) throw new TmapiException(Result.E_BAD_PARAM, new ArgumentNullException("target"));

      Result res = Module1.ToResult(Module1.SNPS3FootswitchControl(target.Id, enabled));

      return res;
    }

    public static Result ForceDisconnect(Target target)
    {
      if (target == null) throw new TmapiException(Result.E_BAD_PARAM, new ArgumentNullException("target"));

      Result res = Module1.ToResult(Module1.SNPS3ForceDisconnect(target.Id));

      return res;
    }

    public static unsafe Result GetConnectionInfo(Target target)
    {
      if (target == null) throw new TmapiException(Result.E_BAD_PARAM, new ArgumentNullException("target"));

      TMAPI_TCPIP_CONNECT_PROP connection;
      // The native call fills the local connection struct, and its fields are copied into target
      // only on success; on failure target keeps its previous connection data.
      Result res = Module1.ToResult(Module1.SNPS3GetConnectionInfo(target.Id, &connection));
      if (ResultCheck.Succeeded(res))
      {
        Module1.FillTargetConnection(ref target, &connection);
      }

      return res;
    }

    public static unsafe Result GetPowerStatus(Target target, out PowerState powerState)
    {
      if (target == null) throw new TmapiException(Result.E_BAD_PARAM, new ArgumentNullException("target"));

      // status is preset to UNKNOWN so that, if the native call leaves it unwritten, the
      // conversion still yields PowerState.UNKNOWN. powerState is assigned even when the call
      // fails.
      int status = (int)PowerState.UNKNOWN;
      Result res = Module1.ToResult(Module1.SNPS3GetPowerStatus(target.Id, &status));
      powerState = Module1.ToPowerState(status);

      return res;
    }

    public static unsafe Result GetTargetInfo(Target target, out TargetInfo targetInfo)
    {
      if (target == null) throw new TmapiException(Result.E_BAD_PARAM, new ArgumentNullException("target"));

      SNPS3TargetInfo info = new SNPS3TargetInfo();
      info.hTarget = target.Id;
      // The flags select which fields the native call should fill: id, name, info, home directory,
      // file-serving directory and boot.
      info.uFlags = (uint)(TargetInfoFlags.TARGETID | TargetInfoFlags.NAME | TargetInfoFlags.INFO
        | TargetInfoFlags.HOMEDIR | TargetInfoFlags.FILESERVEDIR | TargetInfoFlags.BOOT);
      Result res = Module1.ToResult(Module1.SNPS3GetTargetInfo(&info));
      // targetInfo is built from the filled struct only on success and is null otherwise.
      targetInfo = ResultCheck.Succeeded(res) ? Module1.ToTargetInfo(target, &info) : null;

      return res;
    }

    public static Result InitTargetComms()
    {
      Result res = Module1.ToResult(Module1.SNPS3InitTargetComms());

      return res;
    }

    public static Result Kick()
    {
      Result res = Module1.ToResult(Module1.SNPS3Kick());

      return res;
    }

    public static unsafe Result ListTargetTypes(out TargetType[] targetTypes)
    {
      targetTypes = null;
      uint count = 0;
      // First call with a null buffer only asks for the count, for example 3; a failure here
      // returns with targetTypes still null.
      Result res = Module1.ToResult(Module1.SNPS3ListTargetTypes(&count, null));
      if (ResultCheck.Failed(res))
      {
        return res;
      }

      TMAPI_TARGET_TYPE[] types = new TMAPI_TARGET_TYPE[count];
      fixed (TMAPI_TARGET_TYPE* pTypes = types)
      {
        // Second call fills the pinned array and may update count, and the conversion loop uses
        // the updated count, so with count 3 it converts pTypes[0] to pTypes[2].
        res = Module1.ToResult(Module1.SNPS3ListTargetTypes(&count, pTypes));
        if (ResultCheck.Succeeded(res))
        {
          targetTypes = new TargetType[count];
          for (uint i = 0; i < count; i++)
          {
            targetTypes[i] = Module1.ToTargetType(pTypes + i);
          }
        }
      }

      return res;
    }

    public static Result PowerOn(Target target)
    {
      if (target == null) throw new TmapiException(Result.E_BAD_PARAM, new ArgumentNullException("target"));

      Result res = Module1.ToResult(Module1.SNPS3PowerOn(target.Id));

      return res;
    }

    public static Result PowerOff(Target target, bool force)
    {
      if (target == null) throw new TmapiException(Result.E_BAD_PARAM, new ArgumentNullException("target"));

      uint cforce;
      if (force)
      {
        // Native code takes the force option as a uint: 1 for true, 0 for false.
        cforce = 1;
      }
      else
      {
        cforce = 0;
      }

      Result res = Module1.ToResult(Module1.SNPS3PowerOff(target.Id, cforce));

      return res;
    }

    public static unsafe Result RegisterCustomProtocol(Target target, uint protocol, uint port, ProtocolPriority priority, CustomProtocolCallbackDelegate callback)
    {
      if (target == null) throw new TmapiException(Result.E_BAD_PARAM, new ArgumentNullException("target"));

      // A native SNPS3Protocol block is allocated before registration because the native call
      // writes into it.
      SNPS3Protocol* pProtocol = (SNPS3Protocol*)Module1.@new((uint)sizeof(SNPS3Protocol));

      Result res = Module1.ToResult(Module1.SNPS3RegisterCustomProtocol(target.Id, protocol, port, (uint)priority, pProtocol, &Module1.OnCustomProtocolData, null));
      // On success the block belongs to target until UnRegisterCustomProtocol frees it, and the
      // handler is set; on failure the block is freed at once and the earlier handler is kept.
      if (ResultCheck.Succeeded(res))
      {
        CustomProtocolCallbackWrapper.s_handler = callback;
        target.m_protocol = pProtocol;
      }
      else
      {
        Module1.delete(pProtocol);
      }

      return res;
    }

    public static unsafe Result RegisterTargetEventHandler(Target target, HandleEventCallbackDelegate callback)
    {
      if (target == null) throw new TmapiException(Result.E_BAD_PARAM, new ArgumentNullException("target"));

      Result res = Module1.ToResult(Module1.SNPS3RegisterTargetEventHandler(target.Id, &Module1.OnHandleEvent, null));
      if (ResultCheck.Succeeded(res))
      {
        // The handler is assigned only after native registration succeeds, so a failed call leaves
        // the earlier handler in place. It is one static slot, so the latest registration serves
        // all targets.
        HandleEventCallbackWrapper.s_handler = callback;
      }

      return res;
    }

    public static Result SaveSettings()
    {
      Result res = Module1.ToResult(Module1.SNPS3SaveSettings());

      return res;
    }

    public static unsafe Result SendCustomProtocolData(Target target, byte[] data)
    {
      if (target == null) throw new TmapiException(Result.E_BAD_PARAM, new ArgumentNullException("target"));
      // Sending needs a protocol block from RegisterCustomProtocol; without one the call throws
      // E_BAD_TARGET.
      if (target.m_protocol == null) throw new TmapiException(Result.E_BAD_TARGET, new ArgumentNullException("target->m_protocol"));

      Result res;
      // The array is pinned only for the length of the native call. A null data array throws
      // NullReferenceException at data.Length.
      fixed (byte* pData = data)
      {
        res = Module1.ToResult(Module1.SNPS3SendCustomProtocolData(target.Id, target.m_protocol, pData, (uint)data.Length));
      }

      return res;
    }

    public static unsafe Result UnRegisterCustomProtocol(Target target)
    {
      if (target == null) throw new TmapiException(Result.E_BAD_PARAM, new ArgumentNullException("target"));
      if (target.m_protocol == null) throw new TmapiException(Result.E_BAD_TARGET, new ArgumentNullException("target->m_protocol"));

      Result res = Module1.ToResult(Module1.SNPS3UnRegisterCustomProtocol(target.Id, target.m_protocol));

      // The block is freed and m_protocol cleared whatever result the native call gives, so
      // SendCustomProtocolData throws until the protocol is registered again.
      if (target.m_protocol != null)
      {
        Module1.delete(target.m_protocol);
        target.m_protocol = null;
      }

      return res;
    }
  }
}


namespace Tmapi.c
{ 
  /// <summary>
  /// Each wrapper holds a single process-wide delegate that Api sets; each new assignment replaces
  /// the one before it for every target.
  /// </summary>
  internal static class EnumTargetsCallbackWrapper
  {
    public static EnumTargetsCallbackDelegate s_handler = null;
  }

  internal static class CustomProtocolCallbackWrapper
  {
    public static CustomProtocolCallbackDelegate s_handler = null;
  }

  internal static class HandleEventCallbackWrapper
  {
    public static HandleEventCallbackDelegate s_handler = null;
  }
}
