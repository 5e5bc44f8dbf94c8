/*
 * Returns one string setting from a per-section registry key, falling back to the given default
 * when the key or value is absent.
 */
using Microsoft.Win32;

namespace peltezo
{
	/// <summary>
	/// Reads the program's settings under HKEY_CURRENT_USER\Software\peltezo.
	/// </summary>
	static class RegistryHelper
	{
		public static string GetSetting(string section, string key, string defaultValue)
		{
			using (RegistryKey regKey = Registry.CurrentUser.OpenSubKey(@"Software\peltezo\" + section))
			{
				if (regKey == null)
				{
					return defaultValue;
				}
				return regKey.GetValue(key, defaultValue).ToString();
			}
		}
	}
}
