/*
 * xUnit builds one instance per test and disposes it afterwards. Each test therefore starts from a
 * freshly written two-target file with comms open, and ends with comms closed.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Xunit;

namespace Tmapi.Tests
{
  // Writes the stand-in's settings file with two targets and opens comms; closes them after.
  public abstract class StandInTest : IDisposable
  {
    protected StandInTest()
    {
      // Tab-separated fields: name, type, type description, info, home dir, file-serve dir, boot
      // (decimal), IP, port.
      File.WriteAllLines("tmapi-targets.txt", new[]
      {
        "devkit-a\tPS3_DEH_TCP\tReference Tool\tDECR-1400\t/home/a\t/srv/a\t0\t127.0.0.1\t1000",
        "devkit-b\tPS3_DBG_DEX\tDebugging Station\tDECH-2000\t/home/b\t/srv/b\t81985529216486895\t127.0.0.1\t1001",
      });
      Assert.Equal(Result.S_Ok, Api.InitTargetComms());
    }

    protected static List<Target> Targets()
    {
      List<Target> targets = new List<Target>();
      // Returning 1 keeps the enumeration going, so every target is collected.
      Assert.Equal(Result.S_Ok, Api.EnumerateTargets(target => { targets.Add(target); return 1; }));
      return targets;
    }

    public void Dispose()
    {
      // The result is ignored, so tests that already closed comms or called Exit do not fail here.
      Api.CloseTargetComms();
    }
  }
}
