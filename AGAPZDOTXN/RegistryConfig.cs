/*
 * Wraps one registry key given to the constructor and reads, writes, creates, checks and deletes
 * subkeys by their path under it. Each method opens or creates the subkey, does one operation,
 * flushes if it wrote, and closes the subkey handle. Any failure is rethrown as a plain Exception
 * whose message puts a method label before the inner message.
 */
using System;
using Microsoft.Win32;

namespace NSRegistryConfig
{
	public class RegistryConfig {

		private RegistryKey hiveKey = null;

		/* Construct RegistryConfig Object
		 * 
		 * Possible Keys
		 * 
		 * Registry.ClassesRoot
		 * Registry.CurrentConfig
		 * Registry.CurrentUser
		 * Registry.DynData
		 * Registry.LocalMachine
		 * Registry.PerformanceData
		 * Registry.Users
		 */

		public RegistryConfig(RegistryKey hiveKey){
			this.hiveKey = hiveKey;
		}

		public bool ExistsInHive(string eKey){
		
			RegistryKey appKey = null;

			try{
				appKey = hiveKey.OpenSubKey(eKey);
			}
			catch(Exception ex){
				throw new Exception("ExistsInHive Exception: \r" + "\r" + ex.Message);
			}


			// OpenSubKey gives null for a missing path, which becomes false. A key that is found
			// is closed at once, since only its presence matters.
			if(appKey == null){
				return false;
			 }else{
				appKey.Close();
				return true;
			}
		}

		public string CreateSubKey(string eKey){
			RegistryKey appKey = null;
			string appKeyName = null;

			try{
				appKey = hiveKey.CreateSubKey(eKey);

				// Cuts the hive's own name and the separating backslash from the full key name.
				// For example, with hive HKEY_CURRENT_USER (17 characters) and key
				// HKEY_CURRENT_USER\Software\App, reading from index 18 gives Software\App.
				appKeyName = appKey.Name.Substring((hiveKey.Name.Length + 1),appKey.Name.Length - (hiveKey.Name.Length + 1));

				appKey.Flush();
				appKey.Close();
			}
			catch(Exception ex){
				throw new Exception("CreateApplicationKey Exception: \r" + "\r" + ex.Message);
			}
			return appKeyName;
		}

		public bool DeleteSubKey(string eKey){
			bool retVal = false;

			try{
				// Checking first means a missing key returns false instead of reaching
				// DeleteSubKeyTree.
				if(ExistsInHive(eKey)){
					hiveKey.DeleteSubKeyTree(eKey);
					hiveKey.Close();
					retVal = true;
				}
			}
			catch(Exception ex){
				throw new Exception("DeleteApplicationKey Exception: \r" + "\r" + ex.Message);
			}
			return retVal;
		}

		public bool SetValue(string eKey, string eValue, object eData){

			bool retVal = false;
			RegistryKey appKey = null;

			try{
				// CreateSubKey opens an existing key or creates the whole path, so the key need
				// not exist before a write.
				appKey = hiveKey.CreateSubKey(eKey);

				if(appKey == null){
					throw new Exception("SetValue Exception: \r" + "\r" + "Unable To Create or Open " + hiveKey.ToString() + eKey);
				}

				appKey.SetValue(eValue, eData);
				appKey.Flush();
				appKey.Close();

				retVal = true;

			}
			catch(Exception ex){
				throw new Exception("SetValue Exception: \r" + "\r" + ex.Message);
			}


			return retVal;

		}

		public object GetValue(string eKey, string eValue){

			object retVal = null;

			RegistryKey appKey = null;

			try{
				appKey = hiveKey.OpenSubKey(eKey);

				if(appKey == null){
					throw new Exception("SetValue Exception: \r" + "\r" + "Unable To Open " + hiveKey.ToString() + eKey);
				}

				// Asking for a value name the key does not hold gives null rather than an
				// exception.
				retVal = appKey.GetValue(eValue);

				appKey.Close();

			}
			catch(Exception ex){
				throw new Exception("SetValue Exception: \r" + "\r" + ex.Message);
			}


			return retVal;
		}

		public string[] GetKeyValueNames(string eKey){
			string[] keyNames = null;

			RegistryKey appKey = null;

			try{
				appKey = hiveKey.OpenSubKey(eKey);

				if(appKey == null){
					throw new Exception("SetValue Exception: \r" + "\r" + "Unable To Open " + hiveKey.ToString() + eKey);
				}

				// These are the names of the values stored in the key, not of its child subkeys.
				keyNames = appKey.GetValueNames();

				appKey.Close();

			}
			catch(Exception ex){
				throw new Exception("SetValue Exception: \r" + "\r" + ex.Message);
			}


			return keyNames;
		}

	}
}
