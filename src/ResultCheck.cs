/*
 * Classifies a Result by its integer sign: zero or positive means success, negative means failure.
 */
using std;

namespace Tmapi
{
  public class ResultCheck
  {
    public static bool Succeeded(Result res)
    {
      return (int)res >= 0;
    }

    public static bool Failed(Result res)
    {
      return (int)res < 0;
    }

  }
}
