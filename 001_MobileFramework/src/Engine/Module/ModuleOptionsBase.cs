/*
 * Option bag with three separate stores: a list of string flags, a key-to-object map and one
 * custom object. Flags stay unique, and AddMapValue inserts a new entry or overwrites an existing
 * one.
 */
using System;
using System.Collections.Generic;

namespace MobileFramework.Engine.Module
{
	/// <summary>
	/// Options supported by MobileFramework.Engine.Module.AppModuleBase constructor.<br />
	/// Opzioni supportate dal costruttore di MobileFramework.Engine.Module.AppModuleBase.
	/// </summary>
	public abstract class ModuleOptionsBase
	{
		private readonly List<string> optionsKeys;
		private readonly Dictionary<string, object> optionsMap;
		private object optionsCustom;

		public ModuleOptionsBase()
		{
			this.optionsKeys = new List<string>();
			this.optionsMap = new Dictionary<string, object>();
		}

		/// <summary>
		/// Custom object
		/// </summary>
		public object Custom { set => optionsCustom = value; }

		public T GetCustom<T>()
		{
			// Throws if the stored object is not a T.
			return (T)optionsCustom;
		}

		public bool ContainKey(string key)
		{
			return optionsKeys.Contains(key);
		}
		public void AddKey(string key)
		{
			if (!optionsKeys.Contains(key))
			{
				optionsKeys.Add(key);
			}
		}
		public void RemoveKey(string key)
		{
			if (optionsKeys.Contains(key))
			{
				optionsKeys.Remove(key);
			}
		}

		public T GetMapValue<T>(string key, T defaultValue = default)
		{
			try
			{
				return (T)optionsMap[key];
			}
			catch (Exception)
			{
				// A missing key or a value of the wrong type gives the default, and a non-null
				// default is written back. For example, if "x" holds a string, GetMapValue("x", 3)
				// returns 3 and replaces the string with 3.
				if (defaultValue != null)
				{
					optionsMap[key] = defaultValue;
				}
				return defaultValue;
			}
		}
		public void AddMapValue(string key, object value)
		{
			if (optionsMap.ContainsKey(key))
			{
				optionsMap[key] = value;
			}
			else
			{
				optionsMap.Add(key, value);
			}
		}
	}
}
