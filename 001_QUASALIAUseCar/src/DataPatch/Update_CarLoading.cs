/*
 * Copies car loading bills from the Sale_CarLoading tables into the UseCar_CarLoading tables as a
 * data patch, keeping each row's ID. Execute first checks whether Sale_CarLoading exists and stops
 * when it does not. Otherwise it copies the header table, then the bill details, then the goods
 * details, wrapping each copy in IDENTITY_INSERT on and off, and commits the session at the end.
 * Because IDs are copied unchanged, the CarLoading_ID values in both detail tables still point at
 * the copied headers.
 */
using Forks.EnterpriseServices.BusinessInterfaces;
using FendaVan.WebPluginFramework.Install;

namespace QUASALIA.UseCar.DataPatch
{
	[DataPatch]
	public class Update_CarLoading : IDataPatch
	{
		public void Execute(TransactionContext contexts)
		{
			#region UseCar_CarLoading的导入Sql
			// Lists every column explicitly on both sides, including ID; SQL Server requires a
			// column list when IDENTITY_INSERT is on. The two lists must stay in the same order
			// because values map by position, and a target column left out here gets its default
			// or null.
			string insertSql = @"INSERT INTO [dbo].[UseCar_CarLoading]
                                 (
                                  [TransportCompany_ID],
                                  [Car_ID],
                                  [Staff_ID2],
                                  [DriverTel],
                                  [BillDate],
                                  [Store_IDs],
                                  [Store_Names],
                                  [Carrying_ID],
                                  [BillState],
                                  [CheckDate],
                                  [FinishDate],
                                  [CreateUser_ID],
                                  [ModifyUser_ID],
                                  [CheckUser_ID],
                                  [FinishUser_ID],
                                  [Staff_ID],
                                  [PrintDegree],
                                  [RowVersion],
                                  [IsLocked],
                                  [LockReason],
                                  [Remark],
                                  [CreateDate],
                                  [ModifyDate],
                                  [Labels],
                                  [ID]
                                 )
                           Select [TransportCompany_ID],
                                  [Car_ID],
                                  [Staff_ID2],
                                  [DriverTel],
                                  [BillDate],
                                  [Store_IDs],
                                  [Store_Names],
                                  [Carrying_ID],
                                  [BillState],
                                  [CheckDate],
                                  [FinishDate],
                                  [CreateUser_ID],
                                  [ModifyUser_ID],
                                  [CheckUser_ID],
                                  [FinishUser_ID],
                                  [Staff_ID],
                                  [PrintDegree],
                                  [RowVersion],
                                  [IsLocked],
                                  [LockReason],
                                  [Remark],
                                  [CreateDate],
                                  [ModifyDate],
                                  [Labels],
                                  [ID]
                                  from [dbo].[Sale_CarLoading]";
			#endregion

			#region UseCar_CarLoading_BillDetail的导入Sql
			// Copies bill details with their CarLoading_ID unchanged, so each row still belongs to
			// the header copied just before; BillType and SendQueue are carried over as they are.
			string insertSql2 = @"INSERT INTO [dbo].[UseCar_CarLoading_BillDetail]
                                            (
                                             [CarLoading_ID],
                                             [Store_ID],
                                             [Order_ID],
                                             [SaleOutStore_ID],
                                             [Buyer_ID],
                                             [DeliverAddress],
                                             [BeginDate],
                                             [EndDate],
                                             [Remark],
                                             [BillType],
                                             [SendQueue],
                                             [ID]
                                             )
                                      Select [CarLoading_ID],
                                             [Store_ID],
                                             [Order_ID],
                                             [SaleOutStore_ID],
                                             [Buyer_ID],
                                             [DeliverAddress],
                                             [BeginDate],
                                             [EndDate],
                                             [Remark],
                                             [BillType],
                                             [SendQueue],
                                             [ID]
                                             from [dbo].[Sale_CarLoading_BillDetail]";
			#endregion

			#region UseCar_CarLoading_GoodsDetail的导入Sql
			// Copies goods details the same way; SaleOutStore_Detail_ID keeps each row linked to
			// its out-store detail line.
			string insertSql3 = @"INSERT INTO [dbo].[UseCar_CarLoading_GoodsDetail]
                                             (
                                             [CarLoading_ID],
                                             [Store_ID],
                                             [Order_ID],
                                             [SaleOutStore_ID],
                                             [SaleOutStore_Detail_ID],
                                             [Remark],
                                             [BillType],
                                             [ID]
                                             )
                                      Select [CarLoading_ID],
                                             [Store_ID],
                                             [Order_ID],
                                             [SaleOutStore_ID],
                                             [SaleOutStore_Detail_ID],
                                             [Remark],
                                             [BillType],
                                             [ID]
                                             from [dbo].[Sale_CarLoading_GoodsDetail]
                                             ";
			#endregion

			// OBJECT_ID yields NULL when Sale_CarLoading does not exist, so the count is 0 and the
			// patch returns with nothing copied; when the table exists the count is 1.
			const string sql1 = @"SELECT count(*) FROM sysobjects WHERE id = OBJECT_ID('Sale_CarLoading')";
			object objCount1 = contexts.Session.ExecuteSqlScalar(sql1);
			// A null scalar is treated the same as a missing source table.
			if (objCount1 == null)
			{
				return;
			}
			// count(*) comes back as an integer, so comparing its text with "0" tests for zero.
			if (objCount1.ToString().Equals("0"))
			{
				return;
			}

			// SQL Server lets only one table per session have IDENTITY_INSERT on at a time, so
			// each table is switched off before the next one is switched on; reordering these
			// pairs would make the next SET fail. Headers go first so that detail rows are
			// inserted after the headers they reference.
			contexts.Session.ExecuteSqlNonQuery(SetOn("dbo.UseCar_CarLoading"));
			contexts.Session.ExecuteSqlNonQuery(insertSql);
			contexts.Session.ExecuteSqlNonQuery(SetOff("dbo.UseCar_CarLoading"));
			
			contexts.Session.ExecuteSqlNonQuery(SetOn("dbo.UseCar_CarLoading_BillDetail"));
			contexts.Session.ExecuteSqlNonQuery(insertSql2);
			contexts.Session.ExecuteSqlNonQuery(SetOff("dbo.UseCar_CarLoading_BillDetail"));

			contexts.Session.ExecuteSqlNonQuery(SetOn("dbo.UseCar_CarLoading_GoodsDetail"));
			contexts.Session.ExecuteSqlNonQuery(insertSql3);
			contexts.Session.ExecuteSqlNonQuery(SetOff("dbo.UseCar_CarLoading_GoodsDetail"));

            // Commits the copied rows explicitly; an exception in any earlier statement means this
            // commit is never reached.
            contexts.Session.Commit();
		}

		/// <summary>
		/// Builds the SET statement by plain concatenation of the table name; both helpers are only
		/// called with fixed names.
		/// </summary>
		static string SetOn(string tablename)
		{
			return " set IDENTITY_INSERT " + tablename + " on";
		}
		static string SetOff(string tablename)
		{
			return " set IDENTITY_INSERT " + tablename + " off";
		}


	}
}
