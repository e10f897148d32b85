// Stand-in for RenraDorPro's licence manager. No licence is installed and none can be: every check refuses.
using System;

namespace com.renrador.jnbproxy.proxym
{
	/// <summary>
	/// The licence manager. It always refuses: no licence is installed.
	/// </summary>
	public class ProxyManager
	{
		internal ProxyManager()
		{
		}

		public bool checkProxy(bool showDialog = false)
		{
			return false;
		}

		public bool canGenerate()
		{
			return false;
		}

		public bool isExpress()
		{
			return false;
		}

		public bool isTrial()
		{
			return false;
		}

		public bool isTime()
		{
			return false;
		}

		public string getInfo()
		{
			return "No RenraDorPro license is installed.";
		}
	}

	public class ProxyMFactory
	{
		private static ProxyManager instance = new ProxyManager();

		public static ProxyManager getInstance(string name)
		{
			return instance;
		}
	}
}
