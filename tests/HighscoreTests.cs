/*
 * Tests use reflection to push a Spiel form into game over and check the highscore file, the list
 * shown and the reset state. Both tests share the hkl.idx file and CSpieler's static name.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static BreakTis.Tests.Hilfe;

namespace BreakTis.Tests
{
	public class HighscoreTests
	{
		/// <summary>
		/// The highscore file beside the executable; each test reads only its last line, so earlier
		/// entries do not matter.
		/// </summary>
		static readonly string Liste = Application.StartupPath + "\\hkl.idx";

		// The slider one step below the top and a piece falling past: the miss ends the game.
		static void SpielZuEnde(Spiel spiel, int score)
		{
			Setze(spiel, "Score", score);
			Feld<PictureBox>(spiel, "pb_Schieber").Top = 40;
			Setze(spiel, "Y", 400.0);
			// Armed before the tick, so a message box the tick opens is answered with Cancel and
			// the call can return.
			MeldungAbbrechen();
			Rufe(spiel, "tmr_Fall_Tick", null, null);
		}

		[Fact]
		public void GameOverAppendsNameAndScoreAndShowsTheList()
		{
			// The name lives in a static field, so setting it on a throwaway instance sets it for
			// every CSpieler.
			new CSpieler().Spielername = "Anna";
			Spiel spiel = new Spiel();
			spiel.Show();
			SpielZuEnde(spiel, 300);

			Assert.Equal("Anna : 300", File.ReadAllLines(Liste).Last());
			TextBox liste = Feld<TextBox>(spiel, "tb_Highscore");
			Assert.True(liste.Visible);
			Assert.Equal(File.ReadAllText(Liste), liste.Text);
			Assert.Equal("GAME OVER", Feld<Label>(spiel, "lbl_anzeige").Text);
			Assert.Equal(0, Feld<int>(spiel, "Score"));
			AlleSchliessen();
		}

		[Fact]
		public void SwitchedPlayersGameOverIsListedUnderTheNewName()
		{
			new CSpieler().Spielername = "Anna";
			Spiel anna = new Spiel();
			anna.Show();
			Rufe(anna, "btn_Bwechseln_Click", null, null);
			Assert.False(anna.Visible);
			// The list must be free at once for the next game's append, not only after a collection.
			new FileStream(Liste, FileMode.Append, FileAccess.Write).Close();

			Start start = Application.OpenForms.OfType<Start>().Single();
			Feld<TextBox>(start, "tb_Name").Text = "Ben";
			Rufe(start, "btn_Los_Click", null, null);
			// Excluding anna makes Single match only the form opened by btn_Los_Click.
			Spiel ben = Application.OpenForms.OfType<Spiel>().Single(s => s != anna);
			Assert.Equal(" Spieler : Ben", ben.Text);

			SpielZuEnde(ben, 500);
			Assert.Equal("Ben : 500", File.ReadAllLines(Liste).Last());
			// Disposes every open form, so the next test starts without leftover forms.
			AlleSchliessen();
		}
	}
}
