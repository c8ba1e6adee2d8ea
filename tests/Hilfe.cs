using System;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BreakTis.Tests
{
	/// <summary>
	/// Reflection into the forms' private members, and an answer to the message boxes they show.
	/// </summary>
	static class Hilfe
	{
		const BindingFlags Privat = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;

		public static T Feld<T>(object o, string name)
		{
			return (T)o.GetType().GetField(name, Privat).GetValue(o);
		}

		public static void Setze(object o, string name, object wert)
		{
			o.GetType().GetField(name, Privat).SetValue(o, wert);
		}

		public static void Rufe(object o, string name, params object[] args)
		{
			o.GetType().GetMethod(name, Privat).Invoke(o, args);
		}

		public static void Taste(Spiel s, Keys taste)
		{
			Rufe(s, "Breaktis_KeyDown", s, new KeyEventArgs(taste));
		}

		/// <summary>
		/// Answers the next message box with Cancel, once it is open, and hands back its text.
		/// </summary>
		public static Func<string> MeldungAbbrechen()
		{
			string text = null;
			Timer tmr = new Timer();
			tmr.Interval = 50;
			tmr.Tick += delegate
			{
				foreach (Form f in Application.OpenForms)
				{
					if (f.GetType().Name == "MessageBoxForm")
					{
						tmr.Stop();
						text = f.Text;
						f.DialogResult = DialogResult.Cancel;
						return;
					}
				}
			};
			tmr.Start();
			return () => text;
		}

		/// <summary>
		/// Draws the highest value every time: lane index 3 (the fourth lane), piece 7.
		/// </summary>
		public class Fest : Random
		{
			public override int Next(int minValue, int maxValue)
			{
				return maxValue - 1;
			}
		}

		public static void AlleSchliessen()
		{
			for (int i = Application.OpenForms.Count - 1; i >= 0; i--)
			{
				Application.OpenForms[i].Dispose();
			}
		}
	}
}
