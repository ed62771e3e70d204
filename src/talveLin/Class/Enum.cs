/*
 * Declares two enums whose members name column kinds and value kinds.
 */
using System;

namespace talveLin.Class
{
    public enum ColumnType
    {
        num,
        ctc,
        items,
        check,
        text,
    }

    public enum ValueType
    {
        items,
        check,
    }
}
