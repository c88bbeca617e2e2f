/*
 * Wraps a radio group of view types. A selection change raises ViewChanged with the selected
 * EditValue string and records it in CurrentView. Outside loading, it also writes the value to the
 * config's ViewType. mIsLoading starts true and is cleared only by IniViewType. Ini must supply
 * the config before any save can happen.
 */
using System;
using System.Windows.Forms;
using Solrerex.EvneVan.Utility;
using DevExpress.XtraEditors;
using System.ComponentModel;

namespace Solrerex.MyType.ExcelSheet2024
{
    public partial class ViewRadioGroup : DevExpress.XtraEditors.XtraUserControl
    {
        public event Action<string> ViewChanged;
         
        bool mIsRadioGroupValueChanging = false;
        TreeExcelConfig mTreeExcelConfig;
        bool mIsLoad = true;
        bool mIsLoading = true; 

        public ViewRadioGroup()
        {
            InitializeComponent();
            mIsLoad = false;
            this.Load += ViewRadioGroup_Load;
        }

        private void ViewRadioGroup_Load(object sender, EventArgs e)
        {
            this.rgFolderExcel.Width = 685;
        }

        internal void Ini(TreeExcelConfig treeExcelConfig)
        {
            mTreeExcelConfig = treeExcelConfig;
            CurrentView = "Excel";
        }


        internal void IniViewType()
        {
            CurrentView = "ExcelProperty";
            rgFolderExcel.EditValue = "ExcelProperty";
         
            mIsLoading = false;
        }


        /// <summary>
        /// The view is set and announced while mIsLoading is true, so the config's ViewType is not
        /// overwritten.
        /// </summary>
        internal void ForceViewType(string viewType)
        {
            try
            {
                mIsLoading = true;
                CurrentView = viewType;
                rgFolderExcel.EditValue = viewType;
                // The handler is called directly so ViewChanged is raised even when the value was
                // already selected.
                rgFolderExcel_SelectedIndexChanged(null, null);
            }
            finally
            {
                mIsLoading = false;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string CurrentView
        {
            get;
            set;
        }

        private int GetViewIndex()
        {
            int index = 0;
            switch (CurrentView)
            {
                case "WebExcel": index = 0; break;
                case "ExcelProperty": index = 1; break;
            }
            return index;
        }

        private void rgFolderExcel_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (!mIsRadioGroupValueChanging)
                {
                    mIsRadioGroupValueChanging = true;

                    mIsRadioGroupValueChanging = false;

                    RaiseViewChangedEvent(rgFolderExcel);
                }
            }
            catch(Exception ex)
            {
                Logger.WriteAppErrorLog(ex); 
            }
        }

        private void RaiseViewChangedEvent(RadioGroup rgSelected)
        {
            // With no subscribers, neither CurrentView nor the config is updated.
            if (ViewChanged != null)
            {
                // EditValue must be a string or null for this cast.
                string type=(string)rgSelected.EditValue;
                CurrentView = type;
                if(!mIsLoading )mTreeExcelConfig.ViewType = type;
                ViewChanged(type);
            }
        }
    }
}
