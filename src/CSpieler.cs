using System;

namespace BreakTis
{
	/// <summary>
	/// Der Spieler. Jeder Aufrufer legt sein eigenes CSpieler an, daher gilt der Name für alle.
	/// </summary>
	public class CSpieler
	{
		//Name des aktuellen Spielers
		private static string name = "";

		public string Spielername
		{
			get { return name; }
			set { name = value; }
		}
	}
}
