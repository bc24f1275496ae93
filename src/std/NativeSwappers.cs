/*
 * Two marker structs used only through pointers; their Swap methods pass left and right on to
 * Module1.AssignAx and Module1.AssignIterator.
 */
using std;

using msclr.interop;

using Tmapi;
using Tmapi.c;

namespace std
{
	internal unsafe struct NativePtrSwapper
	{
		public static void Swap(NativePtrSwapper* left, NativePtrSwapper* right)
		{
			Module1.AssignAx(left, right);
		}
	}

	internal unsafe struct NativeRefSwapper
	{
		public static void Swap(NativeRefSwapper* left, NativeRefSwapper* right)
		{
			Module1.AssignIterator(left, right);
		}
	}
}
