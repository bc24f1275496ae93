/*
 * Copies a managed string into unmanaged UTF-16 memory with Marshal.StringToHGlobalUni, writes
 * that address into the caller's char* slot, and releases it with Marshal.FreeHGlobal on Dispose.
 * The pointer given to the caller stays valid only until then.
 */
using System;
using System.Runtime.InteropServices;

using std;

namespace msclr
{
  namespace interop
  {
    internal unsafe class UnicodeStringHolder : context_node_base, IDisposable
    {
      IntPtr system_range_type_name;
      /// <summary>
      /// _to_object must point to writable char* storage. A null string yields IntPtr.Zero, so the
      /// caller receives a null pointer and disposal frees nothing.
      /// </summary>
      public UnicodeStringHolder( char** _to_object, String _from_object )
      {
				system_range_type_name = Marshal.StringToHGlobalUni( _from_object );
				*_to_object = (char*)system_range_type_name.ToPointer();
      }

      /// <summary>
      /// Releases the unmanaged copy of the string
      /// </summary>
      #region -> Remarshal
      private void Remarshal()
      {
				if( system_range_type_name != IntPtr.Zero )
					Marshal.FreeHGlobal( system_range_type_name );
			}
			#endregion

			/// <summary>
      /// Frees the unmanaged copy of the string
      /// </summary>
      #region -> Free()
      private void Free()
      {
				if( system_range_type_name != IntPtr.Zero )
					Marshal.FreeHGlobal( system_range_type_name );
      }
			#endregion

			#region Dispose
      protected virtual void Dispose( bool disposing )
      {
		    // Both branches call helpers that free the same allocation and skip IntPtr.Zero.
		    if( disposing )
		    {
			    // Dispose unmanaged objects
          Remarshal();
        }
        else
        {
					// Dispose unmanaged objects
					Free();
        }
		  }

      #region IDisposable Members

      public void Dispose()
      {
        Dispose( true );
        GC.SuppressFinalize( this );
      }

      #endregion

		#endregion

	}
  }
}
