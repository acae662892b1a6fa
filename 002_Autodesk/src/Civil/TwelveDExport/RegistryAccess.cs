using System;
using Microsoft.Win32;

namespace Autodesk.Civil.TwelveDExport
{
	/// <summary>
	/// This class is solely for accessing the registry.
	/// </summary>
	public class RegistryAccess
	{
		//Fields-----------------------------
		// Set the following to true so exceptions will be thrown up the call stack
		static bool allowExceptions = false;
		// The following static is set to the exception string on an exception...
		// We need to store this in our own property because Registry.ExceptionString
		// has unknown permissions.
		static String exceptionString;
		
		//Properties-------------------------
		public static bool AllowExceptions
		{
			get{return allowExceptions;}
			set{allowExceptions=value;}
		}

		public static String ExceptionString
		{
			get{return exceptionString;}
			set{exceptionString=value;}
		}

		#region -=-=-=-=-=-=-=-=-=-=-=- PRIVATE METHODS -=-=-=-=-=-=-=-=-=-=-=-=

		// This method will return a Registry subkey; if "writeAccess" is true
		// then the subkey is writable, otherwise it is read only.
		private static RegistryKey OpenSubKey(RegistryHive hive, String path, bool writeAccess)
		{
			RegistryKey regSubKey=null;
			switch(hive)
			{
				case RegistryHive.HKCR:
					regSubKey = Registry.ClassesRoot.OpenSubKey(path, writeAccess);
					break;
				case RegistryHive.HKCC:
					regSubKey = Registry.CurrentConfig.OpenSubKey(path, writeAccess);
					break;
				case RegistryHive.HKCU:
					regSubKey = Registry.CurrentUser.OpenSubKey(path, writeAccess);
					break;
				case RegistryHive.HKLM:
					regSubKey = Registry.LocalMachine.OpenSubKey(path, writeAccess);
					break;
				case RegistryHive.HKU:
					regSubKey = Registry.Users.OpenSubKey(path, writeAccess);
					break;
			}
			return regSubKey;
		}

		// This method will return a writable Registry subkey; if the subkey
		// does not exist, then it will be created.
		private static RegistryKey OpenOrCreateSubKey(RegistryHive hive, String path)
		{
			RegistryKey regSubKey=null;
			switch(hive)
			{
				case RegistryHive.HKCR:
					regSubKey = Registry.ClassesRoot.OpenSubKey(path, true);
					if(regSubKey==null)
					{
						regSubKey = Registry.ClassesRoot.CreateSubKey(path);
					}
					break;
				case RegistryHive.HKCC:
					regSubKey = Registry.CurrentConfig.OpenSubKey(path, true);
					if(regSubKey==null)
					{
						regSubKey = Registry.CurrentConfig.CreateSubKey(path);
					}
					break;
				case RegistryHive.HKCU:
					regSubKey = Registry.CurrentUser.OpenSubKey(path, true);
					if(regSubKey==null)
					{
						regSubKey = Registry.CurrentUser.CreateSubKey(path);
					}
					break;
				case RegistryHive.HKLM:
					regSubKey = Registry.LocalMachine.OpenSubKey(path, true);
					if(regSubKey==null)
					{
						regSubKey = Registry.LocalMachine.CreateSubKey(path);
					}
					break;
				case RegistryHive.HKU:
					regSubKey = Registry.Users.OpenSubKey(path, true);
					if(regSubKey==null)
					{
						regSubKey = Registry.Users.CreateSubKey(path);
					}
					break;
			}
			return regSubKey;
		}
		#endregion  -=-=-=-=-=-=-=-=-=-=-=- PRIVATE METHODS -=-=-=-=-=-=-=-=-=-=-=-=

		
		#region -=-=-=-=-=-=-=-=-=-=-=- PUBLIC METHODS -=-=-=-=-=-=-=-=-=-=-=-=

		//****************************************************************************
		//**************************** SUBKEY work ***********************************

		/// <summary>
		/// Create a subkey
		/// </summary>
		/// 
		/// <param name="hive">
		///   Registry hive in which 'path' sits
		/// </param>
		/// <param name="path">
		///   The path we want to create
		/// </param>
		/// 
		/// <returns>Returns 'true' if we succeeded, false otherwise</returns>
		public static bool CreateKey(RegistryHive hive, String path)
		{
			try
			{
				using( RegistryKey regSubKey = OpenOrCreateSubKey(hive, path) )
					if(  regSubKey != null ) return true;
			}
			catch (System.Exception ex)
			{
				exceptionString = ex.ToString();
				if(allowExceptions)
					throw;
				return false;
			}
			return false;
		}


		/// <summary>
		/// Delete a subkey
		/// </summary>
		/// 
		/// <param name="hive">
		///   Registry hive in which 'path' sits
		/// </param>
		/// <param name="path">
		///   The path from which we want to remove a subkey
		/// </param>
		/// <param name="nodeKey">
		///   The subkey we want to delete
		/// </param>
		/// 
		/// <returns>Returns true if the subkey was deleted, false otherwise</returns>
		public static bool DeleteKey(RegistryHive hive, String path, String nodeKey)
		{
			try
			{
				using(RegistryKey regSubKey = OpenSubKey(hive, path, true))
				{
					if(regSubKey == null)
						return false;
					RegistryKey regNodeKey = OpenSubKey(hive, path + "\\" + nodeKey, true);
					if(regNodeKey == null)
						return false;
					regNodeKey.Close();
					regSubKey.DeleteSubKey(nodeKey);
				}
			}
			catch (System.Exception ex)
			{
				exceptionString = ex.ToString();
				if(allowExceptions)
					throw;
				return false;
			}
			return true;
		}
		

		/// <summary>
		/// Delete a subkey tree
		/// </summary>
		/// 
		/// <param name="hive">
		///   Registry tree in which 'path' sits
		/// </param>
		/// <param name="path">
		///   The path of which we want to remove the entire subkey tree
		/// </param>
		/// <param name="nodeKey">
		///   The subkey from which we want to remove the subkey tree
		/// </param>
		/// 
		/// <returns>Returns true if the subkey tree was deleted, false otherwise</returns>
		public static bool DeleteKeyTree(RegistryHive hive, String path, String nodeKey)
		{
			try
			{
				using(RegistryKey regSubKey = OpenSubKey(hive, path, true))
				{
					if(regSubKey == null)
						return false;
					RegistryKey regNodeKey = OpenSubKey(hive, path + "\\" + nodeKey, true);
					if(regNodeKey == null)
						return false;
					regNodeKey.Close();
					regSubKey.DeleteSubKeyTree(nodeKey);
				}
			}
			catch (System.Exception ex)
			{
				exceptionString = ex.ToString();
				if(allowExceptions)
					throw;
				return false;
			}
			return true;
		}

		/// <summary>
		/// Check if a subkey exists
		/// </summary>
		/// 
		/// <param name="hive">
		/// 	Registry tree in which 'path' sits
		/// </param>
		/// <param name="path">
		///   The path of which we want to check if the subkey exists
		/// </param>
		/// 
		/// <returns> true of the subkey exists, false otherwise </returns>
		public static bool IsKey(RegistryHive hive, String path)
		{
			try
			{
				using(RegistryKey regSubKey = OpenSubKey(hive, path, false))
					if(regSubKey != null)
						return true;
			}
			catch (System.Exception ex)
			{
				exceptionString = ex.ToString();
				if(allowExceptions)
					throw;
				return false;
			}
			return false;
		}
		

		//****************************************************************************
		//**************************** VALUE work ************************************

		/// <summary>
		/// Get a value of a key/value pair in the registry.
		/// </summary>
		/// 
		/// <param name="hive">
		///   Registry tree in which 'path' sits
		/// </param>
		/// <param name="path">
		///   The path of which we want to retrieve a key/value pair
		/// </param>
		/// <param name="nodeKey">
		///   The key we want to retrieve the value from
		/// </param>
		/// 
		/// <returns>The value in the key/value pair.  Null if the value was not found</returns>
		public static Object GetValue(RegistryHive hive, String path, String nodeKey)
		{
			try
			{
				using(RegistryKey regSubKey = OpenSubKey(hive, path, false))
				{
					if(regSubKey == null)
						return null;
					if(regSubKey.GetValue(nodeKey) != null)
						return regSubKey.GetValue(nodeKey);
				}
			}
			catch (System.Exception ex)
			{
				exceptionString = ex.ToString();
				if(allowExceptions)
					throw;
				return null;
			}
			return null;
		}


		/// <summary>
		/// Set a string (REG_SZ) value of a key in the registry.
		/// For more information on the Registry types, please refer to:
		///    http://support.microsoft.com/?scid=kb%3Ben-us%3B256986&x=7&y=16
		/// </summary>
		/// 
		/// <param name="hive">
		///   Registry tree in which 'path' sits
		/// </param>
		/// <param name="path">
		///   The path of which we want to set a key/value pair
		/// </param>
		/// <param name="nodeKey">
		///   The key we want to set the value of
		/// </param>
		/// <param name="nodeValue">
		///   The string we want to set the value to
		/// </param>
		/// 
		/// <returns>Returns true on success, false otherwise</returns>
		public static bool SetValueString(RegistryHive hive, String path, String nodeKey, String nodeValue)
		{
			try
			{
				using(RegistryKey regSubKey = OpenOrCreateSubKey(hive, path))
				{
					if(regSubKey == null)
						return false;
					regSubKey.SetValue(nodeKey, nodeValue);
				}
			}
			catch (System.Exception ex)
			{
				exceptionString = ex.ToString();
				if(allowExceptions)
					throw;
				return false;
			}
			return true;
		}


		/// <summary>
		/// Set a 32-bit integer (REG_DWORD) value of a key in the registry.
		/// For more information on the Registry types, please refer to:
		///    http://support.microsoft.com/?scid=kb%3Ben-us%3B256986&x=7&y=16
		/// </summary>
		/// 
		/// <param name="hive">
		///   Registry tree in which 'path' sits
		/// </param>
		/// <param name="path">
		///   The path of which we want to set a key/value pair
		/// </param>
		/// <param name="nodeKey">
		///   The node we want to set the value of
		/// </param>
		/// <param name="nodeValue">
		///   The integer we want to set the value to
		/// </param>
		/// 
		/// <returns>Returns true on success, false otherwise</returns>
		public static bool SetValueDWORD(RegistryHive hive, String path, String nodeKey, Int32 nodeValue)
		{
			try
			{
				using(RegistryKey regSubKey = OpenOrCreateSubKey(hive, path))
				{
					if(regSubKey == null)
						return false;
					regSubKey.SetValue(nodeKey, (object)nodeValue, RegistryValueKind.DWord);
				}
			}
			catch (System.Exception ex)
			{
				exceptionString = ex.ToString();
				if(allowExceptions)
					throw;
				return false;
			}
			return true;
		}


		/// <summary>
		/// Set an integer64 (REG_QWORD) value of a key in the registry.
		/// For more information on the Registry types, please refer to:
		///    http://support.microsoft.com/?scid=kb%3Ben-us%3B256986&x=7&y=16
		/// </summary>
		/// 
		/// <param name="hive">
		///   Registry tree in which 'path' sits
		/// </param>
		/// <param name="path">
		///   The path of which we want to set a key/value pair
		/// </param>
		/// <param name="nodeKey">
		///   The node we want to set the value of
		/// </param>
		/// <param name="nodeValue">
		///   The integer we want to set the value to
		/// </param>
		/// 
		/// <returns>Returns true on success, false otherwise</returns>
		public static bool SetValueQWORD(RegistryHive hive, String path, String nodeKey, Int64 nodeValue)
		{
			try
			{
				using(RegistryKey regSubKey = OpenOrCreateSubKey(hive, path))
				{
					if(regSubKey == null)
						return false;
					regSubKey.SetValue(nodeKey, (object)nodeValue, RegistryValueKind.QWord);
				}
			}
			catch (System.Exception ex)
			{
				exceptionString = ex.ToString();
				if(allowExceptions)
					throw;
				return false;
			}
			return true;
		}


		/// <summary>
		/// Set a list of strings (REG_MULTI_SZ) value of a key in the registry.
		/// For more information on the Registry types, please refer to:
		///    http://support.microsoft.com/?scid=kb%3Ben-us%3B256986&x=7&y=16
		/// </summary>
		/// 
		/// <param name="hive">
		///   Registry tree in which 'path' sits
		/// </param>
		/// <param name="path">
		///   The path of which we want to set a key/value pair
		/// </param>
		/// <param name="nodeKey">
		///   The node we want to set the value of
		/// </param>
		/// <param name="nodeValue">
		///   The string array we want to set the value to
		/// </param>
		/// 
		/// <returns>Returns true on success, false otherwise</returns>
		public static bool SetValueMultiString(RegistryHive hive, String path, String nodeKey, String[] nodeValue)
		{
			try
			{
				using(RegistryKey regSubKey = OpenOrCreateSubKey(hive, path))
				{
					if(regSubKey == null)
						return false;
					regSubKey.SetValue(nodeKey, (object)nodeValue, RegistryValueKind.MultiString);
				}
			}
			catch (System.Exception ex)
			{
				exceptionString = ex.ToString();
				if(allowExceptions)
					throw;
				return false;
			}
			return true;
		}


		/// <summary>
		/// Set a string (REG_EXPAND_SZ) value of a key in the registry.
		/// For more information on the Registry types, please refer to:
		///    http://support.microsoft.com/?scid=kb%3Ben-us%3B256986&x=7&y=16
		/// </summary>
		/// 
		/// <param name="hive">
		///   Registry tree in which 'path' sits
		/// </param>
		/// <param name="path">
		///   The path of which we want to set a key/value pair
		/// </param>
		/// <param name="nodeKey">
		///   The key we want to set the value of
		/// </param>
		/// <param name="nodeValue">
		///   The string we want to set the value to
		/// </param>
		/// 
		/// <returns>Returns true on success, false otherwise</returns>
		public static bool SetValueExpandString(RegistryHive hive, String path, String nodeKey, String nodeValue)
		{
			try
			{
				using(RegistryKey regSubKey = OpenOrCreateSubKey(hive, path))
				{
					if(regSubKey == null)
						return false;
					regSubKey.SetValue(nodeKey, (object)nodeValue, RegistryValueKind.ExpandString);
				}
			}
			catch (System.Exception ex)
			{
				exceptionString = ex.ToString();
				if(allowExceptions)
					throw;
				return false;
			}
			return true;
		}


		/// <summary>
		/// Delete the value of a key/value pair in the registry.
		/// </summary>
		/// 
		/// <param name="hive">
		///   Registry tree in which 'path' sits
		/// </param>
		/// <param name="path">
		///   The path of which we want to delete a key/value pair
		/// </param>
		/// <param name="nodeKey">
		///   The key we want to delete the value from
		/// </param>
		/// 
		/// <returns>Returns true if the value was deleted, false otherwise</returns>
		public static bool DeleteValue(RegistryHive hive, String path, String nodeKey)
		{
			try
			{
				using(RegistryKey regSubKey = OpenSubKey(hive, path, true))
				{
					if(regSubKey == null)
						return false;
					if(regSubKey.GetValue(nodeKey) == null)
						return false;
					regSubKey.DeleteValue(nodeKey);
				}
			}
			catch (System.Exception ex)
			{
				exceptionString = ex.ToString();
				if(allowExceptions)
					throw;
				return false;
			}
			return true;
		}
		

		/// <summary>
		/// Check if a value exists
		/// </summary>
		/// 
		/// <param name="hive">
		///   Registry tree in which 'path' sits
		/// </param>
		/// <param name="path">
		///   The path of which we want to check if the value exists
		/// </param>
		/// <param name="nodeKey">
		///   The value we want to check existence of
		/// </param>
		/// 
		/// <returns>
		///   true if the value exists, false otherwise
		/// </returns>
		public static bool IsValue(RegistryHive hive, String path, String nodeKey)
		{
			try
			{
				using(RegistryKey regSubKey = OpenSubKey(hive, path, false))
				{
					if(regSubKey == null)
						return false;
					if(regSubKey.GetValue(nodeKey) != null)
						return true;
				}
			}
			catch (System.Exception ex)
			{
				exceptionString = ex.ToString();
				if(allowExceptions)
					throw;
				return false;
			}
			return false;
		}

		#endregion  -=-=-=-=-=-=-=-=-=-=-=- PUBLIC METHODS -=-=-=-=-=-=-=-=-=-=-=-=
	}
}
