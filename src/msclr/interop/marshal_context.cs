using System;
using System.Collections.Generic;

using std;

namespace msclr
{
  namespace interop
  {
    /// <summary>
    /// Context node base class which all nodes are required to inherit from.
    /// </summary>
    internal class context_node_base
    {
      public static bool _Needs_Context = true;
    }


    /// <summary>
    /// Marshals managed objects to unmanaged land by holding and cleaning them up after
    /// a conversion is done.
    /// </summary>
    internal class marshal_context : IDisposable
    {
			/// <summary>
			/// Holds every helper created during a conversion; each IDisposable entry is disposed
			/// together with the context.
			/// </summary>
			internal readonly LinkedList<object> _clean_up_list = new LinkedList<object>();

			#region Release all references
      /// <summary>
      /// Releases all managed objects used in the conversion process
      /// </summary>
      private void Release()
      {
				foreach (object obj in _clean_up_list)
        {
					IDisposable idispose = obj as IDisposable;
          // Entries that do not implement IDisposable are skipped.
          if( idispose != null )
            idispose.Dispose();
        }
      }
			#endregion

	    protected virtual void Dispose( bool disposing )
	    {
		    // With disposing false nothing is released, so entries are freed only through an
		    // explicit Dispose.
		    if( disposing )
		    {
		      Release();
        }
		  }

      #region IDisposable Members

      public void Dispose()
      {
        Dispose( true );
        GC.SuppressFinalize( this );
      }

			#endregion
		}
  }
}
