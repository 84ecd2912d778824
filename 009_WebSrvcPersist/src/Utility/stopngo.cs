namespace Utility
{
	/// <summary>
	/// Provides stop and go images.  Used in this program for its button images.
	/// </summary>
	public class stopngo
	{
		/// <summary>stopngo Constructor.</summary>
		public stopngo ()
		{
		}
		/// <summary>Stop method</summary>
		static public System.Drawing.Icon Stop() {
			// just use plain .ico file
			return new System.Drawing.Icon(@"..\..\..\..\Images\stop.ico");
		}
		
		/// <summary>Go method</summary>
		static public System.Drawing.Icon Go() {
			// just use plain .ico file
			return new System.Drawing.Icon(@"..\..\..\..\Images\go.ico");
		}
	}
}
