/*
 * Holds a native pointer _ptr and releases it through Module1.FreeMemory when disposed;
 * DestrToClean skips the free when the pointer is null.
 */
using System;

using std;

namespace msclr
{
  namespace interop
  {
    internal unsafe class NativeBuffer : context_node_base, IDisposable
    {
      sbyte* _ptr;

      /// <summary>
      /// Calls delete on dispose
      /// </summary>
      #region -> DirectCallToDestructor
      private void DirectCallToDestructor()
      {
        DestrToClean();
      }
      #endregion

      /// <summary>
      /// Generic delete on unmanaged object
      /// </summary>
      #region -> DestrToClean()
      private void DestrToClean()
      {
        if( _ptr != null )
          Module1.FreeMemory( _ptr );
      }
			#endregion

      #region Dispose
      protected virtual void Dispose( bool disposing )
      {
		    // Both branches end in DestrToClean: disposing true goes through
		    // DirectCallToDestructor, and false calls it directly, so the same pointer is freed
		    // either way.
		    if( disposing )
		    {
			    // Dispose unmanaged objects
          DirectCallToDestructor();
        }
        else
        {
					// Dispose unmanaged objects
					DestrToClean();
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
