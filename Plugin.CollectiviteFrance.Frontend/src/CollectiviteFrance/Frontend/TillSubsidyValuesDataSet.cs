namespace Plugin.CollectiviteFrance.Frontend
{
	using System;
	using System.Data;

	/// <summary>
	/// Card subsidy values read from the central database: passages per subsidy and card
	/// (PassagesData), amounts used (AllData, whose num_passages sums the matching PassagesData
	/// rows) and bonus amounts used per card (BonusData, reached from an AllData row).
	/// </summary>
	public class TillSubsidyValuesDataSet : DataSet
	{
		private const string RelPassages = "AllData_PassagesData";
		private const string RelBonus = "AllData_BonusData";

		public DataTable PassagesData { get; }
		public AllDataTable AllData { get; }
		public BonusDataTable BonusData { get; }

		public TillSubsidyValuesDataSet()
		{
			PassagesData = new DataTable("PassagesData");
			PassagesData.Columns.Add("subsidy_id", typeof(int));
			PassagesData.Columns.Add("card_num", typeof(string));
			PassagesData.Columns.Add("num_passages", typeof(int));
			AllData = new AllDataTable();
			BonusData = new BonusDataTable();
			Tables.Add(PassagesData);
			Tables.Add(AllData);
			Tables.Add(BonusData);
			Relations.Add(new DataRelation(RelPassages, new[] { AllData.Columns["subsidy_id"], AllData.Columns["card_num"] },
				new[] { PassagesData.Columns["subsidy_id"], PassagesData.Columns["card_num"] }, false));
			Relations.Add(new DataRelation(RelBonus, AllData.Columns["card_num"], BonusData.Columns["card_num"], false));
			AllData.Columns.Add("num_passages", typeof(int), "IsNull(Sum(Child(" + RelPassages + ").num_passages), 0)");
		}

		public class AllDataTable : DataTable
		{
			public AllDataTable() : base("AllData")
			{
				Columns.Add("subsidy_id", typeof(int));
				Columns.Add("card_num", typeof(string));
				Columns.Add("validity_period", typeof(int));
				Columns.Add("first_amount_used", typeof(decimal));
				Columns.Add("following_amount_used", typeof(decimal));
			}

			protected override Type GetRowType() => typeof(AllDataRow);

			protected override DataRow NewRowFromBuilder(DataRowBuilder builder) => new AllDataRow(builder);
		}

		public class AllDataRow : DataRow
		{
			internal AllDataRow(DataRowBuilder builder) : base(builder)
			{
			}

			public BonusDataRow[] GetBonusDataRows()
			{
				return Array.ConvertAll(GetChildRows(RelBonus), r => (BonusDataRow)r);
			}
		}

		public class BonusDataTable : DataTable
		{
			public BonusDataTable() : base("BonusData")
			{
				Columns.Add("card_num", typeof(string));
				Columns.Add("validity_period", typeof(int));
				Columns.Add("amount_used", typeof(decimal));
			}

			protected override Type GetRowType() => typeof(BonusDataRow);

			protected override DataRow NewRowFromBuilder(DataRowBuilder builder) => new BonusDataRow(builder);
		}

		public class BonusDataRow : DataRow
		{
			internal BonusDataRow(DataRowBuilder builder) : base(builder)
			{
			}

			public int validity_period => (int)this["validity_period"];

			public decimal amount_used => (decimal)this["amount_used"];
		}
	}
}
