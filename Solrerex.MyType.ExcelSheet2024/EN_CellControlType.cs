namespace Solrerex.MyType.ExcelSheet2024
{
    /// <summary>
    /// 表单组件类型，值与 UCLOCNewOpenShortForRecipe.GetControlType() 的“输入组件类型”列表一致
    /// （1 单个勾选框由 CellControlsManager 的 default 分支创建；11/12 两种 ChatGPT 单元格不放组件）
    /// </summary>
    internal enum EN_CellControlType
    {
        /// <summary>
        /// Check-list and radio values follow base + 20 for vertical, + 30 for hidden name text and
        /// + 40 for both, e.g. 3, 23, 33, 43. Values must match the summary's list.
        /// </summary>
        CheckListBoxControl = 2,
        CheckListBoxControl_HideOriginalNameText = 32,
        CheckListBoxControl_Vertical = 22,
        CheckListBoxControl_Vertical_HideOriginalNameText = 42,
        RadioGroupControl = 3,
        RadioGroupControl_HideOriginalNameText = 33,
        RadioGroupControl_Vertical = 23,
        RadioGroupControl_Vertical_HideOriginalNameText = 43,
        DateControl = 4,
        TimeControl = 5,
        DateTimeControl = 6,
        CommentControl = 7,
        URLControl = 8,
        FolderLinkControl = 9,
        ComboBoxControl = 10,
        WebControl = 11,
        ImageControl = 12,
        ShowHideRowColumnControl = 13,
        HideCellControl = 14,
        ConditionColorControl = 15,
        ComboBoxControl_Vertical = 30,
        ChatGPT_RoleControl = 31,
    }
}
