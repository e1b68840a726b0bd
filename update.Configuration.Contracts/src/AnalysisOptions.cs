using System;

namespace update.Configuration.Contracts
{
    /// <summary>
    /// Values must stay identical to the runtime's analysis options; a gap is left between 0x0001
    /// and 0x0100.
    /// </summary>
    [Flags]
    public enum AnalysisOptions
    {
        // ATTN: the values must be identical to the 'UeAnalysisOptions' in the 'updateintern.h' runtime file!

        // Field 'ChartThisMultipleValues': 'CHK_ICntrlAllowMultipleValues'
        AllowMultipleValues = 0x0001,
        // Field 'ChartReadOnly': 'CHK_ICntrlReadOnly'
        ReadOnly = 0x0100,
        // Field 'AnalysisInvisible': 'CHK_ICntrlInvisibleInList'
        InvisibleInList = 0x0200,
        // Field 'ChartFixedValue': 'CHK_ICntrlFixedValueType'
        FixedValueType = 0x0400,
        // Field 'Quadrant': 'CHK_ICntrlQuadrant'
        Quadrant = 0x0800,
        // Field 'ShowCategoryXAllColumns': 'CHK_ICntrlShowCategoryXAllColumns'
        ShowCategoryXAllColumns = 0x1000,
        // Field 'HideTotals': 'CHK_ICntrlHideTotals'
        HideTotals = 0x2000,
        DataAdminOnly = ReadOnly,
    }
}
