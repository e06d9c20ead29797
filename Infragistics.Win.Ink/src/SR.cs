using System.Resources;

namespace Infragistics.Shared
{
	/// <summary>
	/// Reads the localizable strings of the assembly from its Strings resource.
	/// </summary>
	internal sealed class SR
	{
		#region Private Variables

		private static readonly ResourceManager resources = new ResourceManager( "Infragistics.Shared.Strings", typeof( SR ).Assembly );

		#endregion // Private Variables

		private SR()
		{
		}

		#region GetString

		/// <summary>
		/// Returns the string stored under the name, or the name itself when there is none.
		/// </summary>
		public static string GetString( string name )
		{
			string value = resources.GetString( name );
			return value != null ? value : name;
		}

		#endregion // GetString
	}
}
