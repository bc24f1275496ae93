/*
 * Tests the target lifecycle as seen through the settings-backed targets. Enumeration stops when
 * the callback returns 0. CloseTargetComms and Exit both leave later calls failing with
 * E_DLL_NOT_INITIALISED until comms are opened again. Operations on a target need that target to
 * be connected, and the check is per target. Power state is also kept per target. A deletion lasts
 * through SaveSettings and the next InitTargetComms. Clearing a breakpoint or SPU loop point
 * checks the unit number and address alignment once connected.
 */
using System.Collections.Generic;

using Xunit;

namespace Tmapi.Tests
{
  public class TargetTests : StandInTest
  {
    [Fact]
    public void InitFindsBothTargetsAndCloseOrExitEndsComms()
    {
      Assert.Equal(2, Targets().Count);

      int visited = 0;
      Assert.Equal(Result.S_Ok, Api.EnumerateTargets(target => { visited++; return 0; }));
      // The callback returned 0 on the first target, so the second was never visited.
      Assert.Equal(1, visited);

      Assert.Equal(Result.S_Ok, Api.CloseTargetComms());
      Assert.Equal(Result.E_DLL_NOT_INITIALISED, Api.EnumerateTargets(target => 1));

      Assert.Equal(Result.S_Ok, Api.InitTargetComms());
      Target first = Targets()[0];
      Assert.Equal(Result.S_Ok, Api.Exit());
      // Exit ends comms just as CloseTargetComms does, so even a Target obtained earlier is
      // refused.
      Assert.Equal(Result.E_DLL_NOT_INITIALISED, Api.Connect(first, "test"));
      Assert.Equal(Result.E_DLL_NOT_INITIALISED, Api.SaveSettings());
    }

    [Fact]
    public void ConnectionDecidesWhatTheTargetAnswers()
    {
      Target target = Targets()[0];
      Assert.Equal(Result.E_NOT_CONNECTED, Api.CancelFileTransfer(target, 1));
      Assert.Equal(Result.E_NOT_CONNECTED, Api.EnableVRAMCapture(target));
      Assert.Equal(Result.E_NOT_CONNECTED, Api.FootswitchControl(target, 1));
      // Disconnecting a target that is not connected is an error.
      Assert.Equal(Result.E_NOT_CONNECTED, Api.Disconnect(target));

      Assert.Equal(Result.S_Ok, Api.Connect(target, "test"));
      Assert.Equal(Result.S_Ok, Api.CancelFileTransfer(target, 1));
      Assert.Equal(Result.S_Ok, Api.EnableVRAMCapture(target));
      Assert.Equal(Result.S_Ok, Api.FootswitchControl(target, 1));
      // Connecting the first target does nothing for the second.
      Assert.Equal(Result.E_NOT_CONNECTED, Api.EnableVRAMCapture(Targets()[1]));

      Assert.Equal(Result.S_Ok, Api.Disconnect(target));
      Assert.Equal(Result.E_NOT_CONNECTED, Api.EnableVRAMCapture(target));

      Assert.Equal(Result.S_Ok, Api.Connect(target, "test"));
      Assert.Equal(Result.S_Ok, Api.ForceDisconnect(target));
      // Unlike Disconnect, ForceDisconnect returns S_Ok a second time, when the target is already
      // disconnected.
      Assert.Equal(Result.S_Ok, Api.ForceDisconnect(target));
      Assert.Equal(Result.E_NOT_CONNECTED, Api.FootswitchControl(target, 0));
    }

    [Fact]
    public void PowerReadsBackPerTarget()
    {
      List<Target> targets = Targets();
      PowerState state;

      Assert.Equal(Result.S_Ok, Api.PowerOn(targets[0]));
      Assert.Equal(Result.S_Ok, Api.GetPowerStatus(targets[0], out state));
      Assert.Equal(PowerState.ON, state);
      Assert.Equal(Result.S_Ok, Api.GetPowerStatus(targets[1], out state));
      Assert.Equal(PowerState.OFF, state);

      Assert.Equal(Result.S_Ok, Api.PowerOff(targets[0], false));
      Assert.Equal(Result.S_Ok, Api.GetPowerStatus(targets[0], out state));
      Assert.Equal(PowerState.OFF, state);
    }

    [Fact]
    public void DeletedTargetIsGoneAfterSaveAndInit()
    {
      Target deleted = Targets()[0];
      Assert.Equal(Result.S_Ok, Api.DeleteTarget(deleted));
      Assert.Equal(Result.E_BAD_TARGET, Api.PowerOn(deleted));
      // SaveSettings writes the remaining target back to the file, so the next InitTargetComms
      // loads only one.
      Assert.Equal(Result.S_Ok, Api.SaveSettings());

      Assert.Equal(Result.S_Ok, Api.InitTargetComms());
      Assert.Single(Targets());
      // The old handle is still rejected after reloading.
      Assert.Equal(Result.E_BAD_TARGET, Api.DeleteTarget(deleted));
    }

    [Fact]
    public void ClearingDebugPointsChecksUnitAndAlignment()
    {
      Target target = Targets()[0];
      // The connection check comes before any argument check.
      Assert.Equal(Result.E_NOT_CONNECTED, Api.ClearBreakPoint(target, 0, 1, 1, 0x10000));
      Assert.Equal(Result.S_Ok, Api.Connect(target, "test"));

      Assert.Equal(Result.S_Ok, Api.ClearBreakPoint(target, 0, 1, 1, 0x10000));
      // Unit 3 is rejected, while units 0 and 1 pass with the same address.
      Assert.Equal(Result.E_BAD_UNIT, Api.ClearBreakPoint(target, 3, 1, 1, 0x10000));
      // An address ending in 2 fails the alignment check, where 0x10000 passes.
      Assert.Equal(Result.E_BAD_ALIGN, Api.ClearBreakPoint(target, 1, 1, 1, 0x10002));

      Assert.Equal(Result.S_Ok, Api.ClearSPULoopPoint(target, 1, 1, 0x100, false));
      Assert.Equal(Result.E_BAD_ALIGN, Api.ClearSPULoopPoint(target, 1, 1, 0x102, false));
      // With the last argument true, the same 0x102 address that failed above is accepted.
      Assert.Equal(Result.S_Ok, Api.ClearSPULoopPoint(target, 1, 1, 0x102, true));
    }
  }
}
