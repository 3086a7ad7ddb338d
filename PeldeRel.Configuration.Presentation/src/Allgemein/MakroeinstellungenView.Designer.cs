namespace PeldeRel.Configuration.Presentation.Allgemein
{
    partial class MakroeinstellungenView
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.extendedLabel1 = new Torderel.Framework.Windows.Controls.ExtendedLabel();
            this.tableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutContent = new System.Windows.Forms.TableLayoutPanel();
            this.extendedLabel21 = new Torderel.Framework.Windows.Controls.ExtendedLabel();
            this.extendedLabel20 = new Torderel.Framework.Windows.Controls.ExtendedLabel();
            this.extendedLabel19 = new Torderel.Framework.Windows.Controls.ExtendedLabel();
            this.extendedLabel18 = new Torderel.Framework.Windows.Controls.ExtendedLabel();
            this.extendedLabel16 = new Torderel.Framework.Windows.Controls.ExtendedLabel();
            this.extendedLabel15 = new Torderel.Framework.Windows.Controls.ExtendedLabel();
            this.extendedLabel14 = new Torderel.Framework.Windows.Controls.ExtendedLabel();
            this.extendedLabel12 = new Torderel.Framework.Windows.Controls.ExtendedLabel();
            this.extendedLabel2 = new Torderel.Framework.Windows.Controls.ExtendedLabel();
            this.extendedLabel3 = new Torderel.Framework.Windows.Controls.ExtendedLabel();
            this.extendedLabel4 = new Torderel.Framework.Windows.Controls.ExtendedLabel();
            this.extendedLabel5 = new Torderel.Framework.Windows.Controls.ExtendedLabel();
            this.extendedLabel6 = new Torderel.Framework.Windows.Controls.ExtendedLabel();
            this.extendedLabel7 = new Torderel.Framework.Windows.Controls.ExtendedLabel();
            this.extendedLabel8 = new Torderel.Framework.Windows.Controls.ExtendedLabel();
            this.extendedLabel9 = new Torderel.Framework.Windows.Controls.ExtendedLabel();
            this.extendedLabel10 = new Torderel.Framework.Windows.Controls.ExtendedLabel();
            this.extendedLabel11 = new Torderel.Framework.Windows.Controls.ExtendedLabel();
            this.extendedTextBox1 = new Torderel.Framework.Windows.Controls.ExtendedTextBox();
            this.extendedTextBox2 = new Torderel.Framework.Windows.Controls.ExtendedTextBox();
            this.extendedTextBox4 = new Torderel.Framework.Windows.Controls.ExtendedTextBox();
            this.extendedTextBox5 = new Torderel.Framework.Windows.Controls.ExtendedTextBox();
            this.extendedTextBox6 = new Torderel.Framework.Windows.Controls.ExtendedTextBox();
            this.extendedTextBox7 = new Torderel.Framework.Windows.Controls.ExtendedTextBox();
            this.extendedTextBox8 = new Torderel.Framework.Windows.Controls.ExtendedTextBox();
            this.extendedTextBox9 = new Torderel.Framework.Windows.Controls.ExtendedTextBox();
            this.extendedTextBox10 = new Torderel.Framework.Windows.Controls.ExtendedTextBox();
            this.extendedLabel13 = new Torderel.Framework.Windows.Controls.ExtendedLabel();
            this.extendedTextBox3 = new Torderel.Framework.Windows.Controls.ExtendedTextBox();
            this.extendedLabel17 = new Torderel.Framework.Windows.Controls.ExtendedLabel();
            this.tableLayoutPanelMain.SuspendLayout();
            this.tableLayoutContent.SuspendLayout();
            this.SuspendLayout();
            // 
            // extendedLabel1
            // 
            this.extendedLabel1.BackColor = System.Drawing.Color.FromArgb(228, 227, 226);
            this.extendedLabel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.extendedLabel1.ForeColor = System.Drawing.Color.FromArgb(15, 15, 15);
            this.extendedLabel1.Location = new System.Drawing.Point(0, 0);
            this.extendedLabel1.Margin = new System.Windows.Forms.Padding(0);
            this.extendedLabel1.Name = "extendedLabel1";
            this.extendedLabel1.Size = new System.Drawing.Size(658, 40);
            this.extendedLabel1.TabIndex = 0;
            this.extendedLabel1.Text = "Hier können Sie Einstellungen für Makros verwalten.";
            this.extendedLabel1.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Middle;
            // 
            // tableLayoutPanelMain
            // 
            this.tableLayoutPanelMain.ColumnCount = 1;
            this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanelMain.Controls.Add(this.tableLayoutContent, 0, 2);
            this.tableLayoutPanelMain.Controls.Add(this.extendedLabel1, 0, 0);
            this.tableLayoutPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelMain.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanelMain.Name = "tableLayoutPanelMain";
            this.tableLayoutPanelMain.RowCount = 3;
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelMain.Size = new System.Drawing.Size(658, 543);
            this.tableLayoutPanelMain.TabIndex = 1;
            // 
            // tableLayoutContent
            // 
            this.tableLayoutContent.ColumnCount = 4;
            this.tableLayoutContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.tableLayoutContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutContent.Controls.Add(this.extendedLabel21, 3, 18);
            this.tableLayoutContent.Controls.Add(this.extendedLabel20, 3, 16);
            this.tableLayoutContent.Controls.Add(this.extendedLabel19, 3, 14);
            this.tableLayoutContent.Controls.Add(this.extendedLabel18, 3, 12);
            this.tableLayoutContent.Controls.Add(this.extendedLabel16, 3, 8);
            this.tableLayoutContent.Controls.Add(this.extendedLabel15, 3, 6);
            this.tableLayoutContent.Controls.Add(this.extendedLabel14, 3, 4);
            this.tableLayoutContent.Controls.Add(this.extendedLabel12, 3, 0);
            this.tableLayoutContent.Controls.Add(this.extendedLabel2, 1, 0);
            this.tableLayoutContent.Controls.Add(this.extendedLabel3, 1, 2);
            this.tableLayoutContent.Controls.Add(this.extendedLabel4, 1, 4);
            this.tableLayoutContent.Controls.Add(this.extendedLabel5, 1, 6);
            this.tableLayoutContent.Controls.Add(this.extendedLabel6, 1, 8);
            this.tableLayoutContent.Controls.Add(this.extendedLabel7, 1, 10);
            this.tableLayoutContent.Controls.Add(this.extendedLabel8, 1, 12);
            this.tableLayoutContent.Controls.Add(this.extendedLabel9, 1, 14);
            this.tableLayoutContent.Controls.Add(this.extendedLabel10, 1, 16);
            this.tableLayoutContent.Controls.Add(this.extendedLabel11, 1, 18);
            this.tableLayoutContent.Controls.Add(this.extendedTextBox1, 2, 0);
            this.tableLayoutContent.Controls.Add(this.extendedTextBox2, 2, 2);
            this.tableLayoutContent.Controls.Add(this.extendedTextBox4, 2, 6);
            this.tableLayoutContent.Controls.Add(this.extendedTextBox5, 2, 8);
            this.tableLayoutContent.Controls.Add(this.extendedTextBox6, 2, 10);
            this.tableLayoutContent.Controls.Add(this.extendedTextBox7, 2, 12);
            this.tableLayoutContent.Controls.Add(this.extendedTextBox8, 2, 14);
            this.tableLayoutContent.Controls.Add(this.extendedTextBox9, 2, 16);
            this.tableLayoutContent.Controls.Add(this.extendedTextBox10, 2, 18);
            this.tableLayoutContent.Controls.Add(this.extendedLabel13, 3, 2);
            this.tableLayoutContent.Controls.Add(this.extendedTextBox3, 2, 4);
            this.tableLayoutContent.Controls.Add(this.extendedLabel17, 3, 10);
            this.tableLayoutContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutContent.Location = new System.Drawing.Point(0, 50);
            this.tableLayoutContent.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutContent.Name = "tableLayoutContent";
            this.tableLayoutContent.RowCount = 22;
            this.tableLayoutContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutContent.Size = new System.Drawing.Size(658, 493);
            this.tableLayoutContent.TabIndex = 3;
            // 
            // extendedLabel21
            // 
            this.extendedLabel21.ForeColor = System.Drawing.Color.FromArgb(15, 15, 15);
            this.extendedLabel21.Location = new System.Drawing.Point(436, 297);
            this.extendedLabel21.Margin = new System.Windows.Forms.Padding(0);
            this.extendedLabel21.Name = "extendedLabel21";
            this.extendedLabel21.Size = new System.Drawing.Size(65, 23);
            this.extendedLabel21.TabIndex = 20;
            this.extendedLabel21.Text = "Tage";
            this.extendedLabel21.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Middle;
            // 
            // extendedLabel20
            // 
            this.extendedLabel20.ForeColor = System.Drawing.Color.FromArgb(15, 15, 15);
            this.extendedLabel20.Location = new System.Drawing.Point(436, 264);
            this.extendedLabel20.Margin = new System.Windows.Forms.Padding(0);
            this.extendedLabel20.Name = "extendedLabel20";
            this.extendedLabel20.Size = new System.Drawing.Size(65, 23);
            this.extendedLabel20.TabIndex = 20;
            this.extendedLabel20.Text = "Tage";
            this.extendedLabel20.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Middle;
            // 
            // extendedLabel19
            // 
            this.extendedLabel19.ForeColor = System.Drawing.Color.FromArgb(15, 15, 15);
            this.extendedLabel19.Location = new System.Drawing.Point(436, 231);
            this.extendedLabel19.Margin = new System.Windows.Forms.Padding(0);
            this.extendedLabel19.Name = "extendedLabel19";
            this.extendedLabel19.Size = new System.Drawing.Size(65, 23);
            this.extendedLabel19.TabIndex = 20;
            this.extendedLabel19.Text = "Tage";
            this.extendedLabel19.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Middle;
            // 
            // extendedLabel18
            // 
            this.extendedLabel18.ForeColor = System.Drawing.Color.FromArgb(15, 15, 15);
            this.extendedLabel18.Location = new System.Drawing.Point(436, 198);
            this.extendedLabel18.Margin = new System.Windows.Forms.Padding(0);
            this.extendedLabel18.Name = "extendedLabel18";
            this.extendedLabel18.Size = new System.Drawing.Size(65, 23);
            this.extendedLabel18.TabIndex = 20;
            this.extendedLabel18.Text = "Tage";
            this.extendedLabel18.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Middle;
            // 
            // extendedLabel16
            // 
            this.extendedLabel16.ForeColor = System.Drawing.Color.FromArgb(15, 15, 15);
            this.extendedLabel16.Location = new System.Drawing.Point(436, 132);
            this.extendedLabel16.Margin = new System.Windows.Forms.Padding(0);
            this.extendedLabel16.Name = "extendedLabel16";
            this.extendedLabel16.Size = new System.Drawing.Size(65, 23);
            this.extendedLabel16.TabIndex = 20;
            this.extendedLabel16.Text = "Tage";
            this.extendedLabel16.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Middle;
            // 
            // extendedLabel15
            // 
            this.extendedLabel15.ForeColor = System.Drawing.Color.FromArgb(15, 15, 15);
            this.extendedLabel15.Location = new System.Drawing.Point(436, 99);
            this.extendedLabel15.Margin = new System.Windows.Forms.Padding(0);
            this.extendedLabel15.Name = "extendedLabel15";
            this.extendedLabel15.Size = new System.Drawing.Size(65, 23);
            this.extendedLabel15.TabIndex = 20;
            this.extendedLabel15.Text = "Tage";
            this.extendedLabel15.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Middle;
            // 
            // extendedLabel14
            // 
            this.extendedLabel14.ForeColor = System.Drawing.Color.FromArgb(15, 15, 15);
            this.extendedLabel14.Location = new System.Drawing.Point(436, 66);
            this.extendedLabel14.Margin = new System.Windows.Forms.Padding(0);
            this.extendedLabel14.Name = "extendedLabel14";
            this.extendedLabel14.Size = new System.Drawing.Size(65, 23);
            this.extendedLabel14.TabIndex = 20;
            this.extendedLabel14.Text = "Tage";
            this.extendedLabel14.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Middle;
            // 
            // extendedLabel12
            // 
            this.extendedLabel12.ForeColor = System.Drawing.Color.FromArgb(15, 15, 15);
            this.extendedLabel12.Location = new System.Drawing.Point(436, 0);
            this.extendedLabel12.Margin = new System.Windows.Forms.Padding(0);
            this.extendedLabel12.Name = "extendedLabel12";
            this.extendedLabel12.Size = new System.Drawing.Size(65, 23);
            this.extendedLabel12.TabIndex = 19;
            this.extendedLabel12.Text = "Tage";
            this.extendedLabel12.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Middle;
            // 
            // extendedLabel2
            // 
            this.extendedLabel2.ForeColor = System.Drawing.Color.FromArgb(15, 15, 15);
            this.extendedLabel2.Location = new System.Drawing.Point(10, 0);
            this.extendedLabel2.Margin = new System.Windows.Forms.Padding(0);
            this.extendedLabel2.Name = "extendedLabel2";
            this.extendedLabel2.Size = new System.Drawing.Size(296, 23);
            this.extendedLabel2.TabIndex = 7;
            this.extendedLabel2.Text = "Arbeitsliste zeigt rückwirkend Dokumente der letzen ";
            this.extendedLabel2.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Middle;
            // 
            // extendedLabel3
            // 
            this.extendedLabel3.ForeColor = System.Drawing.Color.FromArgb(15, 15, 15);
            this.extendedLabel3.Location = new System.Drawing.Point(10, 33);
            this.extendedLabel3.Margin = new System.Windows.Forms.Padding(0);
            this.extendedLabel3.Name = "extendedLabel3";
            this.extendedLabel3.Size = new System.Drawing.Size(296, 23);
            this.extendedLabel3.TabIndex = 8;
            this.extendedLabel3.Text = "Erstelliste zeigt rückwirkend Dokumente der letzen ";
            this.extendedLabel3.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Middle;
            // 
            // extendedLabel4
            // 
            this.extendedLabel4.ForeColor = System.Drawing.Color.FromArgb(15, 15, 15);
            this.extendedLabel4.Location = new System.Drawing.Point(10, 66);
            this.extendedLabel4.Margin = new System.Windows.Forms.Padding(0);
            this.extendedLabel4.Name = "extendedLabel4";
            this.extendedLabel4.Size = new System.Drawing.Size(296, 23);
            this.extendedLabel4.TabIndex = 9;
            this.extendedLabel4.Text = "Frist 7 Tage zeigt Dokumente der nächsten ";
            this.extendedLabel4.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Middle;
            // 
            // extendedLabel5
            // 
            this.extendedLabel5.ForeColor = System.Drawing.Color.FromArgb(15, 15, 15);
            this.extendedLabel5.Location = new System.Drawing.Point(10, 99);
            this.extendedLabel5.Margin = new System.Windows.Forms.Padding(0);
            this.extendedLabel5.Name = "extendedLabel5";
            this.extendedLabel5.Size = new System.Drawing.Size(296, 23);
            this.extendedLabel5.TabIndex = 10;
            this.extendedLabel5.Text = "Frist 7 Tage Kanzlei zeigt Dokumente der nächsten ";
            this.extendedLabel5.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Middle;
            // 
            // extendedLabel6
            // 
            this.extendedLabel6.ForeColor = System.Drawing.Color.FromArgb(15, 15, 15);
            this.extendedLabel6.Location = new System.Drawing.Point(10, 132);
            this.extendedLabel6.Margin = new System.Windows.Forms.Padding(0);
            this.extendedLabel6.Name = "extendedLabel6";
            this.extendedLabel6.Size = new System.Drawing.Size(296, 23);
            this.extendedLabel6.TabIndex = 11;
            this.extendedLabel6.Text = "Frist wird mit ";
            this.extendedLabel6.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Middle;
            // 
            // extendedLabel7
            // 
            this.extendedLabel7.ForeColor = System.Drawing.Color.FromArgb(15, 15, 15);
            this.extendedLabel7.Location = new System.Drawing.Point(10, 165);
            this.extendedLabel7.Margin = new System.Windows.Forms.Padding(0);
            this.extendedLabel7.Name = "extendedLabel7";
            this.extendedLabel7.Size = new System.Drawing.Size(366, 23);
            this.extendedLabel7.TabIndex = 12;
            this.extendedLabel7.Text = "Postausgäng der letzten 7 Tage zeigt rückwirkend Dokumente der letzen ";
            this.extendedLabel7.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Middle;
            // 
            // extendedLabel8
            // 
            this.extendedLabel8.ForeColor = System.Drawing.Color.FromArgb(15, 15, 15);
            this.extendedLabel8.Location = new System.Drawing.Point(10, 198);
            this.extendedLabel8.Margin = new System.Windows.Forms.Padding(0);
            this.extendedLabel8.Name = "extendedLabel8";
            this.extendedLabel8.Size = new System.Drawing.Size(366, 23);
            this.extendedLabel8.TabIndex = 13;
            this.extendedLabel8.Text = "Posteingäng der letzten 7 Tage zeigt rückwirkend Dokumente der letzen ";
            this.extendedLabel8.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Middle;
            // 
            // extendedLabel9
            // 
            this.extendedLabel9.ForeColor = System.Drawing.Color.FromArgb(15, 15, 15);
            this.extendedLabel9.Location = new System.Drawing.Point(10, 231);
            this.extendedLabel9.Margin = new System.Windows.Forms.Padding(0);
            this.extendedLabel9.Name = "extendedLabel9";
            this.extendedLabel9.Size = new System.Drawing.Size(366, 23);
            this.extendedLabel9.TabIndex = 14;
            this.extendedLabel9.Text = "WV 7 Tage zeigt Dokumente der nächsten ";
            this.extendedLabel9.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Middle;
            // 
            // extendedLabel10
            // 
            this.extendedLabel10.ForeColor = System.Drawing.Color.FromArgb(15, 15, 15);
            this.extendedLabel10.Location = new System.Drawing.Point(10, 264);
            this.extendedLabel10.Margin = new System.Windows.Forms.Padding(0);
            this.extendedLabel10.Name = "extendedLabel10";
            this.extendedLabel10.Size = new System.Drawing.Size(366, 23);
            this.extendedLabel10.TabIndex = 15;
            this.extendedLabel10.Text = "WV 7 Tage Kanzlei zeigt Dokumente der nächsten ";
            this.extendedLabel10.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Middle;
            // 
            // extendedLabel11
            // 
            this.extendedLabel11.ForeColor = System.Drawing.Color.FromArgb(15, 15, 15);
            this.extendedLabel11.Location = new System.Drawing.Point(10, 297);
            this.extendedLabel11.Margin = new System.Windows.Forms.Padding(0);
            this.extendedLabel11.Name = "extendedLabel11";
            this.extendedLabel11.Size = new System.Drawing.Size(366, 23);
            this.extendedLabel11.TabIndex = 16;
            this.extendedLabel11.Text = "Wiedervorlage wird mit ";
            this.extendedLabel11.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Middle;
            // 
            // extendedTextBox1
            // 
            this.extendedTextBox1.CaptionAlign = Torderel.Framework.Windows.Controls.CaptionAlignment.Left;
            this.extendedTextBox1.Location = new System.Drawing.Point(376, 0);
            this.extendedTextBox1.Margin = new System.Windows.Forms.Padding(0);
            this.extendedTextBox1.Name = "extendedTextBox1";
            this.extendedTextBox1.Size = new System.Drawing.Size(50, 22);
            this.extendedTextBox1.TabIndex = 1;
            // 
            // extendedTextBox2
            // 
            this.extendedTextBox2.CaptionAlign = Torderel.Framework.Windows.Controls.CaptionAlignment.Left;
            this.extendedTextBox2.Location = new System.Drawing.Point(376, 33);
            this.extendedTextBox2.Margin = new System.Windows.Forms.Padding(0);
            this.extendedTextBox2.Name = "extendedTextBox2";
            this.extendedTextBox2.Size = new System.Drawing.Size(50, 22);
            this.extendedTextBox2.TabIndex = 2;
            // 
            // extendedTextBox4
            // 
            this.extendedTextBox4.CaptionAlign = Torderel.Framework.Windows.Controls.CaptionAlignment.Left;
            this.extendedTextBox4.Location = new System.Drawing.Point(376, 99);
            this.extendedTextBox4.Margin = new System.Windows.Forms.Padding(0);
            this.extendedTextBox4.Name = "extendedTextBox4";
            this.extendedTextBox4.Size = new System.Drawing.Size(50, 22);
            this.extendedTextBox4.TabIndex = 4;
            // 
            // extendedTextBox5
            // 
            this.extendedTextBox5.CaptionAlign = Torderel.Framework.Windows.Controls.CaptionAlignment.Left;
            this.extendedTextBox5.Location = new System.Drawing.Point(376, 132);
            this.extendedTextBox5.Margin = new System.Windows.Forms.Padding(0);
            this.extendedTextBox5.Name = "extendedTextBox5";
            this.extendedTextBox5.Size = new System.Drawing.Size(50, 22);
            this.extendedTextBox5.TabIndex = 5;
            // 
            // extendedTextBox6
            // 
            this.extendedTextBox6.CaptionAlign = Torderel.Framework.Windows.Controls.CaptionAlignment.Left;
            this.extendedTextBox6.Location = new System.Drawing.Point(376, 165);
            this.extendedTextBox6.Margin = new System.Windows.Forms.Padding(0);
            this.extendedTextBox6.Name = "extendedTextBox6";
            this.extendedTextBox6.Size = new System.Drawing.Size(50, 22);
            this.extendedTextBox6.TabIndex = 6;
            // 
            // extendedTextBox7
            // 
            this.extendedTextBox7.CaptionAlign = Torderel.Framework.Windows.Controls.CaptionAlignment.Left;
            this.extendedTextBox7.Location = new System.Drawing.Point(376, 198);
            this.extendedTextBox7.Margin = new System.Windows.Forms.Padding(0);
            this.extendedTextBox7.Name = "extendedTextBox7";
            this.extendedTextBox7.Size = new System.Drawing.Size(50, 22);
            this.extendedTextBox7.TabIndex = 7;
            // 
            // extendedTextBox8
            // 
            this.extendedTextBox8.CaptionAlign = Torderel.Framework.Windows.Controls.CaptionAlignment.Left;
            this.extendedTextBox8.Location = new System.Drawing.Point(376, 231);
            this.extendedTextBox8.Margin = new System.Windows.Forms.Padding(0);
            this.extendedTextBox8.Name = "extendedTextBox8";
            this.extendedTextBox8.Size = new System.Drawing.Size(50, 22);
            this.extendedTextBox8.TabIndex = 8;
            // 
            // extendedTextBox9
            // 
            this.extendedTextBox9.CaptionAlign = Torderel.Framework.Windows.Controls.CaptionAlignment.Left;
            this.extendedTextBox9.Location = new System.Drawing.Point(376, 264);
            this.extendedTextBox9.Margin = new System.Windows.Forms.Padding(0);
            this.extendedTextBox9.Name = "extendedTextBox9";
            this.extendedTextBox9.Size = new System.Drawing.Size(50, 22);
            this.extendedTextBox9.TabIndex = 9;
            // 
            // extendedTextBox10
            // 
            this.extendedTextBox10.CaptionAlign = Torderel.Framework.Windows.Controls.CaptionAlignment.Left;
            this.extendedTextBox10.Location = new System.Drawing.Point(376, 297);
            this.extendedTextBox10.Margin = new System.Windows.Forms.Padding(0);
            this.extendedTextBox10.Name = "extendedTextBox10";
            this.extendedTextBox10.Size = new System.Drawing.Size(50, 22);
            this.extendedTextBox10.TabIndex = 10;
            // 
            // extendedLabel13
            // 
            this.extendedLabel13.ForeColor = System.Drawing.Color.FromArgb(15, 15, 15);
            this.extendedLabel13.Location = new System.Drawing.Point(436, 33);
            this.extendedLabel13.Margin = new System.Windows.Forms.Padding(0);
            this.extendedLabel13.Name = "extendedLabel13";
            this.extendedLabel13.Size = new System.Drawing.Size(65, 23);
            this.extendedLabel13.TabIndex = 20;
            this.extendedLabel13.Text = "Tage";
            this.extendedLabel13.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Middle;
            // 
            // extendedTextBox3
            // 
            this.extendedTextBox3.CaptionAlign = Torderel.Framework.Windows.Controls.CaptionAlignment.Left;
            this.extendedTextBox3.Location = new System.Drawing.Point(376, 66);
            this.extendedTextBox3.Margin = new System.Windows.Forms.Padding(0);
            this.extendedTextBox3.Name = "extendedTextBox3";
            this.extendedTextBox3.Size = new System.Drawing.Size(50, 22);
            this.extendedTextBox3.TabIndex = 3;
            // 
            // extendedLabel17
            // 
            this.extendedLabel17.ForeColor = System.Drawing.Color.FromArgb(15, 15, 15);
            this.extendedLabel17.Location = new System.Drawing.Point(436, 165);
            this.extendedLabel17.Margin = new System.Windows.Forms.Padding(0);
            this.extendedLabel17.Name = "extendedLabel17";
            this.extendedLabel17.Size = new System.Drawing.Size(65, 23);
            this.extendedLabel17.TabIndex = 20;
            this.extendedLabel17.Text = "Tage";
            this.extendedLabel17.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Middle;
            // 
            // MakroeinstellungenView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(243, 242, 239);
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.tableLayoutPanelMain);
            this.Name = "MakroeinstellungenView";
            this.Size = new System.Drawing.Size(658, 543);
            this.tableLayoutPanelMain.ResumeLayout(false);
            this.tableLayoutContent.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private Torderel.Framework.Windows.Controls.ExtendedLabel extendedLabel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelMain;
        private System.Windows.Forms.TableLayoutPanel tableLayoutContent;
        private Torderel.Framework.Windows.Controls.ExtendedLabel extendedLabel12;
        private Torderel.Framework.Windows.Controls.ExtendedLabel extendedLabel2;
        private Torderel.Framework.Windows.Controls.ExtendedLabel extendedLabel3;
        private Torderel.Framework.Windows.Controls.ExtendedLabel extendedLabel4;
        private Torderel.Framework.Windows.Controls.ExtendedLabel extendedLabel5;
        private Torderel.Framework.Windows.Controls.ExtendedLabel extendedLabel6;
        private Torderel.Framework.Windows.Controls.ExtendedLabel extendedLabel7;
        private Torderel.Framework.Windows.Controls.ExtendedLabel extendedLabel8;
        private Torderel.Framework.Windows.Controls.ExtendedLabel extendedLabel9;
        private Torderel.Framework.Windows.Controls.ExtendedLabel extendedLabel10;
        private Torderel.Framework.Windows.Controls.ExtendedLabel extendedLabel11;
        private Torderel.Framework.Windows.Controls.ExtendedTextBox extendedTextBox1;
        private Torderel.Framework.Windows.Controls.ExtendedTextBox extendedTextBox2;
        private Torderel.Framework.Windows.Controls.ExtendedTextBox extendedTextBox3;
        private Torderel.Framework.Windows.Controls.ExtendedTextBox extendedTextBox4;
        private Torderel.Framework.Windows.Controls.ExtendedTextBox extendedTextBox5;
        private Torderel.Framework.Windows.Controls.ExtendedTextBox extendedTextBox6;
        private Torderel.Framework.Windows.Controls.ExtendedTextBox extendedTextBox7;
        private Torderel.Framework.Windows.Controls.ExtendedTextBox extendedTextBox8;
        private Torderel.Framework.Windows.Controls.ExtendedTextBox extendedTextBox9;
        private Torderel.Framework.Windows.Controls.ExtendedTextBox extendedTextBox10;
        private Torderel.Framework.Windows.Controls.ExtendedLabel extendedLabel21;
        private Torderel.Framework.Windows.Controls.ExtendedLabel extendedLabel20;
        private Torderel.Framework.Windows.Controls.ExtendedLabel extendedLabel19;
        private Torderel.Framework.Windows.Controls.ExtendedLabel extendedLabel18;
        private Torderel.Framework.Windows.Controls.ExtendedLabel extendedLabel16;
        private Torderel.Framework.Windows.Controls.ExtendedLabel extendedLabel15;
        private Torderel.Framework.Windows.Controls.ExtendedLabel extendedLabel14;
        private Torderel.Framework.Windows.Controls.ExtendedLabel extendedLabel13;
        private Torderel.Framework.Windows.Controls.ExtendedLabel extendedLabel17;
    }
}
