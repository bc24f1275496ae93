/*
 * Checks that a null target throws a TmapiException holding E_BAD_PARAM and wrapping an
 * ArgumentNullException. It also checks that ResultCheck counts S_ codes, S_NO_MSG included, as
 * success and E_ codes as failure.
 */
using System;

using Tmapi;
using Xunit;

// The stand-in holds one process-wide state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tmapi.Tests
{
  public class ResultTests
  {
    [Fact]
    public void NullTargetThrowsBadParam()
    {
      TmapiException ex = Assert.Throws<TmapiException>(() => Api.PowerOn(null));

      Assert.Equal(Result.E_BAD_PARAM, ex.Result);
      Assert.IsType<ArgumentNullException>(ex.InnerException);
    }

    [Fact]
    public void ResultCheckTellsSuccessFromFailure()
    {
      Assert.True(ResultCheck.Succeeded(Result.S_Ok));
      Assert.True(ResultCheck.Succeeded(Result.S_NO_MSG));
      Assert.False(ResultCheck.Failed(Result.S_Ok));
      Assert.True(ResultCheck.Failed(Result.E_BAD_TARGET));
      Assert.False(ResultCheck.Succeeded(Result.E_ERROR));
    }
  }
}
