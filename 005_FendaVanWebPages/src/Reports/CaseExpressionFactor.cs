/*
 * Adds a summed, day-range column to a DQueryDom through two extension methods on DayRangeSelect.
 * The first builds its condition from a CaseExpressionFactor: a row counts if its begin-to-end day
 * difference falls in the chosen range, its BillType matches and its end date lies between MinDate
 * and MaxDate. Counting rows give SumField and all others give NULL. The second takes a ready
 * day-difference expression and amount, and leaves the condition and header to
 * CreateRangeExpression. Both return false and add nothing when the selector is off.
 */
using System;
using System.Linq;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using FendaVan.Web.Pages.WebControls;
namespace FendaVan.Web.Pages.Reports {
    /// <summary>
    /// The first overload reads these values. BeginDateField and EndDateField feed the day
    /// difference, and EndDateField alone is also checked against MinDate and MaxDate. BillType is
    /// compared with a field literally named BillType.
    /// </summary>
    public class CaseExpressionFactor {
        public string EndDateField { get; set; }
        public string BeginDateField { get; set; }
        public DateTime MinDate { get; set; }
        public DateTime MaxDate { get; set; }
        public string SumField { get; set; }
        public short BillType { get; set; }
    }


    public static class DayRangeSelectExtension {
        public static bool ECreateCaseSumByDayRangeSelect(this DayRangeSelect self, DQueryDom dom, CaseExpressionFactor factor) {
            // When the range is not selected, the query is left untouched and false tells the
            // caller that no column was added.
            if (!self.Selected)
                return false;
            IDQExpression sumField = DQExpression.Field(factor.SumField);
            IDQExpression dateDiff = DQExpression.DateDiff(
                DQExpression.Field(factor.BeginDateField),
                DQExpression.Field(factor.EndDateField));
            IDQExpression billType = DQExpression.EQ(DQExpression.Field("BillType"), DQExpression.Value(factor.BillType));
            // Both end-date bounds are inclusive, so a row ending exactly on MinDate or MaxDate
            // still counts.
            IDQExpression lowMoiLimit = DQExpression.GreaterThanOrEqual(DQExpression.Field(factor.EndDateField), DQExpression.Value(factor.MinDate));
            IDQExpression highMoiLimit = DQExpression.LessThanOrEqual(DQExpression.Field(factor.EndDateField), DQExpression.Value(factor.MaxDate));
            IDQExpression expression = null;
            string columnHeader = string.Empty;

            // The cases differ only in the comparison on the day difference and in the header.
            // With MinDay 3 and MaxDay 7, MinToMax takes 3 to 7 inclusive under header 3~7天,
            // LessThanMax takes values below 7, and LessThanOrEqualMax also takes 7.
            switch (self.Type) {
                case DayRangeSelectType.MinToMax:
                    // Rows that fail any part of the condition yield NULL instead of SumField, so
                    // the Sum added below totals only rows in range.
                    expression = DQExpression.LogicCase(
                        DQCondition.And(DQExpression.GreaterThanOrEqual(dateDiff, DQExpression.Value(self.MinDay)), DQExpression.LessThanOrEqual(dateDiff, DQExpression.Value(self.MaxDay)), billType, lowMoiLimit, highMoiLimit),
                        sumField,
                        DQExpression.NULL
                    );
                    columnHeader = string.Format("{0}~{1}天", self.MinDay, self.MaxDay);
                    break;

                case DayRangeSelectType.LessThanMax:
                    expression = DQExpression.LogicCase(
                        DQCondition.And(DQExpression.LessThan(dateDiff, DQExpression.Value(self.MaxDay)), billType, lowMoiLimit, highMoiLimit),
                        sumField,
                        DQExpression.NULL
                    );
                    columnHeader = self.MaxDay + "天以下";
                    break;

                case DayRangeSelectType.GreaterThanMin:
                    expression = DQExpression.LogicCase(
                        DQCondition.And(DQExpression.GreaterThan(dateDiff, DQExpression.Value(self.MinDay)), billType, lowMoiLimit, highMoiLimit),
                        sumField,
                        DQExpression.NULL
                    );
                    columnHeader = self.MinDay + "天以上";
                    break;

                case DayRangeSelectType.LessThanOrEqualMax:
                    expression = DQExpression.LogicCase(
                        DQCondition.And(DQExpression.LessThanOrEqual(dateDiff, DQExpression.Value(self.MaxDay)), billType, lowMoiLimit, highMoiLimit),
                        sumField,
                        DQExpression.NULL
                    );
                    columnHeader = self.MaxDay + "天以下(含)";
                    break;

                case DayRangeSelectType.GreaterThanOrEqualMin:
                    expression = DQExpression.LogicCase(
                        DQCondition.And(DQExpression.GreaterThanOrEqual(dateDiff, DQExpression.Value(self.MinDay)), billType, lowMoiLimit, highMoiLimit),
                        sumField,
                        DQExpression.NULL
                    );
                    columnHeader = self.MinDay + "天以上(含)";
                    break;
                default: break;
            }
            // The column is added after the switch with whatever expression and header the matched
            // case set.
            dom.Columns.Add(Forks.EnterpriseServices.DomainObjects2.DQuery.DQSelectColumn.Create(
                 Forks.EnterpriseServices.DomainObjects2.DQuery.DQExpression.Sum(expression), columnHeader));

            return true;
        }

        public static bool ECreateCaseSumByDayRangeSelect(this DayRangeSelect self,DQueryDom dom ,IDQExpression dateDiff ,IDQExpression money) {
            // This overload is switched on by the control's CheckBox rather than by Selected.
            if (!self.CheckBox.Checked)
                return false;
            string columnHeader ;
            // CreateRangeExpression returns the case expression and fills columnHeader through the
            // out parameter.
            IDQExpression expression = self.CreateRangeExpression(dateDiff, money , out columnHeader);
            dom.Columns.Add(Forks.EnterpriseServices.DomainObjects2.DQuery.DQSelectColumn.Create(
                Forks.EnterpriseServices.DomainObjects2.DQuery.DQExpression.Sum(expression), columnHeader));
            return true;
        }
        

    }
}
