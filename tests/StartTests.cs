/*
 * Tests the start flow through reflection: naming a player opens one Spiel, the play button
 * toggles lane timers, and cancelling the quit question keeps the game.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static BreakTis.Tests.Hilfe;

namespace BreakTis.Tests
{
	public class StartTests
	{
		[Fact]
		public void NameOpensGameTitledWithIt()
		{
			Start start = new Start();
			start.Show();
			Feld<TextBox>(start, "tb_Name").Text = "Anna";
			Rufe(start, "btn_Los_Click", null, null);

			Spiel spiel = Application.OpenForms.OfType<Spiel>().Single();
			Assert.Equal(" Spieler : Anna", spiel.Text);
			// The name sits in CSpieler's static field, so a fresh instance reads it back.
			Assert.Equal("Anna", new CSpieler().Spielername);
			Assert.False(start.Visible);
			// Disposes the hidden Start and the opened Spiel so later tests find no stray forms.
			AlleSchliessen();
		}

		[Fact]
		public void PlayStartsOneLanePausesAllAndResumes()
		{
			Spiel spiel = new Spiel();
			string[] lanes = { "tmr_Fall", "tmr_Fall1", "tmr_Fall2", "tmr_Fall3" };
			System.Func<int> laufend = () => lanes.Count(n => Feld<Timer>(spiel, n).Enabled);

			Rufe(spiel, "btn_Start_Click", null, null);
			Assert.Equal(1, laufend());
			Assert.False(Feld<Button>(spiel, "btn_Bwechseln").Enabled);

			Rufe(spiel, "btn_Start_Click", null, null);
			Assert.Equal(0, laufend());
			Assert.True(Feld<Button>(spiel, "btn_Bwechseln").Enabled);

			Rufe(spiel, "btn_Start_Click", null, null);
			Assert.Equal(1, laufend());
			spiel.Dispose();
		}

		[Fact]
		public void CancelInTheQuitQuestionKeepsTheGameOpen()
		{
			Spiel spiel = new Spiel();
			spiel.Show();
			// Armed before Close because the test expects a modal question there, answered with
			// Cancel.
			System.Func<string> frage = MeldungAbbrechen();
			spiel.Close();

			Assert.NotNull(frage());
			Assert.False(spiel.IsDisposed);
			Assert.True(spiel.Visible);
			AlleSchliessen();
		}
	}
}
