using System;
using Microsoft.Win32;

namespace Syncfusion.Licensing
{
	/// <summary>
	/// The store of unlock keys: one string value a key under KeysPath in HKEY_CURRENT_USER.
	/// The value's name is the key, its data the date and time it was added.
	/// </summary>
	public class LicenseManager
	{
		const string KeysPath = @"Software\LicenseManager\UnlockKeys";

		/// <summary>
		/// Returns null while the store has not been created yet.
		/// </summary>
		public string[] GetAllKeys()
		{
			using (RegistryKey keys = Registry.CurrentUser.OpenSubKey(KeysPath))
			{
				if (keys == null)
					return null;
				return keys.GetValueNames();
			}
		}

		public void AddKey(string key)
		{
			using (RegistryKey keys = Registry.CurrentUser.CreateSubKey(KeysPath))
			{
				if (keys.GetValue(key) != null)
					throw new ApplicationException("The unlock key is already stored");
				keys.SetValue(key, DateTime.Now.ToString());
			}
		}

		public void RemoveKey(string key)
		{
			using (RegistryKey keys = Registry.CurrentUser.OpenSubKey(KeysPath, true))
			{
				if (keys == null || keys.GetValue(key) == null)
					throw new ApplicationException("The unlock key is not stored");
				keys.DeleteValue(key);
			}
		}

		/// <summary>
		/// Starts with a line break, as FormMain puts it straight after the key.
		/// </summary>
		public string GetKeyDiagnosticInformation(string key)
		{
			using (RegistryKey keys = Registry.CurrentUser.OpenSubKey(KeysPath))
			{
				object added = keys == null ? null : keys.GetValue(key);
				if (added == null)
					throw new ApplicationException("The unlock key is not stored");
				return "\r\n\r\nAdded : " + added + "\r\n\r\nStored in : " + keys.Name + "\r\nValue name : " + key;
			}
		}
	}
}
