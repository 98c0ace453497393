using System;

namespace DaldeRix.Skins
{
	/// <summary>
	/// Thrown when a file cannot be opened as a skinnable application.
	/// </summary>
	public class SkinApplicationException : Exception
	{
		public SkinApplicationException(string message)
			: base(message)
		{
		}

		public SkinApplicationException(string message, Exception innerException)
			: base(message, innerException)
		{
		}
	}
}
