using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraPrinting;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Solrerex.MyType.TreeExcel;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;

namespace Solrerex.MyType.TreeExcel
{
	public partial class UCDecsDocument : XtraUserControl
	{
		private static DataTable mCopyedData = null;

		private static int mBatchUseCount = 0;

		internal static bool mIsSuspendLayout = false;

		internal static int ColumnAAbsoluteIndex = 6;

		internal static string[] mColumnsOriginalCaption = null;

		internal static int mFolderType = 0;

		public static string mString1 = "select RID,DisplaySort as DS0r41a1,Topic,DecisionStatus,DecisionStage,Judgement,ColA,ColB,ColC,ColD,ColE,ColF,ColG,ColH,ColI,ColJ,ColK,ColL,ColM,ColN,ColO,ColP,ColQ,ColR,ColS,ColT,ColU,ColV,ColW,ColX,ColY,ColZ,Memo255,CreateDate,ModifyDate,IsLockEdit,IsAlarm,IsHaveAttach,ParentID From tTreeDocument";

		public static string mString2 = "DS0r41a1";

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.tlFolder = new DevExpress.XtraTreeList.TreeList();
			this.simpleButton12 = new DevExpress.XtraEditors.SimpleButton();
			this.listBoxControl1 = new DevExpress.XtraEditors.ListBoxControl();
			this.tmrOpenTimeCounter = new System.Windows.Forms.Timer(this.components);
			this.tmrHideAfterShow = new System.Windows.Forms.Timer(this.components);
			this.tmrDelayFormDoSearch = new System.Windows.Forms.Timer(this.components);
			this.tmrAfterRowFilter = new System.Windows.Forms.Timer(this.components);
			this.tmrAfterTopRowChanged = new System.Windows.Forms.Timer(this.components);
			this.tmrDealyLeftCoordChanged = new System.Windows.Forms.Timer(this.components);
			this.tmrDealyLIniMenu = new System.Windows.Forms.Timer(this.components);
			this.tmrAddAlarm = new System.Windows.Forms.Timer(this.components);
			this.tmrShowNewAdd = new System.Windows.Forms.Timer(this.components);
			this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
			((System.ComponentModel.ISupportInitialize)(this.tlFolder)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.listBoxControl1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
			base.SuspendLayout();
			this.tlFolder.Appearance.SelectedRow.BackColor = System.Drawing.Color.FromArgb(253, 244, 191);
			this.tlFolder.Appearance.SelectedRow.BackColor2 = System.Drawing.Color.FromArgb(253, 244, 191);
			this.tlFolder.Appearance.SelectedRow.BorderColor = System.Drawing.Color.FromArgb(253, 244, 191);
			this.tlFolder.Appearance.SelectedRow.ForeColor = System.Drawing.Color.FromArgb(253, 244, 191);
			this.tlFolder.Appearance.SelectedRow.Options.UseBackColor = true;
			this.tlFolder.Appearance.SelectedRow.Options.UseBorderColor = true;
			this.tlFolder.Appearance.SelectedRow.Options.UseForeColor = false;
			this.tlFolder.Appearance.Row.Font = new System.Drawing.Font("宋体", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.tlFolder.Appearance.Row.Options.UseFont = true;
			this.tlFolder.Font = new System.Drawing.Font("宋体", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
			this.tlFolder.ImeMode = System.Windows.Forms.ImeMode.Hangul;
			this.tlFolder.Location = new System.Drawing.Point(0, 0);
			this.tlFolder.LookAndFeel.SkinName = "Visual Studio 2013 Blue";
			this.tlFolder.LookAndFeel.UseDefaultLookAndFeel = false;
			this.tlFolder.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.tlFolder.OptionsView.ShowVertLines = false;
			this.tlFolder.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.tlFolder.MinWidth = 29;
			this.tlFolder.Name = "tlFolder";
			this.tlFolder.OptionsBehavior.AllowExpandOnDblClick = false;
			this.tlFolder.OptionsDragAndDrop.CanCloneNodesOnDrop = true;
			this.tlFolder.OptionsView.AutoWidth = false;
			this.tlFolder.OptionsView.CheckBoxStyle = DevExpress.XtraTreeList.DefaultNodeCheckBoxStyle.Default;
			this.tlFolder.OptionsView.ShowCheckBoxes = false;
			this.tlFolder.OptionsView.ShowIndicator = false;
			this.tlFolder.RowHeight = 48;
			this.tlFolder.Size = new System.Drawing.Size(2034, 777);
			this.tlFolder.TabIndex = 0;
			this.tlFolder.TreeLevelWidth = mCellControlsCount;
			this.tlFolder.MenuManager = barManager1;
			this.tlFolder.OptionsCustomization.UseAdvancedCustomizationForm = DevExpress.Utils.DefaultBoolean.True;
			this.simpleButton12.Location = new System.Drawing.Point(0, 0);
			this.simpleButton12.Name = "simpleButton12";
			this.simpleButton12.Size = new System.Drawing.Size(75, 23);
			this.simpleButton12.TabIndex = 0;
			this.listBoxControl1.Location = new System.Drawing.Point(1508, 0);
			this.listBoxControl1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.listBoxControl1.Name = "listBoxControl1";
			this.listBoxControl1.Size = new System.Drawing.Size(580, 700);
			this.listBoxControl1.TabIndex = 14;
			this.listBoxControl1.Visible = false;
			this.tmrOpenTimeCounter.Interval = 10000;
			this.tmrOpenTimeCounter.Tick += new System.EventHandler(tmrOpenTimeCounter_Tick);
			this.tmrHideAfterShow.Interval = 31;
			this.tmrHideAfterShow.Tick += new System.EventHandler(tmrHideAfterShow_Tick);
			this.tmrDelayFormDoSearch.Interval = 2000;
			this.tmrDelayFormDoSearch.Tick += new System.EventHandler(tmrDelayFormDoSearch_Tick);
			this.tmrAfterRowFilter.Interval = 3000;
			this.tmrAfterRowFilter.Tick += new System.EventHandler(tmrAfterRowFilter_Tick);
			this.tmrAfterTopRowChanged.Interval = 100;
			this.tmrAfterTopRowChanged.Tick += new System.EventHandler(tmrAfterTopRowChanged_Tick);
			this.tmrDealyLeftCoordChanged.Interval = 62;
			this.tmrDealyLeftCoordChanged.Tick += new System.EventHandler(tmrDealyLeftCoordChanged_Tick);
			this.tmrDealyLIniMenu.Interval = 62;
			this.tmrDealyLIniMenu.Tick += new System.EventHandler(tmrDealyLIniMenu_Tick);
			this.tmrAddAlarm.Interval = 1000;
			this.tmrAddAlarm.Tick += new System.EventHandler(tmrAddAlarm_Tick);
			this.tmrShowNewAdd.Interval = 500;
			this.tmrShowNewAdd.Tick += new System.EventHandler(tmrShowNewAdd_Tick);
			base.AutoScaleDimensions = new System.Drawing.SizeF(10f, 22f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.Controls.Add(this.listBoxControl1);
			base.Controls.Add(this.tlFolder);
			base.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			base.Name = "UCDecsDocument";
			base.Size = new System.Drawing.Size(2698, 1402);
			base.Load += new System.EventHandler(UCDecsDocument_Load);
			base.SizeChanged += new System.EventHandler(UCDecsDocument_SizeChanged);
			base.KeyDown += new System.Windows.Forms.KeyEventHandler(frmTree_KeyDown);
			((System.ComponentModel.ISupportInitialize)(this.tlFolder)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.listBoxControl1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
			base.ResumeLayout(false);
		}

		internal class ColumnCellControlInformation
		{
			internal int RID;

			internal int ControlType;

			internal int ShowType;

			internal string ItemContent;
		}

		internal class CellControlInformation
		{
			internal int RID;

			internal int ColumnIndex;

			internal int NodeRID;

			internal int ControlType;

			internal int ShowType;

			internal string ItemContent;
		}
	}
}
