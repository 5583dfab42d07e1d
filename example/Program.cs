// Example program: puts the library's controls on one form and writes their events to the console.
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Vector.UtilityFunctions;

static class Program
{
	[STAThread]
	static void Main()
	{
		// The folder and notes.txt are created on every run, so the viewer below gets one document
		// that exists and one (missing.xml) that does not.
		string folder = Path.Combine(Path.GetTempPath(), "example documents with a rather long folder name");
		Directory.CreateDirectory(folder);
		string existing = Path.Combine(folder, "notes.txt");
		File.WriteAllText(existing, "notes");
		string[] words = { "alpha", "beta", "gamma", "delta", "alphabet", "beta gamma" };

		Form form = new Form { Text = "Vector.UtilityFunctions example", ClientSize = new Size(760, 420) };
		Panel left = new Panel { Dock = DockStyle.Left, Width = 260 };
		Panel right = new Panel { Dock = DockStyle.Fill };

		ListBox list = new ListBox { Dock = DockStyle.Fill };
		list.Items.AddRange(words);
		SearchControl search = new SearchControl { Dock = DockStyle.Top };
		// The handler rebuilds the list from the full words array each time, so a new filter
		// replaces the old one rather than narrowing what is already shown.
		search.OnFilterChanged += (sender, e) =>
		{
			list.Items.Clear();
			list.Items.AddRange(words.Where(search.CurrentFilter.PassesFilter).ToArray());
			// The as-cast yields null when the args are not FilterEventArgs, so SearchNext then
			// prints as an empty string.
			Console.WriteLine("OnFilterChanged: filtered " + search.IsFiltered + ", search next " + (e as FilterEventArgs)?.SearchNext);
		};
		left.Controls.Add(list);
		// A docked control added later is laid out first, so the search box takes the top strip
		// and the list fills what remains.
		left.Controls.Add(search);

		PathEdit pathEdit = new PathEdit { Dock = DockStyle.Top, Path = Path.Combine(folder, "a sub folder", "another sub folder", "document.txt") };
		pathEdit.PathChanged += (sender, e) => Console.WriteLine("PathChanged: " + pathEdit.Path);
		pathEdit.BrowseButtonClicked += (sender, e) =>
		{
			using (OpenFileDialog dialog = new OpenFileDialog())
			{
				if (dialog.ShowDialog() == DialogResult.OK)
				{
					pathEdit.Path = dialog.FileName;
				}
			}
		};

		Label ipLabel = new Label { Dock = DockStyle.Top, Text = "Value: " };
		IPv4Control ip = new IPv4Control { Dock = DockStyle.Top };
		ip.ValueChanged += (sender, e) => ipLabel.Text = "Value: " + ip.Value;
		// The loopback address is assigned after the handler is attached, so a ValueChanged raised
		// by this assignment also updates the label.
		ip.Value = System.Net.IPAddress.Loopback;

		DocumentManagementViewer viewer = new DocumentManagementViewer { Dock = DockStyle.Fill, ShowCheckboxes = true };
		viewer.SetValidFileFormats(new[] { ".txt", ".xml" });
		viewer.SetExtensionsWithEditors(new[] { ".txt" });
		viewer.ManagedDocuments = new[] { existing, Path.Combine(folder, "missing.xml") };
		viewer.SelectedDocumentChanged += (sender, e) => Console.WriteLine("SelectedDocumentChanged: " + e.FilePath);
		viewer.DocumentAdded += (sender, e) => Console.WriteLine("DocumentAdded: " + e.FilePath);
		viewer.DocumentRemoved += (sender, e) => Console.WriteLine("DocumentRemoved: " + e.FilePath);
		viewer.DocumentActivated += (sender, e) => Console.WriteLine("DocumentActivated: " + e.FilePath);
		viewer.DocumentDeactivated += (sender, e) => Console.WriteLine("DocumentDeactivated: " + e.FilePath);
		viewer.EditDocument += (sender, e) => Console.WriteLine("EditDocument: " + e.FilePath);
		viewer.DocumentListModified += (sender, e) => Console.WriteLine("DocumentListModified");

		// The same docking order applies here: pathEdit, added last, sits at the top, ip and
		// ipLabel sit below it, and the viewer fills the remaining space.
		right.Controls.Add(viewer);
		right.Controls.Add(ipLabel);
		right.Controls.Add(ip);
		right.Controls.Add(pathEdit);
		form.Controls.Add(right);
		// Left is added after the splitter, so it docks first, the splitter sits beside it, and
		// the right panel fills the rest.
		form.Controls.Add(new ExpandableSplitter { Dock = DockStyle.Left });
		form.Controls.Add(left);
		Application.Run(form);
	}
}
