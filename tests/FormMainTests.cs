/*
 * Drives FormMain through its private controls via reflection while a timer answers its modal
 * dialogs, then checks the effects in the registry, the form's list and status bar,
 * InstallInfo.xml and the log files. The constructor must finish first: it builds a temporary tree
 * holding the generator executable and its XML, moves the process's current directory into it and
 * clears the key store. Dispose restores the directory and removes the tree and the keys.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Win32;
using Syncfusion.Licensing;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Drives FormMain as Main does, from an empty key store, two levels below a copy of the
	/// stubs/ layout. The key store is emptied before and after each test.
	/// </summary>
	public class FormMainTests : IDisposable
	{
		const string KeysPath = @"Software\LicenseManager\UnlockKeys";
		/// <summary>
		/// A random name under the temp path gives each test instance its own tree.
		/// </summary>
		readonly string root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		readonly string startPath = Environment.CurrentDirectory;
		readonly LicenseManager manager = new LicenseManager();
		/// <summary>
		/// A Windows Forms timer raises Tick through the UI message loop, so it keeps firing while
		/// a modal dialog runs its own loop inside a click handler.
		/// </summary>
		readonly Timer answer = new Timer();
		string typedKey;
		/// <summary>
		/// Counts every modal form other than InputForm that the timer closed.
		/// </summary>
		int messageBoxes;

		public FormMainTests()
		{
			string generator = Path.Combine(root, "Utilities/InstallInfoGenerator");
			Directory.CreateDirectory(generator);
			Directory.CreateDirectory(Path.Combine(root, "Utilities/LicenseManager"));
			// Climbs four directories from the test output directory to reach the built generator
			// executable.
			File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/Utilities/InstallInfoGenerator/InstallInfoGenerator.exe"), Path.Combine(generator, "InstallInfoGenerator.exe"));
			// The capitalised True differs from the lowercase value the tests expect after an add
			// or remove, so a file still reading True shows the generator was not run.
			File.WriteAllText(Path.Combine(generator, "InstallInfo.xml"), "<InstallInfo><EssentialStudios><MinimalInstall>True</MinimalInstall></EssentialStudios><CurrentTargetFrameworkVersion>2.0</CurrentTargetFrameworkVersion></InstallInfo>");
			// This is the generator folder's sibling, and the relative log files are written here
			// too.
			Environment.CurrentDirectory = Path.Combine(root, "Utilities/LicenseManager");
			// Passing false means no exception when the key is absent, so GetAllKeys starts out
			// returning null.
			Registry.CurrentUser.DeleteSubKeyTree(KeysPath, false);

			// Answers every dialog as a user would: types typedKey into the InputForm and
			// confirms it, and closes any message box.
			answer.Interval = 100;
			answer.Tick += delegate
			{
				// Modal and Visible skip FormMain, which is shown modelessly; ToArray snapshots
				// the list because closing a form changes OpenForms during the loop.
				foreach (Form open in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToArray())
				{
					if (open is InputForm)
					{
						Field<TextBox>(open, "txtKey").Text = typedKey;
						Field<Button>(open, "btnOk").PerformClick();
					}
					else
					{
						messageBoxes++;
						open.Close();
					}
				}
			};
			answer.Start();
		}

		public void Dispose()
		{
			answer.Dispose();
			Registry.CurrentUser.DeleteSubKeyTree(KeysPath, false);
			Environment.CurrentDirectory = startPath;
			Directory.Delete(root, true);
		}

		static T Field<T>(Form form, string name)
		{
			// GetField returns null for an unknown name, so a renamed control makes the cast's
			// GetValue call throw.
			return (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
		}

		/// <summary>
		/// Keys go into the registry before the form is built so that it lists them at start;
		/// DoEvents lets queued messages run before inspection.
		/// </summary>
		FormMain Open(params string[] keys)
		{
			foreach (string key in keys)
				manager.AddKey(key);
			FormMain form = new FormMain();
			form.Show();
			Application.DoEvents();
			return form;
		}

		/// <summary>
		/// PerformClick runs the handler synchronously, so any dialogs it opens have been answered
		/// by the timer when this returns.
		/// </summary>
		void Click(FormMain form, string button, string key = null)
		{
			typedKey = key;
			Field<Button>(form, button).PerformClick();
		}

		static string[] Listed(FormMain form)
		{
			return Field<ListBox>(form, "listVwKeys").Items.Cast<string>().ToArray();
		}

		string InstallInfo(string node)
		{
			XmlDocument doc = new XmlDocument();
			doc.Load(Path.Combine(root, "Utilities/InstallInfoGenerator/InstallInfo.xml"));
			return doc.SelectSingleNode("InstallInfo/" + node).InnerText;
		}

		[Fact]
		public void StartListsTheStoredKeysOrThePlaceholder()
		{
			using (FormMain form = Open())
			{
				Assert.Equal(new[] { "No product unlock keys were located" }, Listed(form));
				Assert.False(Field<Button>(form, "btnCopyKeys").Enabled);
				Assert.False(Field<Button>(form, "btnRemove").Enabled);
			}
			using (FormMain form = Open("@first=", "@second="))
			{
				string[] listed = Listed(form);
				// Sorted before comparing, so the assertion ignores the order the form lists the
				// keys in.
				Assert.Equal(new[] { "@first=", "@second=" }, listed.OrderBy(k => k));
				Assert.StartsWith("Unlock Key - " + listed[0] + "\r\n", Field<TextBox>(form, "txtDetails").Text);
				Assert.Equal("Ready", Field<StatusStrip>(form, "statusStrip1").Items[1].Text);
			}
		}

		[Fact]
		public void SelectingAKeyShowsItsDetails()
		{
			using (FormMain form = Open("@first=", "@second="))
			{
				Field<ListBox>(form, "listVwKeys").SelectedIndex = 1;
				string key = Listed(form)[1];
				string details = Field<TextBox>(form, "txtDetails").Text;
				Assert.Equal("Unlock Key - " + key + manager.GetKeyDiagnosticInformation(key), details);
				Assert.Contains(@"HKEY_CURRENT_USER\" + KeysPath, details, StringComparison.OrdinalIgnoreCase);
				Assert.Contains("Value name : " + key, details);
			}
		}

		[Fact]
		public void AddStoresAWellFormedKeyAndRunsTheGenerator()
		{
			using (FormMain form = Open())
			{
				// The typed surrounding spaces are trimmed before the key is stored and listed.
				Click(form, "btnAdd", " @added= ");
				Assert.Equal(new[] { "@added=" }, manager.GetAllKeys());
				Assert.Equal(new[] { "@added=" }, Listed(form));
				Assert.Equal("Done.", Field<StatusStrip>(form, "statusStrip1").Items[1].Text);
			}
			// Checked after disposal: zero means the add raised no dialog beyond the input form.
			Assert.Equal(0, messageBoxes);
			Assert.Equal("true", InstallInfo("EssentialStudios/MinimalInstall"));
			Assert.Equal("2.0", InstallInfo("CurrentTargetFrameworkVersion"));
		}

		[Fact]
		public void AddRefusesAnEmptyMalformedOrStoredKey()
		{
			using (FormMain form = Open("@first="))
			{
				// Whitespace-only input raises no message box, while a key lacking its trailing =
				// and an already stored key each raise one.
				Click(form, "btnAdd", "   ");
				Assert.Equal(0, messageBoxes);
				Click(form, "btnAdd", "@first");
				Assert.Equal(1, messageBoxes);
				Click(form, "btnAdd", "@first=");
				Assert.Equal(2, messageBoxes);
				Assert.Equal(new[] { "@first=" }, manager.GetAllKeys());
				Assert.Equal(new[] { "@first=" }, Listed(form));
			}
			Assert.Equal("True", InstallInfo("EssentialStudios/MinimalInstall"));
		}

		[Fact]
		public void RemoveDeletesTheSelectedKeyAndRunsTheGenerator()
		{
			using (FormMain form = Open("@first=", "@second="))
			{
				Field<ListBox>(form, "listVwKeys").SelectedItem = "@second=";
				Click(form, "btnRemove");
				Assert.Equal(new[] { "@first=" }, manager.GetAllKeys());
				Assert.Equal(new[] { "@first=" }, Listed(form));
				Assert.Equal("Key Removed.", Field<StatusStrip>(form, "statusStrip1").Items[1].Text);
			}
			Assert.Equal("true", InstallInfo("EssentialStudios/MinimalInstall"));
			// After the generator runs, the process is back in the LicenseManager folder.
			Assert.Equal(Path.Combine(root, "Utilities/LicenseManager"), Environment.CurrentDirectory);
		}

		[Fact]
		public void CopyPutsEachKeyAndALineBreakOnTheClipboard()
		{
			using (FormMain form = Open("@first=", "@second="))
			{
				string[] listed = Listed(form);
				Click(form, "btnCopyKeys");
				Assert.Equal(listed[0] + "\r\n" + listed[1] + "\r\n", Clipboard.GetText());
			}
		}

		[Fact]
		public void TheActivityLogHoldsThisRunAndFailuresAreLogged()
		{
			// A log left by an earlier run, which the form must delete at startup.
			File.WriteAllText("LicenseManagerActivity.log", "an earlier run");
			using (FormMain form = Open("@first="))
			{
				Assert.False(File.Exists("LicenseManagerActivity.log"));
				// Remove with no explicit selection, then one successful add and one duplicate
				// add, giving three log entries.
				Click(form, "btnRemove");
				Click(form, "btnAdd", "@added=");
				Click(form, "btnAdd", "@added=");
			}
			// Splitting on the asterisk row yields the entries in the order they were written.
			string[] activity = File.ReadAllText("LicenseManagerActivity.log").Split(new[] { new string('*', 65) }, StringSplitOptions.RemoveEmptyEntries);
			Assert.Contains("Details : Remove existing Product Key", activity[0]);
			Assert.Contains("Details : New Product key Added", activity[1]);
			Assert.Contains("Stack Trace : ", activity[2]);
			Assert.Contains("Details : Add new Product Key", activity[2]);
			// The failure's message also goes to a separate LicenseManager.log.
			Assert.Contains("Error Details : The unlock key is already stored", File.ReadAllText("LicenseManager.log"));
		}

		[Fact]
		public void LicenseManagerRefusesKeysThatAreNotStored()
		{
			// Before any add the store is absent, so GetAllKeys gives null; afterwards, removing
			// an unstored key still throws.
			Assert.Null(manager.GetAllKeys());
			Assert.Throws<ApplicationException>(() => manager.RemoveKey("@missing="));
			Assert.Throws<ApplicationException>(() => manager.GetKeyDiagnosticInformation("@missing="));
			manager.AddKey("@first=");
			Assert.Throws<ApplicationException>(() => manager.RemoveKey("@missing="));
		}
	}
}
