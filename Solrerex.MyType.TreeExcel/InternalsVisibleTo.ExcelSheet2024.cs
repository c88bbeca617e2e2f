using System.Runtime.CompilerServices;

// The 2024 tree document (Solrerex.MyType.ExcelSheet2024) uses this document's tree cell controls (UCCheckEdit,
// UCMultiCheckEdit, UCIsAlarm, UCIsHaveAttach) and SolreRexCommon under their own names.
[assembly: InternalsVisibleTo("Solrerex.MyType.ExcelSheet2024")]
