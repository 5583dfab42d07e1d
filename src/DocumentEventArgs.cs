using System;

namespace Vector.UtilityFunctions
{
	/// <summary>
	/// Argument class for filename events.
	/// </summary>
	public class DocumentEventArgs : EventArgs
	{
		/// <summary>
		/// May be null; the constructor stores whatever it is given.
		/// </summary>
		private string filepath;

		/// <summary>
		/// Constructs a new DocumentEventArgs object.
		/// </summary>
		/// <param name="filepath">File path.</param>
		public DocumentEventArgs(string filepath)
		{
			this.filepath = filepath;
		}

		/// <summary>
		/// Gets the contained file path.
		/// </summary>
		public string FilePath
		{
			// Read-only, so the path cannot change after the event args are built.
			get { return this.filepath; }
		}
	}
}
