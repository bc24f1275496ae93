/*
 * Checks that target details, connection address and target types all match the settings file
 * written by StandInTest. Once a target is deleted, its lookups fail with E_BAD_TARGET.
 */
using System.Collections.Generic;
using System.Linq;

using Xunit;

namespace Tmapi.Tests
{
  public class DetailsTests : StandInTest
  {
    [Fact]
    public void DetailsComeFromTheSettingsUntilTheTargetIsDeleted()
    {
      List<Target> targets = Targets();
      TargetInfo info;

      Assert.Equal(Result.S_Ok, Api.GetTargetInfo(targets[1], out info));
      // The info points back to the same Target instance that was passed in, not to a new wrapper.
      Assert.Same(targets[1], info.hTarget);
      Assert.Equal(new[] { "devkit-b", "PS3_DBG_DEX", "DECH-2000", "/home/b", "/srv/b" },
        new[] { info.Name, info.Type, info.Info, info.HomeDir, info.FileServeDir });
      // 0x0123456789ABCDEF is the hexadecimal form of 81985529216486895, the boot value on the
      // devkit-b settings line.
      Assert.Equal(0x0123456789ABCDEFUL, info.Boot);

      Assert.Equal(Result.S_Ok, Api.GetConnectionInfo(targets[1]));
      Assert.Equal("127.0.0.1", targets[1].Ip);
      Assert.Equal(1001u, targets[1].Port);

      TargetType[] types;
      Assert.Equal(Result.S_Ok, Api.ListTargetTypes(out types));
      Assert.Equal(new[] { "PS3_DEH_TCP", "PS3_DBG_DEX" }, types.Select(type => type.Type));
      Assert.Equal(new[] { "Reference Tool", "Debugging Station" }, types.Select(type => type.Description));

      Assert.Equal(Result.S_Ok, Api.DeleteTarget(targets[1]));
      Assert.Equal(Result.E_BAD_TARGET, Api.GetTargetInfo(targets[1], out info));
      // On failure, the out parameter is set to null.
      Assert.Null(info);
      Assert.Equal(Result.E_BAD_TARGET, Api.GetConnectionInfo(targets[1]));
      Assert.Equal(Result.S_Ok, Api.ListTargetTypes(out types));
      // Only PS3_DEH_TCP remains, because PS3_DBG_DEX came from the deleted target's line.
      Assert.Single(types);
    }
  }
}
