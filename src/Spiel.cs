/*
 * Runs a falling-piece matching game in one window. Four timers each animate one of four columns,
 * but only the column indexed by t runs and is painted at any moment, and TimerDeAk hands play to
 * a randomly chosen column when a piece ends. The player moves and recolours a slider on the panel
 * floor with the keyboard. A matching catch in the slider's column scores through level() and may
 * lower the slider, while a wrong colour or a piece reaching the floor raises it 40 pixels. When
 * the slider's top reaches the panel top, gameover() appends the score to hkl.idx, lists that file
 * and resets the counters.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Media;
using System.IO;
using BreakTis.Properties;

namespace BreakTis
{
	public class Spiel : System.Windows.Forms.Form
	{
#region Bilder
		private System.Windows.Forms.Label lbl_Bomben;
		private System.Windows.Forms.Label lbl_Schuss;
		private System.Windows.Forms.Timer tmr_Fall;
		private System.Windows.Forms.PictureBox pb_Schieber;
		private System.Windows.Forms.Panel pnl_Feld;
		private System.Windows.Forms.Timer tmr_Fall1;
		private System.Windows.Forms.Button btn_Start;
		private System.Windows.Forms.Timer tmr_Fall2;
		private System.Windows.Forms.Timer tmr_Fall3;
		private System.Windows.Forms.Label lbl_Level;
		private System.Windows.Forms.Label lbl_Score;
		/// <summary>
		/// Six slider images indexed by x; the Up and Down keys wrap x within 0 to 5, so this
		/// length must stay 6.
		/// </summary>
		private System.Drawing.Bitmap[] Schieber = new Bitmap[]		{
																								Resources.Schieber_1,
																								Resources.Schieber_2,
																								Resources.Schieber_3,
																								Resources.Schieber_4, 
																								Resources.Schieber_5,
																								Resources.Schieber_6
																							};
		/// <summary>
		/// Piece images indexed by y, y1, y2 and y3. Indices 0 to 5 match the slider colour with
		/// the same index; a caught or shot piece 6 adds a bomb, and piece 7 adds a shot.
		/// </summary>
		private System.Drawing.Bitmap[] Fall = new Bitmap[] 
																							{
																								Resources.Objekt_1,
																								Resources.Objekt_2,
																								Resources.Objekt_3, 
																								Resources.Objekt_4, 
																								Resources.Objekt_5, 
																								Resources.Objekt_6,
																								Resources.Objekt_7, 
																								Resources.Objekt_8
																							};

#endregion
		//Array der Scorestände.		
		private double[] lvlScore=new double[13]{1000, 3000, 6000, 10000, 20000, 30000, 50000, 100000, 150000, 200000, 300000 , 500000, 1000000};
		//Array der Geschwindigkeiten.
		private double[] geschwindigkeiten=new double[4]{2.1, 2, 1.8, 1.5};
		//Randomisierer für die Bildreihenabfolge.
		private System.Random rnd_Bild = new Random();
		//Schiedszahl bestimmt die Geschwindigkeit.
		private System.Random rnd_zufall = new Random();
		private System.Windows.Forms.Label lbl_anzeige;
		private System.Windows.Forms.PictureBox pb_schuss;
		private System.Windows.Forms.Timer tmr_schuss;
		private System.Windows.Forms.Label lbl_Name;

		//Schieberbild 
		private int x = 0;  
		//Bildreihe 1
		private int y = 0;
		//Bildreihe 2
		private int y1 = 0;
		//Bildreihe 3
		private int y2 = 0;
		//Bildreihe 4
		private int y3 = 0;
		//Styling Bildreihe
		private int t = 0;
		//Auslöser Play 
		private int Start = 0;
		//Score
		private int Score = 0;
		//Rank
		private int Rank = 0;
		//Level
		private int Level = 1;
		//Indexierung Levelliste
		private int Zähler = 0;
		//Bomben
		private int daBomb = 0;  
		//Schüsse
		private int Shots = 5;
		//Punktemultiplikator
		private int multiplikator = 1;
		//Zufallsgröße
		private int zufallsG = 0;
		//Schaltstelle
		private int FXZähler = 0;

		//SoundLogik
		private System.Media.SoundPlayer sp_Win = new SoundPlayer();
		private System.Media.SoundPlayer sp_PasstNicht = new SoundPlayer(Resources.teilmissed);
		private System.Media.SoundPlayer sp_GameOver = new SoundPlayer(Resources.runter);
		private System.Media.SoundPlayer sp_passt = new SoundPlayer(Resources.teil);
		private System.Media.SoundPlayer sp_LVLUP = new SoundPlayer(Resources.rauf);
		private System.Media.SoundPlayer sp_Bombe = new SoundPlayer(Resources.bombe1);
		private System.Media.SoundPlayer sp_Schuss = new SoundPlayer(Resources.schuss1);

		//Startposition Reihe 1.
		double X = 0;    
		//Startposition Reihe 2.
		double X1 = 80;    
		//Startposition Reihe 3.
		double X2 = 160;    
		//Startposition Reihe 4.
		double X3 = 240;    
		//Yposition Reihe 1.
		double Y = 0;    
		//Yposition Reihe 2.
		double Y1 = 0;   
		//Yposition Reihe 3.
		double Y2 = 0;    
		//Yposition Reihe 4.
		double Y3 = 0;    

		/// <summary>
		/// Speed factor applied to every fall step. level() adds 0.15 per level-up, so it reaches 1
		/// + 12 × 0.15 = 2.8 when the win triggers; gameover() and Win() set it back to 1.
		/// </summary>
		double Gmultiplikator = 1;

		private System.Windows.Forms.Button btn_Bwechseln;
		/// <summary>
		/// Read-only box hidden during play; gameover() fills it from hkl.idx, and btn_Start_Click
		/// hides and clears it.
		/// </summary>
		private System.Windows.Forms.TextBox tb_Highscore;
		private System.ComponentModel.IContainer components = null;

		
		public Spiel()
		{
			InitializeComponent();
			BackgroundImage=Resources.Background;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// All four fall timers tick every 15 ms and the shot timer every 10 ms. The panel is 316
		/// by 393, and the 78 by 40 slider at (0, 353) sits on its floor. The shot box at (34, 333)
		/// is 34 right of and 20 above the slider, the docking offset the game code restores.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Spiel));
			this.lbl_Bomben = new System.Windows.Forms.Label();
			this.lbl_Schuss = new System.Windows.Forms.Label();
			this.tmr_Fall = new System.Windows.Forms.Timer(this.components);
			this.pb_Schieber = new System.Windows.Forms.PictureBox();
			this.pnl_Feld = new System.Windows.Forms.Panel();
			this.tb_Highscore = new System.Windows.Forms.TextBox();
			this.pb_schuss = new System.Windows.Forms.PictureBox();
			this.lbl_anzeige = new System.Windows.Forms.Label();
			this.tmr_Fall1 = new System.Windows.Forms.Timer(this.components);
			this.btn_Start = new System.Windows.Forms.Button();
			this.tmr_Fall2 = new System.Windows.Forms.Timer(this.components);
			this.tmr_Fall3 = new System.Windows.Forms.Timer(this.components);
			this.lbl_Level = new System.Windows.Forms.Label();
			this.lbl_Score = new System.Windows.Forms.Label();
			this.tmr_schuss = new System.Windows.Forms.Timer(this.components);
			this.lbl_Name = new System.Windows.Forms.Label();
			this.btn_Bwechseln = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.pb_Schieber)).BeginInit();
			this.pnl_Feld.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pb_schuss)).BeginInit();
			this.SuspendLayout();
			// 
			// lbl_Bomben
			// 
			this.lbl_Bomben.AutoSize = true;
			this.lbl_Bomben.BackColor = System.Drawing.Color.Transparent;
			this.lbl_Bomben.Font = new System.Drawing.Font("Arial", 26.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbl_Bomben.Location = new System.Drawing.Point(42, 385);
			this.lbl_Bomben.Name = "lbl_Bomben";
			this.lbl_Bomben.Size = new System.Drawing.Size(36, 40);
			this.lbl_Bomben.TabIndex = 1;
			this.lbl_Bomben.Text = "0";
			// 
			// lbl_Schuss
			// 
			this.lbl_Schuss.AutoSize = true;
			this.lbl_Schuss.BackColor = System.Drawing.Color.Transparent;
			this.lbl_Schuss.Font = new System.Drawing.Font("Arial", 26.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbl_Schuss.Location = new System.Drawing.Point(42, 497);
			this.lbl_Schuss.Name = "lbl_Schuss";
			this.lbl_Schuss.Size = new System.Drawing.Size(36, 40);
			this.lbl_Schuss.TabIndex = 2;
			this.lbl_Schuss.Text = "0";
			// 
			// tmr_Fall
			// 
			this.tmr_Fall.Interval = 15;
			this.tmr_Fall.Tick += new System.EventHandler(this.tmr_Fall_Tick);
			// 
			// pb_Schieber
			// 
			this.pb_Schieber.BackColor = System.Drawing.Color.Transparent;
			this.pb_Schieber.Image = global::BreakTis.Properties.Resources.Schieber_1;
			this.pb_Schieber.Location = new System.Drawing.Point(0, 353);
			this.pb_Schieber.Name = "pb_Schieber";
			this.pb_Schieber.Size = new System.Drawing.Size(78, 40);
			this.pb_Schieber.TabIndex = 4;
			this.pb_Schieber.TabStop = false;
			// 
			// pnl_Feld
			// 
			this.pnl_Feld.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.pnl_Feld.Controls.Add(this.tb_Highscore);
			this.pnl_Feld.Controls.Add(this.pb_schuss);
			this.pnl_Feld.Controls.Add(this.pb_Schieber);
			this.pnl_Feld.Controls.Add(this.lbl_anzeige);
			this.pnl_Feld.Location = new System.Drawing.Point(101, 154);
			this.pnl_Feld.Name = "pnl_Feld";
			this.pnl_Feld.Size = new System.Drawing.Size(316, 393);
			this.pnl_Feld.TabIndex = 5;
			this.pnl_Feld.Paint += new System.Windows.Forms.PaintEventHandler(this.pnl_Feld_Paint);
			// 
			// tb_Highscore
			// 
			this.tb_Highscore.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.tb_Highscore.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.tb_Highscore.Location = new System.Drawing.Point(91, 46);
			this.tb_Highscore.Multiline = true;
			this.tb_Highscore.Name = "tb_Highscore";
			this.tb_Highscore.ReadOnly = true;
			this.tb_Highscore.Size = new System.Drawing.Size(100, 141);
			this.tb_Highscore.TabIndex = 7;
			this.tb_Highscore.Visible = false;
			// 
			// pb_schuss
			// 
			this.pb_schuss.BackColor = System.Drawing.Color.Transparent;
			this.pb_schuss.BackgroundImage = global::BreakTis.Properties.Resources.Schuss2;
			this.pb_schuss.Location = new System.Drawing.Point(34, 333);
			this.pb_schuss.Name = "pb_schuss";
			this.pb_schuss.Size = new System.Drawing.Size(10, 30);
			this.pb_schuss.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.pb_schuss.TabIndex = 6;
			this.pb_schuss.TabStop = false;
			this.pb_schuss.Visible = false;
			// 
			// lbl_anzeige
			// 
			this.lbl_anzeige.AutoSize = true;
			this.lbl_anzeige.BackColor = System.Drawing.Color.Transparent;
			this.lbl_anzeige.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbl_anzeige.Location = new System.Drawing.Point(99, 9);
			this.lbl_anzeige.Name = "lbl_anzeige";
			this.lbl_anzeige.Size = new System.Drawing.Size(0, 25);
			this.lbl_anzeige.TabIndex = 5;
			this.lbl_anzeige.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// tmr_Fall1
			// 
			this.tmr_Fall1.Interval = 15;
			this.tmr_Fall1.Tick += new System.EventHandler(this.tmr_Fall1_Tick);
			// 
			// btn_Start
			// 
			this.btn_Start.BackgroundImage = global::BreakTis.Properties.Resources.Play;
			this.btn_Start.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btn_Start.Location = new System.Drawing.Point(428, 315);
			this.btn_Start.Name = "btn_Start";
			this.btn_Start.Size = new System.Drawing.Size(58, 56);
			this.btn_Start.TabIndex = 6;
			this.btn_Start.TabStop = false;
			this.btn_Start.UseVisualStyleBackColor = true;
			this.btn_Start.Click += new System.EventHandler(this.btn_Start_Click);
			this.btn_Start.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Breaktis_KeyDown);
			// 
			// tmr_Fall2
			// 
			this.tmr_Fall2.Interval = 15;
			this.tmr_Fall2.Tick += new System.EventHandler(this.tmr_Fall2_Tick);
			// 
			// tmr_Fall3
			// 
			this.tmr_Fall3.Interval = 15;
			this.tmr_Fall3.Tick += new System.EventHandler(this.tmr_Fall3_Tick);
			// 
			// lbl_Level
			// 
			this.lbl_Level.AutoSize = true;
			this.lbl_Level.BackColor = System.Drawing.Color.Transparent;
			this.lbl_Level.Font = new System.Drawing.Font("Arial", 26.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbl_Level.Location = new System.Drawing.Point(42, 180);
			this.lbl_Level.Name = "lbl_Level";
			this.lbl_Level.Size = new System.Drawing.Size(36, 40);
			this.lbl_Level.TabIndex = 7;
			this.lbl_Level.Text = "0";
			// 
			// lbl_Score
			// 
			this.lbl_Score.AutoSize = true;
			this.lbl_Score.BackColor = System.Drawing.Color.Transparent;
			this.lbl_Score.Font = new System.Drawing.Font("Arial", 21.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbl_Score.Location = new System.Drawing.Point(523, 21);
			this.lbl_Score.Name = "lbl_Score";
			this.lbl_Score.Size = new System.Drawing.Size(31, 33);
			this.lbl_Score.TabIndex = 8;
			this.lbl_Score.Text = "0";
			// 
			// tmr_schuss
			// 
			this.tmr_schuss.Interval = 10;
			this.tmr_schuss.Tick += new System.EventHandler(this.tmr_schuss_Tick);
			// 
			// lbl_Name
			// 
			this.lbl_Name.AutoSize = true;
			this.lbl_Name.Location = new System.Drawing.Point(402, 101);
			this.lbl_Name.Name = "lbl_Name";
			this.lbl_Name.Size = new System.Drawing.Size(0, 13);
			this.lbl_Name.TabIndex = 9;
			// 
			// btn_Bwechseln
			// 
			this.btn_Bwechseln.BackColor = System.Drawing.Color.Transparent;
			this.btn_Bwechseln.BackgroundImage = global::BreakTis.Properties.Resources.wechsel;
			this.btn_Bwechseln.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btn_Bwechseln.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btn_Bwechseln.Location = new System.Drawing.Point(428, 385);
			this.btn_Bwechseln.Name = "btn_Bwechseln";
			this.btn_Bwechseln.Size = new System.Drawing.Size(58, 56);
			this.btn_Bwechseln.TabIndex = 10;
			this.btn_Bwechseln.TabStop = false;
			this.btn_Bwechseln.UseVisualStyleBackColor = false;
			this.btn_Bwechseln.Click += new System.EventHandler(this.btn_Bwechseln_Click);
			this.btn_Bwechseln.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Breaktis_KeyDown);
			// 
			// Spiel
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.White;
			this.BackgroundImage = global::BreakTis.Properties.Resources.Background;
			this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.ClientSize = new System.Drawing.Size(690, 591);
			this.Controls.Add(this.btn_Bwechseln);
			this.Controls.Add(this.lbl_Name);
			this.Controls.Add(this.lbl_Score);
			this.Controls.Add(this.lbl_Level);
			this.Controls.Add(this.pnl_Feld);
			this.Controls.Add(this.lbl_Schuss);
			this.Controls.Add(this.lbl_Bomben);
			this.Controls.Add(this.btn_Start);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(700, 620);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(700, 620);
			this.Name = "Spiel";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "BreakTris";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Spiel_FormClosing);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Breaktis_KeyDown);
			this.Load += new System.EventHandler(this.Breaktis_Load);
			((System.ComponentModel.ISupportInitialize)(this.pb_Schieber)).EndInit();
			this.pnl_Feld.ResumeLayout(false);
			this.pnl_Feld.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pb_schuss)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// Stops the current column's timer, draws a new t from 0 to 3 and starts that timer. The
		/// draw may pick the same column again. Paint reads the same t, so the switch also changes
		/// which piece is drawn.
		/// </summary>
		public void TimerDeAk()
		{
			System.Windows.Forms.Timer[] tmrList = new System.Windows.Forms.Timer[4];
			tmrList[0]=tmr_Fall;
			tmrList[1]=tmr_Fall1;
			tmrList[2]=tmr_Fall2;
			tmrList[3]=tmr_Fall3;
			
			tmrList[t].Enabled =false;

			t = rnd_Bild.Next(0,4);
			tmrList[t].Enabled =true;
		}

		/// <summary>
		/// Freezes the columns, records and lists the score, and only then resets the counters, so
		/// the message box and the file line still see the final Score and Level.
		/// </summary>
		public void gameover()
		{
			if(!btn_Bwechseln.Enabled)
			{btn_Bwechseln.Enabled=true;}
			tmr_Fall.Enabled = false;
			tmr_Fall1.Enabled = false;
			tmr_Fall2.Enabled = false;
	    tmr_Fall3.Enabled = false;
					    
			// The lose picture stays as the panel background until the next fall tick clears it.
			pnl_Feld.BackgroundImage = Resources.lose;
			// −40 puts each piece wholly above the panel; that is the same 40 the hit tests add to
			// Y for a piece's bottom.
			Y = -40;
			Y1 = -40;
			Y2 = -40; 
			Y3 = -40;
			pnl_Feld.Invalidate();
			btn_Start.BackgroundImage=Resources.Play;
			// Height − 40 = 353 puts the slider back on the floor in column 0.
			pb_Schieber.Top =pnl_Feld.Height-40;
			pb_Schieber.Left =0 ;
			Rank=Score;
					
			CSpieler Spieler=new CSpieler();

			// Append mode creates hkl.idx when it is absent and adds one "name : score" line after
			// any earlier entries. Closing the writer flushes that line before the file is read
			// below.
			FileStream FS=new FileStream(Application.StartupPath+"\\hkl.idx", FileMode.Append, FileAccess.Write);
			StreamWriter SW=new StreamWriter(FS);
			SW.WriteLine("" + Spieler.Spielername +" : " + Score + "");
			SW.Close();
			FS.Close();

			sp_GameOver.Play(); 
			lbl_anzeige.Text = "GAME OVER";
			System.Windows.Forms.MessageBox.Show("Schade " +  Spieler.Spielername + ", du hast Level " + Level+ " erreicht und deine Punktzahl ist : " + Score +""); //Einblenden der MessageBox

  //Rücksetzen auf Ausgangswerte
			pnl_Feld.BackgroundImage =null;
			Gmultiplikator = 1;


			// Copies every stored line, oldest first, into the box, each followed by a newline.
			FileStream FS_Highscore=new FileStream(Application.StartupPath+"\\hkl.idx", FileMode.Open, FileAccess.Read);
			StreamReader SR_Highscore= new StreamReader(Application.StartupPath+"\\hkl.idx");
			tb_Highscore.Visible =true;
			while(!SR_Highscore.EndOfStream)
			{
				tb_Highscore.Text +=SR_Highscore.ReadLine();
				tb_Highscore.Text +=System.Environment.NewLine;
			}

      SR_Highscore.Close();
			FS_Highscore.Close();
			
			Score=0;
			Level=1;
			Zähler=0;
			multiplikator=1;
			daBomb = 0;
			Shots = 5;
			// With FXZähler at 0, key presses are ignored until Start is clicked again.
			FXZähler = 0;

			lbl_Score.Text = "" + Score + ""; 
			lbl_Level.Text = "" + Level + ""; 
			lbl_Bomben.Text = "" + daBomb + "";
			lbl_Schuss.Text = "" + Shots + ""; 
			if(!btn_Bwechseln.Enabled)
			{btn_Bwechseln.Enabled=true;}
		}

		/// <summary>
		/// Called by level() after the final level-up, once the columns are stopped. It resets the
		/// same counters as gameover() but writes nothing to hkl.idx.
		/// </summary>
		public void Win()
  {
			lbl_anzeige.Text=" Congratulations " ;
			System.Windows.Forms.MessageBox.Show("Du hast Level " + Level+ " erreicht und deine Punktzahl ist : " + Score +""); 
			pnl_Feld.BackgroundImage =null;
			Gmultiplikator = 1;
			Score=0;
			Level=1;
			Zähler=0;
			multiplikator=1;
			daBomb = 0;
			Shots = 5; 
			lbl_Score.Text = "" + Score + ""; 
			lbl_Level.Text = "" + Level + ""; 
			lbl_Bomben.Text = "" + daBomb + "";
			lbl_Schuss.Text = "" + Shots + ""; 
		}

  /// <summary>
  /// While Score is below lvlScore[Zähler], each piece adds 100 × multiplikator. The first piece at
  /// or above the threshold raises Level, Zähler and multiplikator, then adds points at the new
  /// rate. Example from a fresh game: ten catches give 1000; the eleventh finds 1000 not below
  /// 1000, so Level becomes 2 and Score becomes 1000 + 200 = 1200.
  /// </summary>
  public void level()
  {
			if(Score<lvlScore[Zähler])
			{Score += (100*multiplikator);}
			else //Indexausgabe im Array, sobald Bedingung gilt...
			{
			Level++;
			Zähler++;
			multiplikator++;
				Gmultiplikator+=0.15;
			Score += (100*multiplikator);
			sp_LVLUP.Play();
			lbl_anzeige.Text = "Level up!";
			// Level and Zähler rise together, so Zähler 12 means Level 13. Win() then resets
			// Zähler to 0, which keeps lvlScore[Zähler] inside its 13 entries.
			if(Zähler==12) //...und bei 12
			{
				tmr_Fall.Enabled = false;
				tmr_Fall1.Enabled = false;
				tmr_Fall2.Enabled = false;
				tmr_Fall3.Enabled = false;
						    
				pnl_Feld.BackgroundImage = Resources.win;
				Y = -40;
				Y1 = -40;
				Y2 = -40; 
				Y3 = -40;
				pnl_Feld.Invalidate();
				btn_Start.BackgroundImage=Resources.Play;
				pb_Schieber.Top =pnl_Feld.Height-40;
				pb_Schieber.Left =0 ;
				Rank=Score;
				sp_GameOver.Play(); 
				Win();
			}
			}
				}
		/// <summary>
		/// Opening hkl.idx for append and closing it at once creates the file if it is missing, so
		/// the FileMode.Open reads later find it.
		/// </summary>
		private void Breaktis_Load(object sender, System.EventArgs e)
		{
			FileStream FS=new FileStream(Application.StartupPath+"\\hkl.idx", FileMode.Append, FileAccess.Write);
			StreamWriter SW=new StreamWriter(FS);
			SW.Close();
			FS.Close();

			CSpieler Spieler=new CSpieler();

			//Titeländerung auf Namen
			this.Text =" Spieler : " + Spieler.Spielername +"";  

  //Punktzahlausgabe	
			lbl_Score.Text = "" + Score + ""; 
			lbl_Level.Text = "" + Level + ""; 
			lbl_Bomben.Text = "" + daBomb + "";
			lbl_Schuss.Text = "" + Shots + ""; 


			
			
			
		}

		private void Spiel_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{ //Feststellen ob ...
			DialogResult result;
			// OK ends the message loop of this thread; Cancel sets e.Cancel, so the window stays
			// open.
			result = MessageBox.Show("Willst du wirklich aufhören ?","Sicher ?" , MessageBoxButtons.OKCancel);
			if (result == DialogResult.OK) {
				Application.ExitThread();
			}
			else {
				e.Cancel=true;
			}
		}

		/// <summary>
		/// Draws only the active column's piece, Fall at that column's image index, X and current
		/// Y. Nothing is drawn before the first Start click sets Start to 1.
		/// </summary>
		private void pnl_Feld_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{   //Ruckzuck Bild
			if(Start==1)
			{
				if(t==0)
				{e.Graphics.DrawImage(Fall[y], Convert.ToSingle(X), Convert.ToSingle(Y));}
				else if(t==1)
				{e.Graphics.DrawImage(Fall[y1], Convert.ToSingle(X1), Convert.ToSingle(Y1));}
				else if(t==2)
				{e.Graphics.DrawImage(Fall[y2], Convert.ToSingle(X2), Convert.ToSingle(Y2));} 
				else if(t==3)
				{e.Graphics.DrawImage(Fall[y3], Convert.ToSingle(X3), Convert.ToSingle(Y3));}
			}
		}

		/// <summary>
		/// Advances column 0 by one step and resolves it against the slider. The other three tick
		/// handlers repeat this logic with X1 to X3, Y1 to Y3 and y1 to y3. Clearing the background
		/// removes the lose or win picture once play resumes.
		/// </summary>
		private void tmr_Fall_Tick(object sender, System.EventArgs e)
  { //Erster Timer für erste Bildreihe

			pnl_Feld.BackgroundImage =null;


			//Anzeigen der Punkte
			lbl_Score.Text = "" + Score + ""; 
			lbl_Level.Text = "" + Level + ""; 
			lbl_Bomben.Text = "" + daBomb + "";
			lbl_Schuss.Text = "" + Shots + ""; 

			//Beantwortung des Befehls...
			if((Y+40 >= pb_Schieber.Top+20  && Y+40 <= pb_Schieber.Bottom) && (y == x)&& (pb_Schieber.Left == X) //wenn, dann zuerst abspielen vom snd,...
				||(y>=6 && x==0 && Y+40 >= pb_Schieber.Top+20 && pb_Schieber.Left == X))
			{
				// Catch: the piece's bottom Y+40 lies between 20 below the slider's top and its
				// bottom, the slider is in this column, and the colours match. With the slider at
				// Top 353, this means Y from 333 to 353. Pieces 6 and 7 are also caught whenever x
				// is 0, with no lower bound.
				lbl_anzeige.Text = "";
				sp_passt.Play(); 
				//... Bomben(Shot) hochzählen...
				if(y==6){daBomb++;} 
				if(y==7){Shots++;}
				//... Schieber hochsetzen...
				if(pb_Schieber.Bottom != pnl_Feld.Height) //...und begrenzt auf den Bereich.
				{pb_Schieber.Top  =pb_Schieber.Top  +40; pb_schuss.Top  =pb_schuss.Top  +40;}
				// y is rerolled from 0 to 7 for this column's next turn before TimerDeAk picks the
				// next column, so each column keeps its own pending image.
				level();
				//... Y wieder zurücksetzen auf 0 für das nächste Bild.
				Y =0;    
				y = rnd_Bild.Next(0, 8);	
				TimerDeAk();
			} 
			else if((Y+40 >= pb_Schieber.Top+20 ) && y != x  && pb_Schieber.Left == X && Y<= pb_Schieber.Bottom-3)
			{
				  // Wrong colour: the piece's bottom has passed 20 below the slider's top in its
				  // column, while Y is no more than 3 above the slider's bottom. The slider and
				  // the shot box rise 40 pixels.
				  lbl_anzeige.Text = "";
				  sp_PasstNicht.Play();
				Y=0; //Setzt Y wieder auf Ausgangsposition für das nächste Bild
				lbl_anzeige.Text = "Passt nicht!";
				//...und rückwärts den Schieber und den Schuss justieren
				pb_Schieber.Top -= 40;
				pb_schuss.Top  -= 40;
				Y =0;
				y = rnd_Bild.Next(0, 8);
				TimerDeAk();
			}
			else if (Y >= pnl_Feld.Height) 
			{
				// The piece reached the floor uncaught, for example because the slider was in
				// another column. This costs the same 40 pixels, but y is kept, so this column
				// shows the same image next time.
				lbl_anzeige.Text = "";
				sp_PasstNicht.Play();
				tmr_Fall.Enabled = false;
				lbl_anzeige.Text = "Autsch!";
				
				Y =0;
				//...und rückwärts den Schieber und den Schuss justieren
				pb_Schieber.Top -= 40;
				pb_schuss.Top  -= 40;
				TimerDeAk();
			}
			//Wann ist das Spiel zu Ende?
			if(pb_Schieber.Top<=0)
			{
				// From Top 353, nine penalties in a row give 353 − 9 × 40 = −7 and end the game;
				// after eight, the slider's top is still at 33.
				gameover();
			}
			else
			{
				//Randomisieren der Geschwindigkeit 
				if(Y==0)
				{zufallsG = rnd_zufall.Next(0, 4);}
				// zufallsG is shared by all columns and redrawn when Y is exactly 0. At level 1, a
				// step is 1.5 to 2.1 pixels per tick.
				Y += geschwindigkeiten[zufallsG] * Gmultiplikator;
			}
                  
			pnl_Feld.Invalidate();		
		}

		/// <summary>
		/// Column 1 at X1 = 80, with the same rules as tmr_Fall_Tick.
		/// </summary>
		private void tmr_Fall1_Tick(object sender, System.EventArgs e)
  {    //Für Reihe 2, gleiche Logik wie Reihe 1

			pnl_Feld.BackgroundImage =null;
			//2.Timer...
			lbl_Score.Text = "" + Score + ""; 
			lbl_Level.Text = "" + Level + ""; 
			lbl_Bomben.Text = "" + daBomb + "";
			lbl_Schuss.Text = "" + Shots + ""; 

			if((Y1+40 >= pb_Schieber.Top+20  && Y1+40 <= pb_Schieber.Bottom) && (y1 == x) && (pb_Schieber.Left == X1)
				||(y1>=6 && x==0 && Y1+40 >= pb_Schieber.Top+20 && pb_Schieber.Left == X1))
			{
				sp_passt.Play(); 
				lbl_anzeige.Text = "";
				if(y1==6){daBomb++;}
				if(y1==7){Shots++;}
				if(pb_Schieber.Bottom != pnl_Feld.Height)
				{pb_Schieber.Top  =pb_Schieber.Top  +40; pb_schuss.Top  =pb_schuss.Top  +40;}
				level();
				Y1 =0;    
				y1 = rnd_Bild.Next(0, 8);	
				TimerDeAk();
			}
			else if((Y1+40 >= pb_Schieber.Top+20 ) && y1 != x  && pb_Schieber.Left == X1 && Y1<= pb_Schieber.Bottom-3)
			{
				lbl_anzeige.Text = "";
				sp_PasstNicht.Play();
				Y1=0; 
				lbl_anzeige.Text = "Passt nicht!";
				pb_Schieber.Top -= 40;
				pb_schuss.Top  -= 40;
				Y1 =0;
				y1 = rnd_Bild.Next(0, 8);
				TimerDeAk();
			}
			else if (Y1 >= pnl_Feld.Height) 
			{
				lbl_anzeige.Text = "";
				sp_PasstNicht.Play();

				tmr_Fall1.Enabled = false;
				lbl_anzeige.Text = "Autsch!";
				Y1 =0;
				pb_Schieber.Top -= 40;
				pb_schuss.Top  -= 40;
				TimerDeAk();
			}	
			if(pb_Schieber.Top <=0)
			{
				gameover();
			}
			else
			{
				if(Y1==0)
				{zufallsG = rnd_zufall.Next(0, 4);}
				Y1 += geschwindigkeiten[zufallsG] * Gmultiplikator;
			}
			pnl_Feld.Invalidate();
		}

		/// <summary>
		/// Column 2 at X2 = 160, with the same rules as tmr_Fall_Tick.
		/// </summary>
		private void tmr_Fall2_Tick(object sender, System.EventArgs e)
		{
			pnl_Feld.BackgroundImage =null;
			//wie gehabt..
			lbl_Score.Text = "" + Score + ""; 
			lbl_Level.Text = "" + Level + ""; 
			lbl_Bomben.Text = "" + daBomb + "";
			lbl_Schuss.Text = "" + Shots + ""; 


			if((Y2+40 >= pb_Schieber.Top+20  && Y2+40 <= pb_Schieber.Bottom) && (y2 == x) && (pb_Schieber.Left == X2)
				||(y2>=6 && x==0 && Y2+40 >= pb_Schieber.Top+20 && pb_Schieber.Left == X2))
			{
				sp_passt.Play(); 
				lbl_anzeige.Text = "";
				if(y2==6){daBomb++;}
				if(y2==7){Shots++;}
				if(pb_Schieber.Bottom != pnl_Feld.Height)
				{pb_Schieber.Top  =pb_Schieber.Top  +40; pb_schuss.Top  =pb_schuss.Top  +40;}
				level();
				Y2 =0;    
				y2 = rnd_Bild.Next(0, 8);	
				TimerDeAk();
			}
			else if((Y2+40 >= pb_Schieber.Top+20 ) && y2 != x  && pb_Schieber.Left == X2 && Y2<= pb_Schieber.Bottom-3)
			{
				lbl_anzeige.Text = "";
				sp_PasstNicht.Play();
				Y2=0; lbl_anzeige.Text = "Passt nicht!";
				pb_Schieber.Top -= 40;
				pb_schuss.Top  -= 40;
				Y2 =0;
				y2 = rnd_Bild.Next(0, 8);
				TimerDeAk();
			}
			else if (Y2 >= pnl_Feld.Height) 
			{
				lbl_anzeige.Text = "";
				sp_PasstNicht.Play();

				tmr_Fall2.Enabled = false;
				lbl_anzeige.Text = "Autsch!";
				Y2 =0;
				pb_Schieber.Top -= 40;
				pb_schuss.Top  -= 40;
				TimerDeAk();
			}	
			//Wann ist das Spiel zu Ende?
			if(pb_Schieber.Top <=0)
			{
				gameover();
			}
			else
			{
				//Randomisieren der Schnelle
				if(Y2==0)
				{zufallsG = rnd_zufall.Next(0, 4);}
				Y2 += geschwindigkeiten[zufallsG] * Gmultiplikator;
			}
                  
			pnl_Feld.Invalidate();	
		}

		/// <summary>
		/// Column 3 at X3 = 240, the rightmost position the Right key allows.
		/// </summary>
		private void tmr_Fall3_Tick(object sender, System.EventArgs e)
  {
			pnl_Feld.BackgroundImage =null;
			//wie gehabt..
			lbl_Score.Text = "" + Score + ""; 
			lbl_Level.Text = "" + Level + ""; 
			lbl_Bomben.Text = "" + daBomb + "";
			lbl_Schuss.Text = "" + Shots + ""; 

			if((Y3+40 >= pb_Schieber.Top+20  && Y3+40 <= pb_Schieber.Bottom) && (y3 == x) && (pb_Schieber.Left == X3)
				||(y3>=6 && x==0 && Y3+40 >= pb_Schieber.Top+20 && pb_Schieber.Left == X3))
			{
				sp_passt.Play(); 
				lbl_anzeige.Text = "";
				if(y3==6){daBomb++;}
				if(y3==7){Shots++;}
				if(pb_Schieber.Bottom != pnl_Feld.Height)
				{pb_Schieber.Top  =pb_Schieber.Top  +40; pb_schuss.Top  =pb_schuss.Top  +40;}
				level();
				Y3 =0;    
				y3 = rnd_Bild.Next(0, 8);	
				TimerDeAk();
			}
			else if((Y3+40 >= pb_Schieber.Top+20 ) && y3 != x  && pb_Schieber.Left == X3 && Y3<= pb_Schieber.Bottom-3)
			{
				lbl_anzeige.Text = "";
				sp_PasstNicht.Play();
				Y3=0; 
				lbl_anzeige.Text = "Passt nicht!";
				pb_Schieber.Top -= 40;
				pb_schuss.Top  -= 40;
				Y3 =0;
				y3 = rnd_Bild.Next(0, 8);
				TimerDeAk();
			}
			else if (Y3 >= pnl_Feld.Height) 
			{
				lbl_anzeige.Text = "";
				sp_PasstNicht.Play();
				tmr_Fall3.Enabled = false;
				lbl_anzeige.Text = "Autsch!";
				Y3 =0;
				pb_Schieber.Top -= 40;
				pb_schuss.Top  -= 40;
				TimerDeAk();
			}	
			//Wann ist das Spiel zu Ende?
			if(pb_Schieber.Top <=0)
			{gameover();}
			else
			{
				//Randomisieren der Geschwindigkeit 
				if(Y3==0)
				{zufallsG = rnd_zufall.Next(0, 4);}
				Y3 += geschwindigkeiten[zufallsG] * Gmultiplikator;
			}                  
			pnl_Feld.Invalidate();		
		}

		/// <summary>
		/// Hides this form instead of closing it, so the FormClosing confirmation is not raised.
		/// </summary>
		private void btn_Bwechseln_Click(object sender, System.EventArgs e)
		{

			Start P = new Start();
			P.Show();   
			this.Hide();

			FileStream FS=new FileStream(Application.StartupPath+"\\hkl.idx", FileMode.Open, FileAccess.Read);
			StreamReader SR= new StreamReader(Application.StartupPath+"\\hkl.idx");
			SR.Close();
			FS.Close();
		}

		/// <summary>
		/// With no fall timer on, it starts the active column; otherwise it stops all four.
		/// FXZähler and btn_Bwechseln flip on every click, so keys work while running and the
		/// switch button works while paused.
		/// </summary>
		private void btn_Start_Click(object sender, System.EventArgs e)
		{
			if(btn_Bwechseln.Enabled)
			{btn_Bwechseln.Enabled=false;}
			else
			{btn_Bwechseln.Enabled=true;}
			lbl_anzeige.Text="" ;
			tb_Highscore.Visible =false;
			tb_Highscore.Clear();
			if(FXZähler==1)
			{FXZähler=0;}
			else FXZähler=1;

			System.Windows.Forms.Timer[] tmrList = new System.Windows.Forms.Timer[4];
			tmrList[0]=tmr_Fall;
			tmrList[1]=tmr_Fall1;
			tmrList[2]=tmr_Fall2;
			tmrList[3]=tmr_Fall3;
			
			if(!tmr_Fall.Enabled && !tmr_Fall1.Enabled && !tmr_Fall2.Enabled && !tmr_Fall3.Enabled)
			{
				btn_Start.BackgroundImage=Resources.Pause;
				// t and Start are set only on the first click; later resumes continue the column
				// that was running.
				if(Start==0)
				{
				t = rnd_Bild.Next(0,4);
				Start=1;
				}
				//weitere "random" Bildzuweisungen
				if(y==0 && y1==0 && y2==0 && y3==0)
				{
					// These images are rolled only while all four are still 0. Next(0, 7) gives 0
					// to 6, so the first pieces can be bombs but never shot pieces.
					y = rnd_Bild.Next(0, 7);	
					y1 = rnd_Bild.Next(0, 7);
					y2 = rnd_Bild.Next(0, 7);
					y3 = rnd_Bild.Next(0, 7);
				}
				tmrList[t].Enabled =true;
			}
			else
			{
				btn_Start.BackgroundImage=Resources.Play;
				tmr_Fall.Enabled = false;
				tmr_Fall1.Enabled = false;
				tmr_Fall2.Enabled = false;
				tmr_Fall3.Enabled = false;
			}
		}

		/// <summary>
		/// Bound to the form's KeyDown and to both buttons' KeyUp, so a key pressed while a button
		/// has focus acts on release.
		/// </summary>
		private void Breaktis_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(FXZähler==1)
			{
				//Bombenauslösung per B-Button
				if( (e.KeyCode==Keys.B) && daBomb != 0 )
				{
					lbl_anzeige.Text = "";
					pnl_Feld.Invalidate();
					// A bomb parks every column above the panel, rerolls column 0's image and
					// switches column. It then lowers the slider if at least 40 pixels remain
					// below it.
					Y = -40;
					Y1 = -40;
					Y2 = -40; 
					Y3 = -40;

					y = rnd_Bild.Next(0, 8);	
					TimerDeAk();
					
					sp_Bombe.Play();

					//Justiert den Schieber, wenn gedrückt
					if(pb_Schieber.Bottom <= pnl_Feld.Height-40) //wenn, dann…
					{
						pb_Schieber.Top =pb_Schieber.Top +40; pb_schuss.Top  =pb_schuss.Top  +40; //Schieber nach unten und den Schuss
					}
					daBomb--;
				}
				if((e.KeyCode==Keys.S) && Shots != 0)
				{
					pb_schuss.Visible =true;
					tmr_schuss.Enabled = true;
					Shots--;

					// The sound plays only when the shot is docked 20 above the slider; a press
					// while it is flying still spends a shot.
					if(pb_schuss.Top == pb_Schieber.Top-20)
						sp_Schuss.Play();
				}
				
				//wohin mit den Keys.
				if(pb_Schieber.Right-80>= 0) //diese Abfrage dient zur Begrenzung des Anzeigebereichs
				{
					// Left needs Right − 80 ≥ 0. At Left 80, Right is 158, so the slider may move
					// to 0; at Left 0 the value is −2, so it stays. The shot follows only when
					// docked.
					if(e.KeyCode==Keys.Left) //... und...
					{
						pb_Schieber.Left =pb_Schieber.Left -80; //... die Startpositionen des Schiebers je nach Taste Rechts oder Links einsetzen.
						if(pb_schuss.Top == pb_Schieber.Top-20)
						{	
							pb_schuss.Left =pb_schuss.Left - 80;
						}
					}
				}
				// At Left 160 (Right 238) the slider moves to 240; at 240 (Right 318 > 316) it
				// stays. Left therefore is always 0, 80, 160 or 240, matching a column X.
				if(pb_Schieber.Right <= pnl_Feld.ClientRectangle.Width)
				{	
					if(e.KeyCode==Keys.Right)
					{
						pb_Schieber.Left =pb_Schieber.Left +80;
						if(pb_schuss.Top == pb_Schieber.Top-20)
						{
							pb_schuss.Left =pb_schuss.Left + 80;
						}
					}
				}
				if(e.KeyCode==Keys.Up)  //Pfeiltasten
				{
					// Farbenwechsel Schieber mit UP.
					x +=1;	
					// x 0 is also the colour that accepts bomb and shot pieces.
					if(x==6)x=0;
					pb_Schieber.Image = Schieber[x];
				} 
				if(e.KeyCode==Keys.Down)
				{
					// Farbenwechsel Schieber mit DOWN.
					x  -=1;
					if(x<0)x=5;
					pb_Schieber.Image = Schieber[x];
				}
			} 	
		}

		/// <summary>
		/// Moves the shot up 15 pixels per tick and tests it only against the active column t. A
		/// hit needs the shot's top at or above Y, Y not 0, and the shot's Left within 30 to 40 of
		/// the column X. A shot docked at slider Left + 34 and fired from X1 = 80 sits at 114,
		/// inside 110 to 120.
		/// </summary>
		private void tmr_schuss_Tick(object sender, System.EventArgs e)
		{
			lbl_anzeige.Text = ""; //Sicherheitsverschluß
			lbl_Score.Text = "" + Score + ""; 
			lbl_Level.Text = "" + Level + ""; 
			lbl_Bomben.Text = "" + daBomb + "";
			lbl_Schuss.Text = "" + Shots + ""; 
			
			if(pb_schuss.Top >= 0)
			{
				pb_schuss.Top  =pb_schuss.Top - 15;
				// A hit scores and grants bonuses like a catch but leaves the slider in place. The
				// piece restarts at −40, the column switches, and the shot re-docks.
				if((pb_schuss.Top <= Y) && Y != 0  && pb_schuss.Left >= X+30 && pb_schuss.Left <= X+40 && t==0)
				{ 
					level();//...und dann ein Levelaufruf
					if(y==6 ){daBomb++;} //auch für den Schuss/Shots
					if(y==7 ){Shots++;}
					pnl_Feld.Invalidate();
					Y = -40;   
					y = rnd_Bild.Next(0, 8);	
					TimerDeAk();
					tmr_schuss.Enabled = false;
					pb_schuss.Visible=false;
					pb_schuss.Top  =pb_Schieber.Top - 20;
					pb_schuss.Left  =pb_Schieber.Left + 34;
				}
				else if((pb_schuss.Top <= Y1) && Y1 != 0 && pb_schuss.Left >= X1+30 && pb_schuss.Left <= X1+40 && t==1)
				{
					level();
					if(y1==6){daBomb++;}
					if(y1==7){Shots++;}
					pnl_Feld.Invalidate();
					Y1 = -40;   
					y1 = rnd_Bild.Next(0, 8);
					TimerDeAk();
					tmr_schuss.Enabled = false;
					pb_schuss.Visible=false;
					pb_schuss.Top  =pb_Schieber.Top - 20;
					pb_schuss.Left  =pb_Schieber.Left + 34;
				}
				else if((pb_schuss.Top <= Y2) && Y2 != 0 && pb_schuss.Left >= X2+30 && pb_schuss.Left <= X2+40 && t==2)
				{
					level();
					if(y2==6){daBomb++;}
					if(y2==7){Shots++;}
					pnl_Feld.Invalidate();
					Y2 = -40;   
					y2 = rnd_Bild.Next(0, 8);	
					TimerDeAk();
					tmr_schuss.Enabled = false;
					pb_schuss.Visible=false;
					pb_schuss.Top  =pb_Schieber.Top - 20;
					pb_schuss.Left  =pb_Schieber.Left + 34;
				}
				else if((pb_schuss.Top <= Y3) && Y3 != 0 && pb_schuss.Left >= X3+30 && pb_schuss.Left <= X3+40 && t==3)
				{
					level();
					if(y3==6){daBomb++;}
					if(y3==7){Shots++;}
					pnl_Feld.Invalidate();
					Y3 = -40;   
					y3 = rnd_Bild.Next(0, 8);	
					TimerDeAk();
					tmr_schuss.Enabled = false;
					pb_schuss.Visible=false;
					pb_schuss.Top  =pb_Schieber.Top - 20;
					pb_schuss.Left  =pb_Schieber.Left + 34;
				}
			}
			else
			{
				// A shot that passes above the panel without a hit is docked and hidden, and the
				// spent shot is not returned.
				pb_schuss.Top  =pb_Schieber.Top - 20;
				pb_schuss.Left  =pb_Schieber.Left + 34;
				tmr_schuss.Enabled = false;
				pb_schuss.Visible=false;
			}
		}
	}

}
