using System;
using System.Resources;

namespace StringResources
{
	/// <summary>
	/// Message texts from the embedded string table (Strings.resx). An unknown key reads as itself.
	/// </summary>
	public class Resource
	{
		private static Resource currentResource = new Resource();
		private ResourceManager strings = new ResourceManager("Configuration.Strings", typeof(Resource).Assembly);

		public static Resource CurrentResource
		{
			get { return currentResource; }
		}

		public string this[string key]
		{
			get
			{
				string s = strings.GetString(key);
				return s == null ? key : s;
			}
		}

		/// <summary>
		/// The text of key with {0}, {1}.. replaced by args.
		/// </summary>
		public string FormatMessage(string key, params object[] args)
		{
			return string.Format(this[key], args);
		}
	}
}
