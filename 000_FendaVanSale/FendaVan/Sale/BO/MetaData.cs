/*
 * Groups string constants for field names, nested by subject, so callers can refer to a field
 * without repeating the literal text.
 */
namespace FendaVan.Sale.BO
{
    /// <summary>字段名常量</summary>
    public static class MetaData
    {
        /// <summary>保证金明细帐的字段</summary>
        public static class GuaranteeMoney
        {
            /// <summary>
            /// Each constant's value equals its own name, so MetaData.GuaranteeMoney.Balance is
            /// "Balance". Renaming a constant without changing its value keeps the field text used
            /// at runtime.
            /// </summary>
            public const string AccountingUnit_ID = "AccountingUnit_ID";
            public const string AccountingUnit_Name = "AccountingUnit_Name";
            public const string Buyer_ID = "Buyer_ID";
            public const string Buyer_Name = "Buyer_Name";
            public const string HeadOffice_ID = "HeadOffice_ID";
            public const string HeadOffice_Name = "HeadOffice_Name";
            public const string Dept = "Dept";
            public const string Dept_ID = "Dept_ID";
            public const string Dept_Name = "Dept_Name";
            public const string Staff_ID = "Staff_ID";
            public const string Staff_Name = "Staff_Name";
            public const string Debit = "Debit";
            public const string Credit = "Credit";
            public const string Balance = "Balance";
        }

        /// <summary>查询条件的字段</summary>
        public static class Request_TableFields
        {
            /// <summary>
            /// Two query-condition keys. AccountingUnit_ID has the same text as the constant of
            /// that name in GuaranteeMoney.
            /// </summary>
            public const string Date = "Date";
            public const string AccountingUnit_ID = "AccountingUnit_ID";
        }
    }
}
