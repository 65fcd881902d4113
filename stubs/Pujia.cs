// Stand-in for the Pujia billing SDK: a billing service is not rebuilt here.
// It answers unpaid: no purchase succeeds and nothing is restored, unless a test's own call sets pay.
using System;
using System.Collections.Generic;

namespace Pujia
{
	public class Pujia8MapData
	{
		public class PairData
		{
			public string key;
			public string value;
		}

		public List<PairData> maplist = new List<PairData>();
	}

	public class Pujia8Product
	{
		public string id;

		public Pujia8Product(string id)
		{
			this.id = id;
		}
	}

	public class Pujia8PayModelOutput
	{
		public string success;
		public string produceid;
	}

	public class Pujia8PayAndroidBridge
	{
		public static Pujia8PayAndroidBridge Instance = new Pujia8PayAndroidBridge();

		static Dictionary<string, string> prices = new Dictionary<string, string> {
			{ "kakin01_b1", "6" }, { "kakin02_b1", "12" }, { "kakin03_b1", "18" }, { "kakin05_b1", "6" } };

		public bool pay;
		HashSet<string> bought = new HashSet<string>();

		Pujia8MapData Table(Func<string, string> value)
		{
			Pujia8MapData table = new Pujia8MapData();
			foreach(string id in prices.Keys)
				table.maplist.Add(new Pujia8MapData.PairData { key = id, value = value(id) });
			return table;
		}

		public void GetPriceTable(object args, Action<Pujia8MapData> callback)
		{
			callback(Table(id => prices[id]));
		}

		public void GetRestoreTable(object args, Action<Pujia8MapData> callback)
		{
			callback(Table(id => bought.Contains(id) ? "true" : "false"));
		}

		public void DoPurchase(Pujia8Product product, Action<Pujia8PayModelOutput> callback)
		{
			if(pay)
				bought.Add(product.id);
			callback(new Pujia8PayModelOutput { success = pay ? "SUCCESS" : "CANCEL", produceid = product.id });
		}
	}
}
