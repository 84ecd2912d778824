/*
 * A Windows Forms window that asks the dynamic service for two related tables limited to a numeric
 * range, then shows them as one parent/child grid. On load it fills the range boxes from the
 * defaults 1 and 10 and calls getRecords. The Call Service button parses the boxes into iLowRange
 * and iHighRange, disposes the previous DataSet and calls getRecords again. getRecords chooses the
 * request strings from the combo text and calls the proxy. It passes each returned XmlElement to
 * processTempTable, which reads the first element as a schema and the second as data, then sets
 * keys and a DataRelation and binds the grid. Failures go to handleServiceException, which reads
 * the message out of a SOAP fault's detail through parseSoapException.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using System.Net;
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Data;
using ServiceDynamic.DynSrvc;

namespace ServiceDynamic
{
    /// <summary>
    /// Main form that calls the dynamic service and shows the returned tables.
    /// </summary>
    public class MainForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// A new DataSet is created on each successful table selection in getRecords;
        /// processTempTable loads into whichever instance is current, so it must be allocated
        /// before that call.
        /// </summary>
        internal System.Data.DataSet dsDynamic;
        /// <summary>
        /// Scratch text for message boxes, shared and overwritten by every handler.
        /// </summary>
        internal string dspMsg, dspCaption;
        internal System.Windows.Forms.MessageBoxButtons dspButton;
        internal System.Windows.Forms.DialogResult resultDlog;
        
        internal System.Windows.Forms.DataGrid dataGridDyn;
        internal System.Windows.Forms.Button buttonDone;
        internal System.Windows.Forms.Label labelLowRange;
        internal System.Windows.Forms.Label labelHighRange;
        internal System.Windows.Forms.GroupBox Range;
        internal System.Windows.Forms.TextBox textBoxLowRange;
        internal System.Windows.Forms.TextBox textBoxHighRange;
        internal System.Windows.Forms.ComboBox comboBoxSelTables;
        internal System.Windows.Forms.GroupBox groupBoxSelTables;
        internal System.Windows.Forms.Label label1;
        
        internal System.Windows.Forms.Label label2;
        internal System.Windows.Forms.StatusBar statusBarMain;
        internal System.Windows.Forms.StatusBarPanel statusBarPanelCount;
        internal System.Windows.Forms.StatusBarPanel statusBarPanelConnect;
        internal System.Windows.Forms.StatusBarPanel statusBarPanelStatus;
        internal System.Windows.Forms.Button buttonCallSrvc;
		
		/// <summary>
		/// The defaults used for the first fetch on load; only buttonCallSrvc_Click replaces them
		/// with parsed values.
		/// </summary>
		internal int iLowRange = 1;
		internal int iHighRange = 10;
       /// <summary>
       /// Required designer variable.
       /// </summary>
       internal System.ComponentModel.Container components = null;

       public MainForm()
       {
          //
          // Required for Windows Form Designer support
          //
          InitializeComponent();

          System.Windows.Forms.Application.EnableVisualStyles();
          System.Windows.Forms.Application.DoEvents();
       }	
	
       /// <summary>
       /// Clean up any resources being used.
       /// </summary>
       protected override void Dispose(bool disposing)
       {
          if (disposing)
          {
             if (components != null)
             {
                components.Dispose();
             }
          }
          base.Dispose(disposing);
        }
		
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MainForm));
			this.buttonDone = new System.Windows.Forms.Button();
			this.labelLowRange = new System.Windows.Forms.Label();
			this.textBoxLowRange = new System.Windows.Forms.TextBox();
			this.labelHighRange = new System.Windows.Forms.Label();
			this.textBoxHighRange = new System.Windows.Forms.TextBox();
			this.Range = new System.Windows.Forms.GroupBox();
			this.buttonCallSrvc = new System.Windows.Forms.Button();
			this.comboBoxSelTables = new System.Windows.Forms.ComboBox();
			this.groupBoxSelTables = new System.Windows.Forms.GroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.dataGridDyn = new System.Windows.Forms.DataGrid();
			this.label2 = new System.Windows.Forms.Label();
			this.statusBarMain = new System.Windows.Forms.StatusBar();
			this.statusBarPanelCount = new System.Windows.Forms.StatusBarPanel();
			this.statusBarPanelConnect = new System.Windows.Forms.StatusBarPanel();
			this.statusBarPanelStatus = new System.Windows.Forms.StatusBarPanel();
			((System.ComponentModel.ISupportInitialize)(this.dataGridDyn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanelCount)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanelConnect)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanelStatus)).BeginInit();
			this.SuspendLayout();
			// 
			// buttonDone
			// 
			this.buttonDone.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonDone.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Regular | System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.buttonDone.Location = new System.Drawing.Point(504, 360);
			this.buttonDone.Name = "buttonDone";
			this.buttonDone.Size = new System.Drawing.Size(100, 32);
			this.buttonDone.TabIndex = 24;
			this.buttonDone.Text = "Done";
			this.buttonDone.Click += new System.EventHandler(this.buttonDone_Click);
			// 
			// labelLowRange
			// 
			this.labelLowRange.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.labelLowRange.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Regular | System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.labelLowRange.Location = new System.Drawing.Point(344, 280);
			this.labelLowRange.Name = "labelLowRange";
			this.labelLowRange.Size = new System.Drawing.Size(72, 32);
			this.labelLowRange.TabIndex = 30;
			this.labelLowRange.Text = "From";
			this.labelLowRange.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// textBoxLowRange
			// 
			this.textBoxLowRange.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.textBoxLowRange.BackColor = System.Drawing.Color.White;
			this.textBoxLowRange.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Regular | System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.textBoxLowRange.Location = new System.Drawing.Point(424, 280);
			this.textBoxLowRange.Name = "textBoxLowRange";
			this.textBoxLowRange.Size = new System.Drawing.Size(104, 30);
			this.textBoxLowRange.TabIndex = 31;
			this.textBoxLowRange.Text = "";
			this.textBoxLowRange.WordWrap = false;
			this.textBoxLowRange.MouseLeave += new System.EventHandler(this.textBoxLowRange_MouseLeave);
			// 
			// labelHighRange
			// 
			this.labelHighRange.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.labelHighRange.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Regular | System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.labelHighRange.Location = new System.Drawing.Point(352, 312);
			this.labelHighRange.Name = "labelHighRange";
			this.labelHighRange.Size = new System.Drawing.Size(64, 32);
			this.labelHighRange.TabIndex = 32;
			this.labelHighRange.Text = "To";
			this.labelHighRange.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// textBoxHighRange
			// 
			this.textBoxHighRange.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.textBoxHighRange.BackColor = System.Drawing.Color.White;
			this.textBoxHighRange.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Regular | System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.textBoxHighRange.Location = new System.Drawing.Point(424, 312);
			this.textBoxHighRange.Name = "textBoxHighRange";
			this.textBoxHighRange.Size = new System.Drawing.Size(104, 30);
			this.textBoxHighRange.TabIndex = 33;
			this.textBoxHighRange.Text = "";
			this.textBoxHighRange.WordWrap = false;
			this.textBoxHighRange.MouseLeave += new System.EventHandler(this.textBoxLowRange_MouseLeave);
			// 
			// Range
			// 
			this.Range.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.Range.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Regular | System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.Range.Location = new System.Drawing.Point(336, 248);
			this.Range.Name = "Range";
			this.Range.Size = new System.Drawing.Size(200, 104);
			this.Range.TabIndex = 34;
			this.Range.TabStop = false;
			this.Range.Text = "Select Range";
			// 
			// buttonCallSrvc
			// 
			this.buttonCallSrvc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonCallSrvc.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Regular | System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.buttonCallSrvc.Location = new System.Drawing.Point(336, 360);
			this.buttonCallSrvc.Name = "buttonCallSrvc";
			this.buttonCallSrvc.Size = new System.Drawing.Size(160, 32);
			this.buttonCallSrvc.TabIndex = 35;
			this.buttonCallSrvc.Text = "Call Service";
			this.buttonCallSrvc.Click += new System.EventHandler(this.buttonCallSrvc_Click);
			// 
			// comboBoxSelTables
			// 
			this.comboBoxSelTables.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.comboBoxSelTables.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Regular | System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.comboBoxSelTables.Items.AddRange(new object[] {
																   "Customer / Order",
																   "Order / OrderLine"});
			this.comboBoxSelTables.Location = new System.Drawing.Point(16, 272);
			this.comboBoxSelTables.Name = "comboBoxSelTables";
			this.comboBoxSelTables.Size = new System.Drawing.Size(240, 33);
			this.comboBoxSelTables.TabIndex = 36;
			this.comboBoxSelTables.Text = "Customer / Order";
			// 
			// groupBoxSelTables
			// 
			this.groupBoxSelTables.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.groupBoxSelTables.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Regular | System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.groupBoxSelTables.Location = new System.Drawing.Point(8, 248);
			this.groupBoxSelTables.Name = "groupBoxSelTables";
			this.groupBoxSelTables.Size = new System.Drawing.Size(264, 64);
			this.groupBoxSelTables.TabIndex = 35;
			this.groupBoxSelTables.TabStop = false;
			this.groupBoxSelTables.Text = "Select Tables";
			// 
			// label1
			// 
			this.label1.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.label1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(128)), ((System.Byte)(255)), ((System.Byte)(128)));
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Regular | System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.label1.Location = new System.Drawing.Point(8, 352);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(312, 24);
			this.label1.TabIndex = 39;
			this.label1.Text = "Returning dynamic temp-tables";
			// 
			// dataGridDyn
			// 
			this.dataGridDyn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.dataGridDyn.DataMember = "";
			this.dataGridDyn.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Regular | System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.dataGridDyn.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGridDyn.Location = new System.Drawing.Point(8, 16);
			this.dataGridDyn.Name = "dataGridDyn";
			this.dataGridDyn.Size = new System.Drawing.Size(600, 224);
			this.dataGridDyn.TabIndex = 40;
			// 
			// label2
			// 
			this.label2.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.label2.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(128)), ((System.Byte)(255)), ((System.Byte)(128)));
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Regular | System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.label2.Location = new System.Drawing.Point(8, 328);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(312, 24);
			this.label2.TabIndex = 41;
			this.label2.Text = "Using dynamic 4GL";
			// 
			// statusBarMain
			// 
			this.statusBarMain.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Regular | System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.statusBarMain.Location = new System.Drawing.Point(0, 399);
			this.statusBarMain.Name = "statusBarMain";
			this.statusBarMain.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
																							  this.statusBarPanelCount,
																							  this.statusBarPanelConnect,
																							  this.statusBarPanelStatus});
			this.statusBarMain.ShowPanels = true;
			this.statusBarMain.Size = new System.Drawing.Size(616, 22);
			this.statusBarMain.TabIndex = 43;
			// 
			// statusBarPanelCount
			// 
			this.statusBarPanelCount.Width = 75;
			// 
			// statusBarPanelConnect
			// 
			this.statusBarPanelConnect.Alignment = System.Windows.Forms.HorizontalAlignment.Right;
			this.statusBarPanelConnect.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
			this.statusBarPanelConnect.MinWidth = 80;
			this.statusBarPanelConnect.ToolTipText = "Connection stuff is in here";
			this.statusBarPanelConnect.Width = 501;
			// 
			// statusBarPanelStatus
			// 
			this.statusBarPanelStatus.BorderStyle = System.Windows.Forms.StatusBarPanelBorderStyle.Raised;
			this.statusBarPanelStatus.Icon = ((System.Drawing.Icon)(resources.GetObject("statusBarPanelStatus.Icon")));
			this.statusBarPanelStatus.MinWidth = 24;
			this.statusBarPanelStatus.Width = 24;
			// 
			// MainForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(616, 421);
			this.Controls.Add(this.statusBarMain);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.dataGridDyn);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.comboBoxSelTables);
			this.Controls.Add(this.buttonCallSrvc);
			this.Controls.Add(this.labelHighRange);
			this.Controls.Add(this.textBoxHighRange);
			this.Controls.Add(this.labelLowRange);
			this.Controls.Add(this.textBoxLowRange);
			this.Controls.Add(this.buttonDone);
			this.Controls.Add(this.Range);
			this.Controls.Add(this.groupBoxSelTables);
			this.Name = "MainForm";
			this.Text = "Exchange - Example of Calling a Service";
			this.Load += new System.EventHandler(this.MainForm_Load);
			((System.ComponentModel.ISupportInitialize)(this.dataGridDyn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanelCount)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanelConnect)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanelStatus)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		//*********** C#  ***************************************************************************
		[STAThread]
		static void Main() 
		{
			// Runs the message loop on this STA thread until the form closes.
			System.Windows.Forms.Application.Run(new MainForm());
		}

		private void buttonDone_Click(object sender, System.EventArgs e) {
			// Disposing the main form destroys its window, which ends the Application.Run loop
			// started in Main.
			Dispose();
		} //end buttonDone_Click
		
		private void buttonCallSrvc_Click(object sender, System.EventArgs e) {
            try {
                // Parse throws on empty, non-numeric or out-of-range text. The low value is
                // assigned first, so with boxes "5" and "x", iLowRange becomes 5 while iHighRange
                // keeps its old value, and the method returns without fetching.
                iLowRange = Int32.Parse(textBoxLowRange.Text);
                iHighRange = Int32.Parse(textBoxHighRange.Text);
            }
            catch (Exception except) {
                dspMsg = "The following exception occured: " + '\n' + '\r' + except.Message;
                dspCaption = "Error detected";
                dspButton = MessageBoxButtons.OK;
                resultDlog = MessageBox.Show(this, dspMsg, dspCaption, dspButton, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                return;
            }
  		//check and delete if this is a repeated call dataset	
            try {
                // Releases the previous DataSet before getRecords allocates a new one; a failure
                // here is only reported, and the fetch still goes ahead.
                dsDynamic.Dispose();
            }
            catch (Exception except) {
                dspMsg = "The following exception occured: " + '\n' + '\r' + except.Message;
                dspCaption = "Error detected";
                dspButton = MessageBoxButtons.OK;
                resultDlog = MessageBox.Show(this, dspMsg, dspCaption, dspButton, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
            }
		//retrieve data from the service
            getRecords();
		} //end buttonCallSrvc_Click

		private void textBoxLowRange_MouseLeave(object sender, System.EventArgs e) {
			// These locals shadow the fields, so this handler only corrects the text boxes. It is
			// also wired to the high box, and the fields change only when Call Service is clicked.
			int iLowRange = 1;
			int iHighRange = 0;
			try  {
				if (textBoxLowRange.Text != "") iLowRange = Int32.Parse(textBoxLowRange.Text);
					// This check runs whether or not the low box was parsed; for example, "0"
					// becomes 1 and the box shows "1".
					if (iLowRange < 1) {
						iLowRange =1;
						textBoxLowRange.Text = "1";
					}
				if (textBoxHighRange.Text != "") iHighRange = Int32.Parse(textBoxHighRange.Text);
					// An empty high box counts as 0, so it always receives the low text; with low
					// "7" and high "3", the high box becomes "7", which keeps the range from being
					// inverted.
					if (iLowRange > iHighRange) textBoxHighRange.Text = textBoxLowRange.Text;
			}
			catch (Exception except) {
                dspMsg = "The following exception occured: " + '\n' + '\r' + except.Message;
                dspCaption = "Error detected";
                dspButton = MessageBoxButtons.OK;
                resultDlog = MessageBox.Show(this, dspMsg, dspCaption, dspButton, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
            }
		} //end textBoxLowRange_MouseLeave

		private void MainForm_Load(object sender, System.EventArgs e) {
			// initialize field contents	
			textBoxLowRange.Text = iLowRange.ToString();
			textBoxHighRange.Text = iHighRange.ToString();

			// indicate not connected
			statusBarPanelConnect.Text = "";
			statusBarPanelStatus.Icon = Utility.stopngo.Wait();
			textBoxLowRange.Text = iLowRange.ToString();
			dataGridDyn.ReadOnly = true;
			// The first fetch uses the default range 1 to 10 and whatever table pair the combo
			// shows.
			getRecords();
			
		} //end MainForm_Load
		
		//*********** end C#  ************************************************************************
        public void getRecords() {
            XmlElement hXmlTableOne, hXmlTableTwo;
            String pcParent, pcChild, pcSources, pcKeys, pcRelations;
            String pcRelOne, pcRelTwo;
            String pcParTT, pcRelName, pcChildTT;


            //setup the selection and necessary informtion depending on what dataset we want
            if (comboBoxSelTables.Text == "Customer / Order") {
                // Dataset: Customer / Order
                // This dataset is based on 2 temp-tables (customer and order).
                pcParent = "CustNum";
                pcChild = "OrderNum";
                // Comma lists sent to the service, holding source tables, key fields and the
                // related field.
                pcSources = "Customer,Order";
                pcKeys = "CustNum,OrderNum";
                pcRelations = "CustNum,CustNum";
                dataGridDyn.CaptionText = "Customer / Order";
                // These names are given to the loaded DataTables and to the relation, and later
                // lookups index dsDynamic.Tables by them.
                pcParTT = "Customers";
                pcChildTT = "Orders";
                pcRelName = "Orders";
            } else if (comboBoxSelTables.Text == "Order / OrderLine") {
                // Dataset: Order / OrderLines
                // This dataset is based on 2 temp-tables (order and orderline).
                pcParent = "OrderNum";
                // A composite child key; it is split later into a two-column primary key on
                // OrderNum and LineNum.
                pcChild = "OrderNum,LineNum";
                pcSources = "Order,OrderLine";
                pcKeys = "OrderNum,LineNum";
                pcRelations = "OrderNum,OrderNum";
                dataGridDyn.CaptionText = "Order / OrderLine";
                pcParTT = "Orders";
                pcChildTT = "OrdersLines";
                pcRelName = "Order Lines";
            }
            else return;  //no selection

			//Allocate dataset
			dsDynamic = new DataSet();

			//Get Records into datagrid
			try {
				// Any other combo text returns before this point, leaving dsDynamic unchanged.
				DynSrvcService dynService = new DynSrvcService();
				statusBarPanelConnect.Text = "Connected: " + dynService.Url;
				statusBarPanelStatus.Icon = Utility.stopngo.Go();
				textBoxLowRange.Text = iLowRange.ToString();

				// The call is synchronous, so the UI thread blocks until the response arrives or
				// an exception is thrown; the range goes out as piGE and piLE.
				dynService.DynRelatedTables(
					pcSources,
					pcKeys,
					pcRelations,
					iLowRange,
					iHighRange,
					out hXmlTableOne,
					out hXmlTableTwo,
					out pcRelOne,
					out pcRelTwo);

				statusBarPanelConnect.Text = "";
				statusBarPanelStatus.Icon = Utility.stopngo.Stop();
				textBoxLowRange.Text = iLowRange.ToString();
                // The order matters because processTempTable renames Tables[tableNum]: the parent
                // must load first to become index 0, and the child second to become index 1.
                processTempTable(0, pcParTT, hXmlTableOne);
                processTempTable(1, pcChildTT, hXmlTableTwo);

                DataColumn[] keyColumn = new DataColumn[1];
                // The parent key is the single column named by pcParent.
                keyColumn[0] = dsDynamic.Tables[pcParTT].Columns[pcParent];
                
				dsDynamic.Tables[pcParTT].PrimaryKey = keyColumn;
                // Set primary keys on temp-tables
                string[] childKeys = pcChild.Split(',');
                // The key array is sized to the split list, so the Order / OrderLine pair gets two
                // key columns.
                keyColumn = new DataColumn[childKeys.Length];
				for (int i = 0; i < childKeys.Length; i++) keyColumn[i] = dsDynamic.Tables[pcChildTT].Columns[childKeys[i]];
				dsDynamic.Tables[pcChildTT].PrimaryKey = keyColumn;
				// Create relations
				DataRelation drel1 = new DataRelation(pcRelName,
														 dsDynamic.Tables[pcParTT].Columns[pcRelOne],
														 dsDynamic.Tables[pcChildTT].Columns[pcRelTwo]);
				// The relation uses the column names the service returned in pcRelOne and
				// pcRelTwo. Add throws if a column is missing, and the exception lands in the
				// catch below.
				dsDynamic.Relations.Add(drel1);

				// The grid binds to the parent table; child rows are reached through the relation
				// added above.
				dataGridDyn.SetDataBinding(dsDynamic,pcParTT);
				// Check if we got any rows back				
				if (dsDynamic.Tables[pcParTT].Rows.Count == 0) {
					// This is checked after binding, so the grid already shows the empty parent
					// table when the message appears.
					dspMsg = "No rows match the selected range.";
					dspCaption = "No data found matching selection";
					dspButton = MessageBoxButtons.OK;
					resultDlog = MessageBox.Show(this, dspMsg, dspCaption, dspButton, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
				}
				statusBarPanelConnect.Text = "";
				statusBarPanelStatus.Icon = Utility.stopngo.Wait();
				textBoxLowRange.Text = iLowRange.ToString();
			}
			catch (Exception except) {
				// Catches failures from the proxy call, the XML loading and the key or relation
				// setup alike.
				statusBarPanelConnect.Text = "";
				statusBarPanelStatus.Icon = Utility.stopngo.Stop();
				textBoxLowRange.Text = iLowRange.ToString();
				//handle differently depending on the type of exception
				handleServiceException( except ); 
				statusBarPanelConnect.Text = "";
				statusBarPanelStatus.Icon = Utility.stopngo.Wait();
				textBoxLowRange.Text = iLowRange.ToString();
			}
		} //end getRecords

        /// <summary>
        /// Takes the first two element children of dynttOut as schema and data, skipping text and
        /// other non-element nodes. A third element triggers a message box, but the loop continues
        /// and that element is ignored.
        /// </summary>
        public void processTempTable(int tableNum,string ttableName, XmlElement dynttOut) {

            XmlNode xmlRes;
            XmlNode schemaNode = null;
            XmlNode attribNode = null;

            for (int i = 0; i < dynttOut.ChildNodes.Count; i++) {
                xmlRes = dynttOut.ChildNodes[i];
                if (xmlRes.NodeType == XmlNodeType.Element) {
                    if (schemaNode == null) schemaNode = xmlRes;
                    else if (attribNode == null) attribNode = xmlRes;
                    else { dspMsg = "too many elements, something is wrong"; dspCaption = "Error"; dspButton = MessageBoxButtons.OK;
                        resultDlog = MessageBox.Show( this, dspMsg, dspCaption, dspButton, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign );
                           }
                }


            }

				XmlNodeReader hSchemaNr = new XmlNodeReader(schemaNode);
				XmlNodeReader hTtDataNr = new XmlNodeReader(attribNode);

				// ReadXmlSchema adds the table definitions to dsDynamic, and ReadXml then loads
				// rows into them.
				dsDynamic.ReadXmlSchema(hSchemaNr);
				dsDynamic.ReadXml(hTtDataNr);
				// Relies on the order in which tables appear in dsDynamic, which is index 0 after
				// the first call and index 1 after the second.
				dsDynamic.Tables[tableNum].TableName = ttableName;
        }

        public void handleServiceException(Exception e ) {
            // Compares exact types, so a subclass of either exception type falls through to the
            // generic branch.
            if (e.GetType() == typeof(System.Net.WebException)) {
                dspMsg = "The following exception occured: " + '\n' + '\r' + e.Message;
                dspCaption = "Communications Error";
                dspButton = MessageBoxButtons.OK;
                resultDlog = MessageBox.Show( this, dspMsg, dspCaption, dspButton, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign );
            }
            else if (e.GetType() == typeof(System.Web.Services.Protocols.SoapException)) {
                System.Web.Services.Protocols.SoapException se = (System.Web.Services.Protocols.SoapException)e;
                string reqId;
                // Returns null if the detail has no FaultDetail or errorMessage; the request id is
                // not used here.
                dspMsg = parseSoapException(se.Detail, out reqId);
                dspCaption = "Soap Message";
                dspButton = MessageBoxButtons.OK;
                resultDlog = MessageBox.Show( this, dspMsg, dspCaption, dspButton, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign );
            }
            else {
                dspMsg = "The following exception occured: " + '\n' + '\r' + e.Message;
                dspCaption = "Unhandled Exception";
                dspButton = MessageBoxButtons.OK;
                resultDlog = MessageBox.Show( this, dspMsg, dspCaption, dspButton, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign );
            }
        }

		//This function only iterates over child nodes directly.  The proposed
		// XML schema of the detail section is usually:
		//
		//    <detail>
		//       <FaultDetail xmlns="urn:somethingORother">
		//            <requestID>...</requestID>
		//            <errorMessage>...</errorMessage>
		//        </FaultDetail>
		//    </detail> 
		//
		// and we want to get to requestID and errorMessage, this is what they are for:
		// The strings are returned by reference and can be used outside of the
		//   function on return.
		public string parseSoapException( XmlNode node, out string reqId ) {
			string errorMessage;
			XmlElement hRequestElement = null;
			XmlElement hMessageElement = null;
			
			errorMessage = null;
			reqId = null;
			// A null detail gives a null message and a null request id.
			if (node == null) return errorMessage;
			foreach(XmlNode nodeDetail in
			node.ChildNodes) {
				// If the child node is a FaultDetail, get it's child nodes for
				//requestID and errorMessage
				if (nodeDetail.NodeType == XmlNodeType.Element && nodeDetail.LocalName == "FaultDetail") {
					// The indexer returns the first child element with this name, and
					// FirstChild.Value reads its text content.
					hRequestElement = nodeDetail["requestID"];
					if (hRequestElement != null) reqId = hRequestElement.FirstChild.Value;
					hMessageElement = nodeDetail["errorMessage"];
					if (hMessageElement != null) errorMessage = hMessageElement.FirstChild.Value;
					// Only the first FaultDetail element is read.
					break;
				}
			}
			return errorMessage;
		} //end parseSoapException
	} //end public class MainForm
}
