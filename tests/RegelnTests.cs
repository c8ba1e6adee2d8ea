/*
 * Tests Spiel's rules by calling its private key, timer and button handlers by name through
 * reflection instead of waiting for real timers or input. Each test sets the fields a handler
 * reads, makes one call, then checks fields and controls. Fest makes every random draw
 * predictable.
 */
using System.Drawing;
using System.Windows.Forms;
using Xunit;
using static BreakTis.Tests.Hilfe;

namespace BreakTis.Tests
{
	public class RegelnTests
	{
		[Fact]
		public void SliderMovesOneLaneWithinTheFieldAndWrapsItsColour()
		{
			Spiel spiel = new Spiel();
			PictureBox schieber = Feld<PictureBox>(spiel, "pb_Schieber");
			// Before play starts, the Right key must leave the slider where it is.
			Taste(spiel, Keys.Right);
			Assert.Equal(0, schieber.Left);

			Rufe(spiel, "btn_Start_Click", null, null);
			for (int i = 0; i < 4; i++) Taste(spiel, Keys.Right);
			// Reaching 240 in four presses means 60 pixels a press.
			Assert.Equal(240, schieber.Left);
			for (int i = 0; i < 4; i++) Taste(spiel, Keys.Left);
			Assert.Equal(0, schieber.Left);

			// Down must give 5 in x and show the matching Schieber bitmap, and Up from 5 must give
			// 0 again.
			Taste(spiel, Keys.Down);
			Assert.Equal(5, Feld<int>(spiel, "x"));
			Assert.Same(Feld<Bitmap[]>(spiel, "Schieber")[5], schieber.Image);
			Taste(spiel, Keys.Up);
			Assert.Equal(0, Feld<int>(spiel, "x"));
			spiel.Dispose();
		}

		[Fact]
		public void CatchScoresAndLowersMismatchAndMissRaise()
		{
			Spiel spiel = new Spiel();
			Setze(spiel, "rnd_Bild", new Fest());
			PictureBox schieber = Feld<PictureBox>(spiel, "pb_Schieber");
			Label anzeige = Feld<Label>(spiel, "lbl_anzeige");

			// The slider 20 pixels below Y 293 counts as a catch: it must add 100 and lower the
			// slider by 40 to 353.
			schieber.Top = 313;
			Setze(spiel, "Y", 293.0);
			Rufe(spiel, "tmr_Fall_Tick", null, null);
			Assert.Equal(100, Feld<int>(spiel, "Score"));
			Assert.Equal(353, schieber.Top);

			// Two more catches at Y 333, with y set to 6 and then 7, must end with one bomb and
			// six shots in stock.
			Setze(spiel, "y", 6);
			Setze(spiel, "Y", 333.0);
			Rufe(spiel, "tmr_Fall_Tick", null, null);
			Setze(spiel, "y", 7);
			Setze(spiel, "Y", 333.0);
			Rufe(spiel, "tmr_Fall_Tick", null, null);
			Assert.Equal(1, Feld<int>(spiel, "daBomb"));
			Assert.Equal(6, Feld<int>(spiel, "Shots"));

			// A tmr_Fall1 piece whose y1 differs from y must show the mismatch text, raise the
			// slider 40 back to 313, and redraw y1 through Fest as 7 while y stays.
			schieber.Left = 80;
			Setze(spiel, "y", 4);
			Setze(spiel, "y1", 2);
			Setze(spiel, "Y1", 333.0);
			Rufe(spiel, "tmr_Fall1_Tick", null, null);
			Assert.Equal("Passt nicht!", anzeige.Text);
			Assert.Equal(313, schieber.Top);
			Assert.Equal(7, Feld<int>(spiel, "y1"));
			Assert.Equal(4, Feld<int>(spiel, "y"));

			// A fourth-lane piece at 393 is a miss: the slider rises another 40 to 273.
			Setze(spiel, "Y3", 393.0);
			Rufe(spiel, "tmr_Fall3_Tick", null, null);
			Assert.Equal("Autsch!", anzeige.Text);
			Assert.Equal(273, schieber.Top);
			Assert.Equal(300, Feld<int>(spiel, "Score"));
			spiel.Dispose();
		}

		[Fact]
		public void LevelRisesAtTheThresholdAndTheTwelfthWins()
		{
			Spiel spiel = new Spiel();
			// Score 1000 must raise Level to 2, add a 200-point bonus and set Gmultiplikator to
			// 1.15, compared to six decimals because it is a double.
			Setze(spiel, "Score", 1000);
			spiel.level();
			Assert.Equal(2, Feld<int>(spiel, "Level"));
			Assert.Equal(1200, Feld<int>(spiel, "Score"));
			Assert.Equal(1.15, Feld<double>(spiel, "Gmultiplikator"), 6);
			Assert.Equal("Level up!", Feld<Label>(spiel, "lbl_anzeige").Text);

			Setze(spiel, "Zähler", 11);
			Setze(spiel, "Score", 5000000);
			// The canceller must be armed before level() because the box is modal; its timer ticks
			// inside the box's own message loop.
			System.Func<string> meldung = MeldungAbbrechen();
			spiel.level();
			Assert.NotNull(meldung());
			Assert.Equal(" Congratulations ", Feld<Label>(spiel, "lbl_anzeige").Text);

			// After the win, the next level() must start over at Level 1 with Score 100.
			spiel.level();
			Assert.Equal(1, Feld<int>(spiel, "Level"));
			Assert.Equal(100, Feld<int>(spiel, "Score"));
			spiel.Dispose();
		}

		[Fact]
		public void BombClearsTheLanesOnlyWithOneInStock()
		{
			Spiel spiel = new Spiel();
			PictureBox schieber = Feld<PictureBox>(spiel, "pb_Schieber");
			Rufe(spiel, "btn_Start_Click", null, null);
			Setze(spiel, "Y2", 100.0);
			// With no bomb in stock, B must leave Y2 unchanged.
			Taste(spiel, Keys.B);
			Assert.Equal(100.0, Feld<double>(spiel, "Y2"));

			Setze(spiel, "daBomb", 1);
			schieber.Top = 313;
			Taste(spiel, Keys.B);
			// A used bomb must reset Y2 to -40, lower the slider by 40 and empty the stock.
			Assert.Equal(-40.0, Feld<double>(spiel, "Y2"));
			Assert.Equal(353, schieber.Top);
			Assert.Equal(0, Feld<int>(spiel, "daBomb"));
			spiel.Dispose();
		}

		[Fact]
		public void ShotHitsTheActiveLaneAndReturnsOverTheSlider()
		{
			Spiel spiel = new Spiel();
			PictureBox schieber = Feld<PictureBox>(spiel, "pb_Schieber");
			PictureBox schuss = Feld<PictureBox>(spiel, "pb_schuss");
			Timer flug = Feld<Timer>(spiel, "tmr_schuss");
			Rufe(spiel, "btn_Start_Click", null, null);
			Setze(spiel, "t", 0);
			Setze(spiel, "Y", 100.0);
			schuss.Location = new Point(34, schieber.Top - 20);

			Taste(spiel, Keys.S);
			Assert.Equal(4, Feld<int>(spiel, "Shots"));
			// The timer is stepped by hand because no message loop runs, and the cap of 100 ends
			// the loop if the shot never stops.
			for (int i = 0; i < 100 && flug.Enabled; i++) Rufe(spiel, "tmr_schuss_Tick", null, null);

			Assert.False(flug.Enabled);
			Assert.Equal(100, Feld<int>(spiel, "Score"));
			Assert.Equal(-40.0, Feld<double>(spiel, "Y"));
			Assert.Equal(schieber.Top - 20, schuss.Top);
			spiel.Dispose();
		}

		[Fact]
		public void NextGameAfterGameOverStartsAtLevelOne()
		{
			Spiel spiel = new Spiel();
			Setze(spiel, "Level", 3);
			Setze(spiel, "Zähler", 2);
			Setze(spiel, "multiplikator", 3);
			// Gameover shows a modal box, so the canceller is armed first and its result ignored.
			MeldungAbbrechen();
			spiel.gameover();

			spiel.level();
			Assert.Equal(1, Feld<int>(spiel, "Level"));
			Assert.Equal(100, Feld<int>(spiel, "Score"));
			spiel.Dispose();
		}
	}
}
