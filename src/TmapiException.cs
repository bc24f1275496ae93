/*
 * Exception that carries a Result code; Api throws it on bad arguments, with an empty message and,
 * optionally, an inner exception giving the detail.
 */
using System;

using std;

namespace Tmapi
{
  public unsafe class TmapiException : Exception
  {
    private Result m_result;

    public TmapiException(Result result)
      : base()
    {
      this.m_result = result;
    }

    public TmapiException(Result result, Exception inner)
      : base(String.Empty, inner)
    {
      this.m_result = result;
    }

    public Result Result
    {
      get { return this.m_result; }
    }
  }
}
