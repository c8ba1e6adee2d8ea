/*
 * Shows a small fixed name dialog whose button, also fired by Enter, stores the name in CSpieler's
 * shared field and opens a new Spiel.
 */
using System;
using System.Windows.Forms;

namespace BreakTis
{
	/// <summary>
	/// Namenseingabe: der Button merkt den Namen in CSpieler und öffnet ein neues Spiel.
	/// </summary>
	public class Start : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lbl_Name;
		private System.Windows.Forms.TextBox tb_Name;
		private System.Windows.Forms.Button btn_Los;

		public Start()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.lbl_Name = new System.Windows.Forms.Label();
			this.tb_Name = new System.Windows.Forms.TextBox();
			this.btn_Los = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lbl_Name
			// 
			this.lbl_Name.AutoSize = true;
			this.lbl_Name.Location = new System.Drawing.Point(12, 15);
			this.lbl_Name.Name = "lbl_Name";
			this.lbl_Name.Size = new System.Drawing.Size(41, 13);
			this.lbl_Name.TabIndex = 0;
			this.lbl_Name.Text = "Name :";
			// 
			// tb_Name
			// 
			this.tb_Name.Location = new System.Drawing.Point(59, 12);
			this.tb_Name.Name = "tb_Name";
			this.tb_Name.Size = new System.Drawing.Size(140, 20);
			this.tb_Name.TabIndex = 1;
			// 
			// btn_Los
			// 
			this.btn_Los.Location = new System.Drawing.Point(205, 10);
			this.btn_Los.Name = "btn_Los";
			this.btn_Los.Size = new System.Drawing.Size(75, 23);
			this.btn_Los.TabIndex = 2;
			this.btn_Los.Text = "Spielen";
			this.btn_Los.UseVisualStyleBackColor = true;
			this.btn_Los.Click += new System.EventHandler(this.btn_Los_Click);
			// 
			// Start
			// 
			this.AcceptButton = this.btn_Los;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.ClientSize = new System.Drawing.Size(292, 45);
			this.Controls.Add(this.btn_Los);
			this.Controls.Add(this.tb_Name);
			this.Controls.Add(this.lbl_Name);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Start";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "BreakTris";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private void btn_Los_Click(object sender, System.EventArgs e)
		{
			CSpieler Spieler=new CSpieler();
			Spieler.Spielername=tb_Name.Text;

			Spiel S=new Spiel();
			S.Show();
			// Hiding instead of closing keeps alive the form that Application.Run started with.
			this.Hide();
		}
	}
}
