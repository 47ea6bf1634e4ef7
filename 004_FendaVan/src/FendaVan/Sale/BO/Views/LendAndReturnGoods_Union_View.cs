/*
 * Defines the columns of a merged lend and return goods ledger view, marked with MapToView, and
 * lists two child view types through GetChildViewType. Each row carries bill header data such as
 * bill ID, type, state, date, staff, department, accounting unit, store, buyer and carrier. It
 * also carries a goods line with main and secondary unit quantities, plus debit, credit and
 * balance amounts, quantities and unit prices. Goods class, Catalog33, Catalog34 and department
 * paths are flattened into eight numbered levels of ID and name pairs. Apart from
 * GetChildViewType, every member is an auto-property with no logic.
 */
using System;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DataForm;
using FendaVan.WPFFrameworks;
using Forks.Utils;
using FendaVan.WebPluginFramework;
using NameValueTemplate = FendaVan.WPFFrameworks.NameValueTemplate;

namespace FendaVan.Sale.BO.Views
{
	/// <summary>
	/// The attributes carry all of the class's metadata, and the LogicName gives the whole view its
	/// display label.
	/// </summary>
	[DFClass]
		[LogicName("借还货明细帐合并_视图")]
		[MapToView]
		public class LendAndReturnGoods_Union_View: ICreateUnionView
		{
		#region 子视图类型数组
	    /// <summary>
	    /// Returns a new array on every call, so a caller that changes it does not affect later
	    /// calls. The order is fixed: LendGoods_View first, ReturnGoods_View second.
	    /// </summary>
	    public Type[] GetChildViewType()
	    {
            return new Type[]{ 
                typeof(LendGoods_View), 
                typeof(ReturnGoods_View),
            };
	    }
		#endregion

		/// <summary>
		/// The row key is nullable, whereas BillID further down is a plain long. A missing row key
		/// reads as null, while a missing bill number reads as 0.
		/// </summary>
		public long? ID { get; set; }

		[LogicName("车辆")]
		public long? Car_ID { get; set; }

		[LogicName("车辆")]
		public string Car_Name { get; set; }

		[LogicName("承运方")]
		public long? Carrying_ID { get; set; }

		[LogicName("承运方")]
		public string Carrying_Name { get; set; }

		/// <summary>
		/// Only the ID carries the DFPrompt attribute. The readable text is kept in the separate
		/// Buyer_Name and Buyer_Code properties, and the other prompted IDs follow the same
		/// pattern.
		/// </summary>
		[LogicName("购货客户ID")]
		[DFPrompt("购货客户")]
		public long? Buyer_ID { get; set; }

		[LogicName("购货客户")]
		public string Buyer_Name { get; set; }

		[LogicName("购货客户编号")]
		public string Buyer_Code { get; set; }

		/// <summary>
		/// Buyer, store, accounting unit, staff and department each have an *_Organization_ID. That
		/// value is kept apart from the record's own ID, and several of these have no LogicName.
		/// </summary>
		public long? Buyer_Organization_ID { get; set; }

		[LogicName("仓库名称")]
		public string Store_Name { get; set; }

		[LogicName("仓库所属组织")]
		public long? Store_Organization_ID { get; set; }

		[LogicName("仓库")]
		public long? Store_ID { get; set; }

		[LogicName("会计单位所属机构")]
		public long? AccountingUnit_Organization_ID { get; set; }

		/// <summary>
		/// Amounts use Money&lt;金额&gt;, while the quantity and unit price columns below use
		/// Money&lt;decimal&gt;. All of them are nullable, so an absent value stays null instead of
		/// becoming zero.
		/// </summary>
		[LogicName("借方金额")]
		public Money<金额>? Debit { get; set; }

		[LogicName("贷方金额")]
		public Money<金额>? Credit { get; set; }

		[LogicName("余额")]
		public Money<金额>? Balance { get; set; }

		[LogicName("贷方数量")]
		public Money<decimal>? CreditNum { get; set; }

		[LogicName("借方数量")]
		public Money<decimal>? DebitNum { get; set; }

		[LogicName("余额数量")]
		public Money<decimal>? BalanceNum { get; set; }

		/// <summary>
		/// Unit prices are stored per side as their own columns. Nothing in this class derives them
		/// from amount and quantity.
		/// </summary>
		[LogicName("贷方单价")]
		public Money<decimal>? CreditPrice { get; set; }

		[LogicName("借方单价")]
		public Money<decimal>? DebitPrice { get; set; }

		/// <summary>
		/// BillID and BillType are non-nullable value types, so a row that lacks them holds 0
		/// rather than null.
		/// </summary>
		[LogicName("单号")]
		public long BillID { get; set; }

		[LogicName("单据状态")]
		public NamedValue<NameValueTemplate.单据状态> BillState { get; set; }

		[LogicName("经办人ID")]
		[DFPrompt("经办人")]
		public long? Staff_ID { get; set; }

		[LogicName("经办人")]
		public string Staff_Name { get; set; }

		public long? Staff_Organization_ID { get; set; }

		[LogicName("备注")]
		public string Remark { get; set; }

		[DmoTypeIDFormat]
		[LogicName("单据类型")]
		public short BillType { get; set; }

		[LogicName("会计单位ID")]
		[DFPrompt("会计单位")]
		public long? AccountingUnit_ID { get; set; }

		[LogicName("会计单位")]
		public string AccountingUnit_Name { get; set; }

		[LogicName("审核人")]
		public long? CheckUser_ID { get; set; }

		[LogicName("审核人")]
		public string CheckUser_Name { get; set; }

		public long? CreateUser_ID { get; set; }

		[LogicName("创建人")]
		public string CreateUser_Name { get; set; }

		[LogicName("日期")]
		public DateTime? Date { get; set; }

		[DFPrompt("部门")]
		[LogicName("部门ID")]
		public long? Dept_ID { get; set; }

		[LogicName("部门")]
		public string Dept_Name { get; set; }

		public long? Dept_Organization_ID { get; set; }

		[LogicName("存货ID")]
		[DFPrompt("存货")]
		public long? Goods_ID { get; set; }

		[LogicName("存货名称")]
		public string Goods_Name { get; set; }

		[LogicName("存货编号")]
		public string Goods_Code { get; set; }

		[LogicName("存货规格")]
		public string Goods_Type { get; set; }

		[LogicName("主单位")]
		public string Goods_MainUnit { get; set; }

		[LogicName("辅单位")]
		public string Goods_SecondaryUnit1 { get; set; }

		[LogicName("拼音首字")]
		public string Spell { get; set; }

		/// <summary>
		/// These quantities sit beside the debit and credit quantities. MainUnitNum is measured in
		/// Goods_MainUnit and SecondaryUnit1Num in Goods_SecondaryUnit1.
		/// </summary>
		[LogicName("数量")]
		public Money<decimal>? MainUnitNum { get; set; }

		[LogicName("辅单位数量")]
		public Money<decimal>? SecondaryUnit1Num { get; set; }

		[LogicName("存货分类ID")]
		[DFPrompt("存货分类")]
		public long? GoodsClass_ID { get; set; }

		[LogicName("存货分类")]
		public string GoodsClass_Name { get; set; }

		[LogicName("存货品牌ID")]
		[DFPrompt("存货品牌")]
		public long? Catalog33_ID { get; set; }

		public string Catalog33_Spell { get; set; }

		/// <summary>
		/// This name carries both DFPrompt and LogicName, while Catalog33_Spell beside it carries
		/// neither.
		/// </summary>
		[DFPrompt("存货品牌")]
		[LogicName("存货品牌名称")]
		public string Catalog33_Name { get; set; }

		[DFPrompt("产品线")]
		[LogicName("产品线ID")]
		public long? Catalog34_ID { get; set; }

		public string Catalog34_Spell { get; set; }

		[DFPrompt("产品线")]
		[LogicName("产品线名称")]
		public string Catalog34_Name { get; set; }

		/// <summary>
		/// The goods class path is spread over eight numbered nullable ID columns, each with a
		/// matching name column below. There is no column for a ninth level, and levels that are
		/// not used can stay null.
		/// </summary>
		public long? GoodsClass_TreeDeep1ID { get; set; }
		public long? GoodsClass_TreeDeep2ID { get; set; }
		public long? GoodsClass_TreeDeep3ID { get; set; }
		public long? GoodsClass_TreeDeep4ID { get; set; }
		public long? GoodsClass_TreeDeep5ID { get; set; }
		public long? GoodsClass_TreeDeep6ID { get; set; }
		public long? GoodsClass_TreeDeep7ID { get; set; }
		public long? GoodsClass_TreeDeep8ID { get; set; }

		/// <summary>
		/// All eight level names share the same prompt text, so the only thing that tells the
		/// levels apart is the number in the property name.
		/// </summary>
		[DFPrompt("存货分类")]
		public string GoodsClass_TreeDeep1Name { get; set; }
		[DFPrompt("存货分类")]
		public string GoodsClass_TreeDeep2Name { get; set; }
		[DFPrompt("存货分类")]
		public string GoodsClass_TreeDeep3Name { get; set; }
		[DFPrompt("存货分类")]
		public string GoodsClass_TreeDeep4Name { get; set; }
		[DFPrompt("存货分类")]
		public string GoodsClass_TreeDeep5Name { get; set; }
		[DFPrompt("存货分类")]
		public string GoodsClass_TreeDeep6Name { get; set; }
		[DFPrompt("存货分类")]
		public string GoodsClass_TreeDeep7Name { get; set; }
		[DFPrompt("存货分类")]
		public string GoodsClass_TreeDeep8Name { get; set; }

		/// <summary>
		/// This is the same eight-level ID and name layout as the goods class, repeated for
		/// Catalog33. Its names carry the same prompt as Catalog33_Name.
		/// </summary>
		public long? Catalog33_TreeDeep1ID { get; set; }
		public long? Catalog33_TreeDeep2ID { get; set; }
		public long? Catalog33_TreeDeep3ID { get; set; }
		public long? Catalog33_TreeDeep4ID { get; set; }
		public long? Catalog33_TreeDeep5ID { get; set; }
		public long? Catalog33_TreeDeep6ID { get; set; }
		public long? Catalog33_TreeDeep7ID { get; set; }
		public long? Catalog33_TreeDeep8ID { get; set; }

		[DFPrompt("存货品牌")]
		public string Catalog33_TreeDeep1Name { get; set; }
		[DFPrompt("存货品牌")]
		public string Catalog33_TreeDeep2Name { get; set; }
		[DFPrompt("存货品牌")]
		public string Catalog33_TreeDeep3Name { get; set; }
		[DFPrompt("存货品牌")]
		public string Catalog33_TreeDeep4Name { get; set; }
		[DFPrompt("存货品牌")]
		public string Catalog33_TreeDeep5Name { get; set; }
		[DFPrompt("存货品牌")]
		public string Catalog33_TreeDeep6Name { get; set; }
		[DFPrompt("存货品牌")]
		public string Catalog33_TreeDeep7Name { get; set; }
		[DFPrompt("存货品牌")]
		public string Catalog33_TreeDeep8Name { get; set; }

		/// <summary>
		/// This is the same eight-level layout again, for Catalog34, with prompts matching
		/// Catalog34_ID and Catalog34_Name.
		/// </summary>
		public long? Catalog34_TreeDeep1ID { get; set; }
		public long? Catalog34_TreeDeep2ID { get; set; }
		public long? Catalog34_TreeDeep3ID { get; set; }
		public long? Catalog34_TreeDeep4ID { get; set; }
		public long? Catalog34_TreeDeep5ID { get; set; }
		public long? Catalog34_TreeDeep6ID { get; set; }
		public long? Catalog34_TreeDeep7ID { get; set; }
		public long? Catalog34_TreeDeep8ID { get; set; }

		[DFPrompt("产品线")]
		public string Catalog34_TreeDeep1Name { get; set; }
		[DFPrompt("产品线")]
		public string Catalog34_TreeDeep2Name { get; set; }
		[DFPrompt("产品线")]
		public string Catalog34_TreeDeep3Name { get; set; }
		[DFPrompt("产品线")]
		public string Catalog34_TreeDeep4Name { get; set; }
		[DFPrompt("产品线")]
		public string Catalog34_TreeDeep5Name { get; set; }
		[DFPrompt("产品线")]
		public string Catalog34_TreeDeep6Name { get; set; }
		[DFPrompt("产品线")]
		public string Catalog34_TreeDeep7Name { get; set; }
		[DFPrompt("产品线")]
		public string Catalog34_TreeDeep8Name { get; set; }

		/// <summary>
		/// The department path uses the same eight nullable ID levels as the other trees.
		/// </summary>
		public long? Dept_TreeDeep1ID { get; set; }
		public long? Dept_TreeDeep2ID { get; set; }
		public long? Dept_TreeDeep3ID { get; set; }
		public long? Dept_TreeDeep4ID { get; set; }
		public long? Dept_TreeDeep5ID { get; set; }
		public long? Dept_TreeDeep6ID { get; set; }
		public long? Dept_TreeDeep7ID { get; set; }
		public long? Dept_TreeDeep8ID { get; set; }

		/// <summary>
		/// Unlike the other trees, these level names use LogicName instead of DFPrompt. All eight
		/// share one label, so the level is identified only by its number.
		/// </summary>
		[LogicName("销售部门")]
		public string Dept_TreeDeep1Name { get; set; }
		[LogicName("销售部门")]
		public string Dept_TreeDeep2Name { get; set; }
		[LogicName("销售部门")]
		public string Dept_TreeDeep3Name { get; set; }
		[LogicName("销售部门")]
		public string Dept_TreeDeep4Name { get; set; }
		[LogicName("销售部门")]
		public string Dept_TreeDeep5Name { get; set; }
		[LogicName("销售部门")]
		public string Dept_TreeDeep6Name { get; set; }
		[LogicName("销售部门")]
		public string Dept_TreeDeep7Name { get; set; }
		[LogicName("销售部门")]
		public string Dept_TreeDeep8Name { get; set; }
	}
}
