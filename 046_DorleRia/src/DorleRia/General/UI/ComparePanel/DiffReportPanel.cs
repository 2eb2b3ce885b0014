/*
 * Shows the comparison counts for one object type: how many items are in the target only, in the
 * source only, identical, or different, plus their total. The count properties can only be set,
 * and each one writes its number straight into a value label. The label text is the only place the
 * counts are stored. InitTotal reads those label texts back to compute the total, so callers must
 * set all four counts first.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using DorleRia.General.UI.Base;

namespace DorleRia.General.UI.ComparePanel
{
	/// <summary>
	/// Summary description for DiffReportPanel.
	/// </summary>
	public class DiffReportPanel : UCBaseDC
	{
		private System.ComponentModel.IContainer components;
		private DevExpress.XtraEditors.GroupControl grPanel;
		private System.Windows.Forms.Label lblAdding;
		private System.Windows.Forms.Label lblMissing;
		private System.Windows.Forms.Label lblIdentical;
		private System.Windows.Forms.Label lblDifferent;
		private System.Windows.Forms.Label lblObjType;
		private System.Windows.Forms.Label lblValTotal;
		private System.Windows.Forms.Label lblTotal;
		private System.Windows.Forms.Label lblValAdd;
		private System.Windows.Forms.Label lblValMiss;
		private System.Windows.Forms.Label lblValId;
		private System.Windows.Forms.Label lblValDiff;
		private System.Windows.Forms.Label lblValType;
		private System.Windows.Forms.Panel pnlTop;
		
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel4;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Panel panel5;

		public DiffReportPanel()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		public string ObjectType
		{
			get { return lblValType.Text; }
			set { lblValType.Text = value; }
		}
		/// <summary>
		/// Shown beside the "In target only:" caption.
		/// </summary>
		public int Adding
		{
			set { lblValAdd.Text = value.ToString();}
		}
		/// <summary>
		/// Shown beside the "In source only:" caption.
		/// </summary>
		public int Missing
		{
			set {lblValMiss.Text = value.ToString();}
		}
		public int Identical
		{
			set { lblValId.Text = value.ToString();}
		}
		public int Different
		{
			set {lblValDiff.Text  = value.ToString();}
		}

		/// <summary>
		/// Parses the four value labels back to integers and writes their sum; for example 3, 1, 10
		/// and 2 give "16". The designer leaves caption-like text such as "Adding:" in those
		/// labels, and Convert.ToInt32 throws FormatException on it. So this only works after
		/// Adding, Missing, Identical and Different have all been assigned.
		/// </summary>
		public void InitTotal()
		{
			lblValTotal.Text = (System.Convert.ToInt32(this.lblValAdd.Text) + System.Convert.ToInt32(this.lblValMiss.Text) +
				System.Convert.ToInt32(this.lblValId.Text) + System.Convert.ToInt32(this.lblValDiff.Text)).ToString();
		}
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DiffReportPanel));
            this.grPanel = new DevExpress.XtraEditors.GroupControl();
            this.pnlTop = new System.Windows.Forms.Panel();
            this.panel5 = new System.Windows.Forms.Panel();
            this.lblDifferent = new System.Windows.Forms.Label();
            this.lblValDiff = new System.Windows.Forms.Label();
            this.panel4 = new System.Windows.Forms.Panel();
            this.lblValTotal = new System.Windows.Forms.Label();
            this.lblTotal = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.lblValAdd = new System.Windows.Forms.Label();
            this.lblAdding = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.lblValId = new System.Windows.Forms.Label();
            this.lblIdentical = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblObjType = new System.Windows.Forms.Label();
            this.lblValType = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lblValMiss = new System.Windows.Forms.Label();
            this.lblMissing = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.grPanel)).BeginInit();
            this.grPanel.SuspendLayout();
            this.pnlTop.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // grPanel
            // 
            this.grPanel.Controls.Add(this.pnlTop);
            this.grPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grPanel.Location = new System.Drawing.Point(0, 0);
            this.grPanel.Name = "grPanel";
            this.grPanel.Size = new System.Drawing.Size(608, 460);
            this.grPanel.TabIndex = 0;
            this.grPanel.Text = "Report";
            // 
            // pnlTop
            // 
            this.pnlTop.BackColor = System.Drawing.Color.Transparent;
            this.pnlTop.Controls.Add(this.panel5);
            this.pnlTop.Controls.Add(this.lblDifferent);
            this.pnlTop.Controls.Add(this.lblValDiff);
            this.pnlTop.Controls.Add(this.panel4);
            this.pnlTop.Controls.Add(this.panel3);
            this.pnlTop.Controls.Add(this.panel2);
            this.pnlTop.Controls.Add(this.panel1);
            this.pnlTop.Controls.Add(this.pictureBox1);
            this.pnlTop.Controls.Add(this.lblValMiss);
            this.pnlTop.Controls.Add(this.lblMissing);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlTop.Location = new System.Drawing.Point(2, 20);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Padding = new System.Windows.Forms.Padding(1);
            this.pnlTop.Size = new System.Drawing.Size(604, 438);
            this.pnlTop.TabIndex = 1;
            // 
            // panel5
            // 
            this.panel5.BackColor = System.Drawing.Color.Transparent;
            this.panel5.Location = new System.Drawing.Point(280, 5);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(2, 168);
            this.panel5.TabIndex = 4;
            // 
            // lblDifferent
            // 
            this.lblDifferent.AutoSize = true;
            this.lblDifferent.Font = new System.Drawing.Font("Arial", 8.25F);
            this.lblDifferent.Location = new System.Drawing.Point(176, 50);
            this.lblDifferent.Name = "lblDifferent";
            this.lblDifferent.Size = new System.Drawing.Size(52, 14);
            this.lblDifferent.TabIndex = 0;
            this.lblDifferent.Text = "Different:";
            // 
            // lblValDiff
            // 
            this.lblValDiff.AutoSize = true;
            this.lblValDiff.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblValDiff.Location = new System.Drawing.Point(300, 50);
            this.lblValDiff.Name = "lblValDiff";
            this.lblValDiff.Size = new System.Drawing.Size(52, 14);
            this.lblValDiff.TabIndex = 0;
            this.lblValDiff.Text = "Different:";
            // 
            // panel4
            // 
            this.panel4.BackColor = System.Drawing.Color.AliceBlue;
            this.panel4.Controls.Add(this.lblValTotal);
            this.panel4.Controls.Add(this.lblTotal);
            this.panel4.Location = new System.Drawing.Point(170, 143);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(326, 18);
            this.panel4.TabIndex = 3;
            // 
            // lblValTotal
            // 
            this.lblValTotal.AutoSize = true;
            this.lblValTotal.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblValTotal.Location = new System.Drawing.Point(130, 2);
            this.lblValTotal.Name = "lblValTotal";
            this.lblValTotal.Size = new System.Drawing.Size(37, 14);
            this.lblValTotal.TabIndex = 0;
            this.lblValTotal.Text = "Total:";
            // 
            // lblTotal
            // 
            this.lblTotal.AutoSize = true;
            this.lblTotal.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblTotal.Location = new System.Drawing.Point(6, 2);
            this.lblTotal.Name = "lblTotal";
            this.lblTotal.Size = new System.Drawing.Size(37, 14);
            this.lblTotal.TabIndex = 0;
            this.lblTotal.Text = "Total:";
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.AliceBlue;
            this.panel3.Controls.Add(this.lblValAdd);
            this.panel3.Controls.Add(this.lblAdding);
            this.panel3.Location = new System.Drawing.Point(170, 106);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(326, 18);
            this.panel3.TabIndex = 3;
            // 
            // lblValAdd
            // 
            this.lblValAdd.AutoSize = true;
            this.lblValAdd.Font = new System.Drawing.Font("Arial", 8.25F);
            this.lblValAdd.Location = new System.Drawing.Point(130, 2);
            this.lblValAdd.Name = "lblValAdd";
            this.lblValAdd.Size = new System.Drawing.Size(44, 14);
            this.lblValAdd.TabIndex = 0;
            this.lblValAdd.Text = "Adding:";
            // 
            // lblAdding
            // 
            this.lblAdding.AutoSize = true;
            this.lblAdding.Font = new System.Drawing.Font("Arial", 8.25F);
            this.lblAdding.Location = new System.Drawing.Point(6, 2);
            this.lblAdding.Name = "lblAdding";
            this.lblAdding.Size = new System.Drawing.Size(72, 14);
            this.lblAdding.TabIndex = 0;
            this.lblAdding.Text = "In target only:";
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.AliceBlue;
            this.panel2.Controls.Add(this.lblValId);
            this.panel2.Controls.Add(this.lblIdentical);
            this.panel2.Location = new System.Drawing.Point(170, 68);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(326, 18);
            this.panel2.TabIndex = 3;
            // 
            // lblValId
            // 
            this.lblValId.AutoSize = true;
            this.lblValId.Font = new System.Drawing.Font("Arial", 8.25F);
            this.lblValId.Location = new System.Drawing.Point(130, 2);
            this.lblValId.Name = "lblValId";
            this.lblValId.Size = new System.Drawing.Size(49, 14);
            this.lblValId.TabIndex = 0;
            this.lblValId.Text = "Identical:";
            // 
            // lblIdentical
            // 
            this.lblIdentical.AutoSize = true;
            this.lblIdentical.Font = new System.Drawing.Font("Arial", 8.25F);
            this.lblIdentical.Location = new System.Drawing.Point(6, 2);
            this.lblIdentical.Name = "lblIdentical";
            this.lblIdentical.Size = new System.Drawing.Size(49, 14);
            this.lblIdentical.TabIndex = 0;
            this.lblIdentical.Text = "Identical:";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.panel1.Controls.Add(this.lblObjType);
            this.panel1.Controls.Add(this.lblValType);
            this.panel1.Location = new System.Drawing.Point(170, 24);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(326, 24);
            this.panel1.TabIndex = 2;
            // 
            // lblObjType
            // 
            this.lblObjType.AutoSize = true;
            this.lblObjType.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblObjType.ForeColor = System.Drawing.Color.White;
            this.lblObjType.Location = new System.Drawing.Point(6, 4);
            this.lblObjType.Name = "lblObjType";
            this.lblObjType.Size = new System.Drawing.Size(88, 16);
            this.lblObjType.TabIndex = 0;
            this.lblObjType.Text = "Object Type:";
            // 
            // lblValType
            // 
            this.lblValType.AutoSize = true;
            this.lblValType.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblValType.ForeColor = System.Drawing.Color.White;
            this.lblValType.Location = new System.Drawing.Point(130, 4);
            this.lblValType.Name = "lblValType";
            this.lblValType.Size = new System.Drawing.Size(88, 16);
            this.lblValType.TabIndex = 0;
            this.lblValType.Text = "Object Type:";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(20, 24);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(122, 124);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 1;
            this.pictureBox1.TabStop = false;
            // 
            // lblValMiss
            // 
            this.lblValMiss.AutoSize = true;
            this.lblValMiss.Font = new System.Drawing.Font("Arial", 8.25F);
            this.lblValMiss.Location = new System.Drawing.Point(300, 89);
            this.lblValMiss.Name = "lblValMiss";
            this.lblValMiss.Size = new System.Drawing.Size(46, 14);
            this.lblValMiss.TabIndex = 0;
            this.lblValMiss.Text = "Missing:";
            // 
            // lblMissing
            // 
            this.lblMissing.AutoSize = true;
            this.lblMissing.Font = new System.Drawing.Font("Arial", 8.25F);
            this.lblMissing.Location = new System.Drawing.Point(176, 89);
            this.lblMissing.Name = "lblMissing";
            this.lblMissing.Size = new System.Drawing.Size(78, 14);
            this.lblMissing.TabIndex = 0;
            this.lblMissing.Text = "In source only:";
            // 
            // DiffReportPanel
            // 
            this.Controls.Add(this.grPanel);
            this.Name = "DiffReportPanel";
            this.Size = new System.Drawing.Size(608, 460);
            ((System.ComponentModel.ISupportInitialize)(this.grPanel)).EndInit();
            this.grPanel.ResumeLayout(false);
            this.pnlTop.ResumeLayout(false);
            this.pnlTop.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion
	}
}
