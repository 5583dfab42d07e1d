using System;

namespace Vector.UtilityFunctions
{
	/// <summary>
	/// Hilfsklasse für den DocumentManagementViewer
	/// </summary>
	public class DocumentManagementViewerItem
	{
		/// <summary>
		/// DocumentPath
		/// </summary>
		string mDocumentPath = String.Empty;

		/// <summary>
		/// Das Dokument existiert
		/// </summary>
		bool mDocumentExists = true;

		/// <summary>
		/// Die Aktivierung gibts
		/// </summary>
		bool mDocumentActivated = true;

		/// <summary>
		/// Ctor.
		/// </summary>
		public DocumentManagementViewerItem()
		{

		}

		/// <summary>
		/// Ctor.
		/// </summary>
		/// <param name="path">Dokumentpfad</param>
		public DocumentManagementViewerItem(string path)
		{
			// No null check: a null path is stored as given, replacing the empty default.
			mDocumentPath = path;
		}

		/// <summary>
		/// Dokument Pfad
		/// </summary>
		public string DocumentPath
		{
			// Plain storage; nothing here checks that the path exists or matches DocumentExists.
			get { return mDocumentPath; }
			set { mDocumentPath = value; }
		}

		/// <summary>
		/// Dokument existiert
		/// </summary>
		public bool DocumentExists
		{
			// Defaults to true and is never derived from the path; callers must set it.
			get { return mDocumentExists; }
			set { mDocumentExists = value; }
		}

		/// <summary>
		/// Dokument aktiviert
		/// </summary>
		public bool DocumentActivated
		{
			// Also defaults to true; only the caller changes it.
			get { return mDocumentActivated; }
			set { mDocumentActivated = value; }
		}
	}
}
