using System;
using System.Windows.Forms;

namespace BreakTis
{
	static class Program
	{
		/// <summary>
		/// Startet mit dem Namensfenster; Spiel_FormClosing beendet die Schleife.
		/// </summary>
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new Start());
		}
	}
}
