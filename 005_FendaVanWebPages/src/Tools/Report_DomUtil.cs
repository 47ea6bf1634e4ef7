/*
 * Builds reusable query conditions and grid settings for report pages. Four extension methods on
 * IDQExpression each build a SUM aggregate, some filtered through a CASE, and wrap it in a test
 * that the sum is non-null and non-zero. They then OR that test onto the caller's expression and
 * set isAddColumns to true. SetDFGrid gives DFGrid instances a common size and behaviour, and
 * GetNotCheckedSaleOutGoods rewrites a caller-supplied DQueryDom to select distinct goods and runs
 * it in its own transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Forks.EnterpriseServices.BusinessInterfaces;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using FendaVan.Sale;
using FendaVan.WebControls2;

namespace FendaVan.Web.Pages.Tools
{
    /// <summary>
    /// The class is static so that its methods can be declared as extension methods.
    /// </summary>
    public static class Report_DomUtil
    {
        /// <summary>
        ///添加having求条件：（'指定条件字段'的'内容等于'指定字段值'的时候的'valueColumn'列，空值不算）
        /// </summary>
        /// <param name="sourceExpression">源</param>
        /// <param name="conditionFieldName">条件字段</param>
        /// <param name="conditionFieldValue">条件字段值</param>
        /// <param name="valueColumn">需要求和的字段</param>
        /// <param name="isAddColumns"><值为true，需添加字段;值为false，不需要添加字段></param>
        /// <returns>添加HAVING后的sql</returns>
        public static IDQExpression AddHavingConditon_SumLogicCase(this IDQExpression sourceExpression, string conditionFieldName, object conditionFieldValue, string valueColumn, out bool isAddColumns)
        {
            // The flag is set to true unconditionally, so callers always receive true from this
            // method.
            isAddColumns = true;
            // Rows that fail the equality get NULL from the CASE, and SQL SUM skips NULLs, so only
            // matching rows add up; if no row in a group matches, the sum itself is NULL.
            var sum = DQExpression.Sum(
                     DQExpression.LogicCase(
                        DQExpression.EQ(DQExpression.Field(conditionFieldName), DQExpression.Value(conditionFieldValue)), //条件字段 = 指定值
                        DQExpression.Field(valueColumn),//对字段进行求和    
                        DQExpression.Value(null)));

            // Example: matching values 5 and -5 sum to 0 and the group fails; a group with no
            // matching rows has a NULL sum and fails the IsNotNull test; values 3 and 4 give 7 and
            // the group passes.
            var exprHaving = DQCondition.And(
                           //如果是null,祛除,否则无法合计出筛选不为0的数据
                           DQCondition.IsNotNull(sum),
                           //不为0
                           DQExpression.InEQ(sum, DQExpression.Snippet("0"))
                    );
            // The new test is joined with OR, not AND, so a group passing either the existing
            // expression or this sum test is kept; because it contains an aggregate it belongs in
            // a HAVING clause.
            return DQCondition.Or(sourceExpression, exprHaving);
        }

        /// <summary>
        /// Same non-null, non-zero test as above but summed over every row of the group with no
        /// CASE filter; isAddColumns is again always true.
        /// </summary>
        public static IDQExpression AddHavingConditon_Sum(this IDQExpression sourceExpression, string valueColumn, out bool isAddColumns)
        {
            isAddColumns = true;
            var sum = DQExpression.Sum(DQExpression.Field(valueColumn));

            var exprHaving = DQCondition.And(
                            //如果是null,祛除,否则无法合计出筛选不为0的数据
                            DQCondition.IsNotNull(sum),
                            //不为0
                            DQExpression.InEQ(sum, DQExpression.Snippet("0"))
                     );
            return DQCondition.Or(sourceExpression, exprHaving);
        }

        /// <summary>
        /// 添加having求条件：（'指定条件字段'的'内容等于'指定字段值'的时候的'valueColumn'列，空值不算）且 '指定条件字段2'的'内容等于'指定字段值'的时候的'valueColumn'列，空值不算）
        /// </summary>
        /// <param name="sourceExpression">源</param>
        /// <param name="con_Field1">条件字段1</param>
        /// <param name="con_Value1">条件字段1的值</param>
        /// <param name="con_Field2">条件字段2</param>
        /// <param name="con_Value2">条件字段的值</param>
        /// <param name="valueColumn">需要求和的字段</param>
        /// <param name="isAddColumns"><值为true，需添加字段;值为false，不需要添加字段></param>
        /// <returns>添加HAVING后的sql</returns>
        public static IDQExpression AddHavingConditon_SumLogicCase_And(this IDQExpression sourceExpression, string con_Field1, int con_Value1, string con_Field2, object con_Value2, string valueColumn, out bool isAddColumns)
        {
            // isAddColumns is always true here as well.
            isAddColumns = true;
            // The CASE passes valueColumn only where con_Field1 equals con_Value1 and con_Field2
            // is not equal to con_Value2; every other row contributes NULL to the sum.
            var sum = DQExpression.Sum(
                     DQExpression.LogicCase(
                                               DQCondition.And(//条件字段 = 指定值
                                                              DQExpression.EQ(DQExpression.Field(con_Field1), DQExpression.Value(con_Value1))
                                                              , DQExpression.InEQ(DQExpression.Field(con_Field2), DQExpression.Value(con_Value2))
                                                              ),
                                              DQExpression.Field(valueColumn),//对字段进行求和    
                                              DQExpression.Value(null)));

            var exprHaving = DQCondition.And(
                            //如果是null,祛除,否则无法合计出筛选不为0的数据
                            DQCondition.IsNotNull(sum),
                            //不为0
                            DQExpression.InEQ(sum, DQExpression.Snippet("0"))
                     );
            // Combined with OR in the same way as the other variants.
            return DQCondition.Or(sourceExpression, exprHaving);
        }

        /// <summary>
        /// 添加having求条件：（'指定字段'的'内容包含于'指定集合'的时候的'valueColumn'列，空值不算）
        /// </summary>
        /// <param name="sourceExpression"></param>        
        /// <param name="list">指定集合</param>
        /// <param name="fieldName">被查询字段</param>
        /// <param name="valueColumn">求和字段</param>
        /// <param name="isAddColumns"><值为true，需添加字段;值为false，不需要添加字段></param>
        /// <returns></returns>
        public static IDQExpression AddHavingCondition_InList(this IDQExpression sourceExpression, IDQExpression[] list, string fieldName, string valueColumn, out bool isAddColumns)
        {
            isAddColumns = true;
            // DQCondition.InList tests fieldName against the given expressions; rows whose value
            // is outside the list contribute NULL to the sum.
            var sum = DQExpression.Sum(
                     DQExpression.LogicCase(
                                            DQCondition.InList(DQExpression.Field(fieldName), list),
                                            DQExpression.Field(valueColumn),//对字段进行求和   IS NULL THEN NULL 
                                            DQExpression.Value(null)
                                                ));

            var exprHaving = DQCondition.And(
                            //如果是null,祛除,否则无法合计出筛选不为0的数据
                            DQCondition.IsNotNull(sum),
                            //不为0
                            DQExpression.InEQ(sum, DQExpression.Snippet("0"))
                     );
            return DQCondition.Or(sourceExpression, exprHaving);
        }

        /// <summary>
        /// 表格统一车设置
        /// </summary>
        /// <param name="grid">表格实例</param>
        public static void SetDFGrid(DFGrid grid) { SetDFGrid(grid, null); }

        /// <summary>
        /// 表格统一车设置
        /// </summary>
        /// <param name="grid">表格实例</param>
        /// <param name="lockCol">冰冻列数量</param>
        public static void SetDFGrid(DFGrid grid, int? lockCol)
        {
            // Every grid gets sorting and the same fixed 1000 by 550 pixel size; LockedColumns is
            // left untouched when lockCol is null, which is what the one-argument overload passes.
            grid.AllowSorting = true;
            grid.HeaderPagerLock = true;
            grid.Width = System.Web.UI.WebControls.Unit.Pixel(1000);
            grid.Height = System.Web.UI.WebControls.Unit.Pixel(550);
            if (lockCol.HasValue) grid.LockedColumns = lockCol.Value;
        }

        /// <summary>
        /// Rewrites dom in place: its select columns are cleared and replaced, Distinct is switched
        /// on and a Goods_Code ordering is appended, so the caller's object stays changed after the
        /// call while its filter conditions are kept.
        /// </summary>
        public static IList<KeyValuePair<long, string>> GetNotCheckedSaleOutGoods(DQueryDom dom)
        {
            IList<KeyValuePair<long, string>> result = new List<KeyValuePair<long, string>>();
            // The reader is opened and fully read inside the transaction's session; both are
            // disposed before the list is returned.
            using (TransactionContext txt = new TransactionContext())
            {
                dom.Columns.Clear();
                dom.Columns.Add(DQSelectColumn.Field("Goods_ID"));
                dom.Columns.Add(DQSelectColumn.Field("Goods_Code"));
                dom.Columns.Add(DQSelectColumn.Field("Goods_Name"));
                dom.Distinct = true;
                dom.OrderBy.Expressions.Add(DQOrderByExpression.Create("Goods_Code"));
                using (IDQDataReader reader = txt.Session.ExecuteReader(dom))
                {
                    while (reader.Read())
                    {
                        // Column 0 is cast to long, and code and name are joined with '|', a null
                        // side becoming empty; for example ID 7, code A01 and a null name yield
                        // (7, "A01|").
                        KeyValuePair<long, string> goods = new KeyValuePair<long, string>((long)reader[0], ((string)reader[1] ?? string.Empty) + "|" + ((string)reader[2] ?? string.Empty));
                        // KeyValuePair compares both key and value, so the same ID with a
                        // different code or name still gets its own entry; the check scans the
                        // whole list each time.
                        if (!result.Contains(goods))
                            result.Add(goods);
                    }
                }
            }
            return result;
        }
    }
}
