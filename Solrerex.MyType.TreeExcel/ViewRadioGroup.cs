/*
 * A user control wrapping a DevExpress RadioGroup that picks a view by string key ("Web",
 * "WebExcel", "Excel", "ExcelProperty") and reports each choice through ViewChanged. Ini binds a
 * TreeExcelConfig and takes its ViewType as the current view. From then on, announced choices are
 * written back to that config unless mIsLoading is set. That flag starts true and is cleared by
 * IniViewType and by ForceViewType. mIsRadioGroupValueChanging separately suppresses the event
 * while IniViewType sets the value. The DocumentType and IsFlowChart setters replace the item
 * list.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace Solrerex.MyType.TreeExcel
{
    ///<summary>
    /// 视图切换器
    ///</summary>
    public class ViewRadioGroup : XtraUserControl
    {
        ///<summary>
        ///构造
        ///</summary>
        public ViewRadioGroup()
        {
            InitializeComponent();

            this.Load += new EventHandler(ViewRadioGroup_Load);

        }

        /// <summary>
        /// 控件加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ViewRadioGroup_Load(object sender, EventArgs e)
        {
            // Widens the radio group to 685 when the control loads, replacing the designer's 665.
            this.rgFolderExcel.Width = 685;
        }

        /// <summary>
        /// 属性放入视图中
        /// </summary>
        /// <param name="treeExcelConfig"></param>
        public void Ini(TreeExcelConfig treeExcelConfig)
        {
            // Must run before any announced change once loading ends, because
            // RaiseViewChangedEvent then writes to this config.
            mTreeExcelConfig = treeExcelConfig;
            this.CurrentView = treeExcelConfig.ViewType;
        }

        //是否加载
        private bool mIsLoad = true;
        //是否加载中
        private bool mIsLoading = true;
        /// <summary>
        /// 初始化视图类型
        /// </summary>
        public void IniViewType()
        {
            try
            {
                // Setting EditValue below can fire SelectedIndexChanged; this flag makes the
                // handler skip it, and finally resets the flag even if the assignment throws.
                this.mIsRadioGroupValueChanging = true;

                var defaultView = "ExcelProperty";

                CurrentView = defaultView;
                this.rgFolderExcel.EditValue = defaultView;

                // From here on, user selections are saved into the config's ViewType.
                mIsLoading = false;


            }
            finally
            {
                this.mIsRadioGroupValueChanging = false;
            }
        }


        /// <summary>
        /// 强制类型
        /// </summary>
        /// <param name="viewType"></param>
        public void ForceViewType(string viewType)
        {
            try
            {
                // The forced value is announced to listeners but, with mIsLoading set, not stored
                // in the config.
                mIsLoading = true;

                CurrentView = viewType;
                this.rgFolderExcel.EditValue = viewType;

                // Calling the handler directly raises ViewChanged even when the value was already
                // selected; when the value differs, the EditValue assignment can raise it as well.
                rgFolderExcel_SelectedIndexChanged(null, null);
            }
            finally
            {
                mIsLoading = false;
            }
        }

        ///<summary>
        ///当前视图
        ///</summary>
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        public string CurrentView { get; set; }


        /// <summary>
        /// 文档类型
        /// </summary>
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        public DocumentTypeEnum DocumentType
        {
            set
            {
                this.rgFolderExcel.Properties.Items.Clear();
                this.rgFolderExcel.Properties.Items.AddRange(new RadioGroupItem[] {
                    new RadioGroupItem("Web","树状表格"),
                    new RadioGroupItem("WebExcel","树状+ 浏览器"),
                    new RadioGroupItem("Excel","浏览器"),
                    new RadioGroupItem("ExcelProperty","树状+备注栏")});


                // mUCDecsDocument is a public field that must be assigned before this setter runs.
                mUCDecsDocument.DocumentType = value;
            }
        }

        /// <summary>
        /// 是否流程图
        /// </summary>
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        public bool IsFlowChart
        {
            set
            {
                // The assigned value is not read: true or false both install the two flow-chart
                // items.
                this.rgFolderExcel.Properties.Items.Clear();
                this.rgFolderExcel.Properties.Items.AddRange(new RadioGroupItem[] {
                    new RadioGroupItem("WebExcel","泳道设置+ 流程图"),
                    new RadioGroupItem("Excel","流程图")
                  });
            }
        }

        //是否正在改变
        private bool mIsRadioGroupValueChanging;

        /// <summary>
        /// Maps "WebExcel" to 0 and "ExcelProperty" to 1; every other key, including null, also
        /// gives 0.
        /// </summary>
        private int GetViewIndex()
        {
            int returnValue = 0;
            switch (this.CurrentView)
            {
                case ("WebExcel"):
                    returnValue = 0;
                    break;
                case ("ExcelProperty"):
                    returnValue = 1;
                    break;
                default:
                    break;
            }
            return returnValue;
        }

        ///<summary>
        ///切换视图
        ///</summary>
        private void rgFolderExcel_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (!mIsRadioGroupValueChanging)
                {
                    RaiseViewChangedEvent(rgFolderExcel);
                }
            }
            catch (Exception ex)
            {
                // Exceptions thrown by ViewChanged subscribers land here too and are logged rather
                // than propagated.
                Solrerex.EvneVan.Utility.Logger.WriteAppErrorLog(ex);
            }
        }



        ///<summary>
        ///类型变更事件，带参数
        ///</summary>
        public event Action<string> ViewChanged;

        //发生视图变更事件
        private void RaiseViewChangedEvent(RadioGroup rgSelected)
        {
            // With no subscribers nothing happens, and CurrentView is not updated either.
            if (ViewChanged != null)
            {
                // A non-string EditValue throws InvalidCastException, which the calling handler
                // logs.
                string viewType = (string)rgSelected.EditValue;

                CurrentView = viewType;
                if (!mIsLoading)
                {
                    this.mTreeExcelConfig.ViewType = viewType;
                }

                ViewChanged(viewType);
            }
        }

        TreeExcelConfig mTreeExcelConfig;
        public UCDecsDocument mUCDecsDocument;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private RadioGroup rgFolderExcel;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Starts on "ExcelProperty", the same default IniViewType applies. The item keys match
        /// those of the DocumentType setter, but two labels differ.
        /// </summary>
        private void InitializeComponent()
        {
            this.rgFolderExcel = new RadioGroup();
            ((System.ComponentModel.ISupportInitialize)(this.rgFolderExcel.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // rgFolderExcel
            // 
            this.rgFolderExcel.EditValue = "ExcelProperty";
            this.rgFolderExcel.Location = new System.Drawing.Point(-4, -5);
            this.rgFolderExcel.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.rgFolderExcel.Name = "rgFolderExcel";
            this.rgFolderExcel.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.rgFolderExcel.Properties.Appearance.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rgFolderExcel.Properties.Appearance.Options.UseBackColor = true;
            this.rgFolderExcel.Properties.Appearance.Options.UseFont = true;
            this.rgFolderExcel.Properties.BorderStyle = BorderStyles.NoBorder;
            this.rgFolderExcel.Properties.Items.AddRange(new RadioGroupItem[] {
                new RadioGroupItem("Web", "树状表格"),
                new RadioGroupItem("WebExcel", "树状+ Excel"),
                new RadioGroupItem("Excel", "Excel"),
                new RadioGroupItem("ExcelProperty", "树状+备注栏")});
            this.rgFolderExcel.Properties.ItemsLayout = RadioGroupItemsLayout.Flow;
            this.rgFolderExcel.Size = new System.Drawing.Size(665, 38);
            this.rgFolderExcel.TabIndex = 3;
            this.rgFolderExcel.SelectedIndexChanged += new System.EventHandler(this.rgFolderExcel_SelectedIndexChanged);
            this.rgFolderExcel.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // ViewRadioGroup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 22F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.rgFolderExcel);
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "ViewRadioGroup";
            this.Size = new System.Drawing.Size(678, 33);
            ((System.ComponentModel.ISupportInitialize)(this.rgFolderExcel.Properties)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
