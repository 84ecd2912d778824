/*
 * Turns order and order-line rows from the PersistSrvc data set into plain objects for the reports
 * to use as data sources. Each constructor reads every column it needs from the row once and
 * stores it in private fields. Read-only properties then hand those values back under names that
 * mirror the row's columns. Because the values are copied at construction, later edits to the
 * source row are not seen by an object already built.
 */
using System;
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;

namespace WebSrvcPersist
{
	/*	These two classes are used as data sources for the reports.
	The constructor takes a ttSubsetOrderRow or ttSubsetOLineRow
	as its argument and populates the private fields.  The object
	created has read-only properties to access its private fields
	similar to the row it was built from. */
	public class tableOneClass  
	{
		/// <summary>
		/// These fields are assigned only in the constructor and have no setters, so an instance
		/// never changes after it is built.
		/// </summary>
		private int m_OrderNum;
		private int m_BillToID;
		private string m_Carrier;
		private string m_Creditcard;
		private int m_CustNum;
		private string m_Instructions;
		private DateTime m_OrderDate;
		private string m_OrderStatus;
		private string m_PO;
		private DateTime m_PromiseDate;
		private string m_SalesRep;
		private DateTime m_ShipDate;
		private int m_ShipToID;
		private string m_Terms;
		private int m_WarehouseNum;

		public int Ordernum {
			get {
				return m_OrderNum;
			}
		}
		public int BillToID {
			get {
				return m_BillToID;
			}
		}
		public string Carrier {
			get {
				return m_Carrier;
			}
		}
		public string Creditcard	{
			get {
				return m_Creditcard;
			}
		}
		public int CustNum {
			get {
				return m_CustNum;
			}
		}
		public string Instructions {
			get {
				return m_Instructions;
			}
		}
		public DateTime OrderDate {
			get {
				return m_OrderDate;
			}
		}
		public string OrderStatus {
			get {
				return m_OrderStatus;
			}
		}
		public string PO {
			get {
				return m_PO;
			}
		}
		public DateTime PromiseDate {
			get {
				return m_PromiseDate;
			}
		}
		public string SalesRep {
			get {
				return m_SalesRep;
			}
		}
		public DateTime ShipDate {
			get {
				return m_ShipDate;
			}
		}
		public int ShipToID {
			get {
				return m_ShipToID;
			}
		}
		public string Terms {
			get {
				return m_Terms;
			}
		}
		public int WarehouseNum {
			get {
				return m_WarehouseNum;
			}
		}

		/// <summary>
		/// Reads the row's fifteen columns in one pass. A null argument throws
		/// NullReferenceException at the first read, so no object is created.
		/// </summary>
		public tableOneClass (PersistSrvc.ttSubsetOrderRow detailTable1)
		{
			this.m_OrderNum = detailTable1.Ordernum;
			this.m_BillToID = detailTable1.BillToID;
			this.m_Carrier = detailTable1.Carrier;
			this.m_Creditcard = detailTable1.Creditcard;
			this.m_CustNum = detailTable1.CustNum;
			this.m_Instructions = detailTable1.Instructions;
			this.m_OrderDate = detailTable1.OrderDate;
			this.m_OrderStatus = detailTable1.OrderStatus;
			this.m_PO = detailTable1.PO;
			this.m_PromiseDate = detailTable1.PromiseDate;
			this.m_SalesRep = detailTable1.SalesRep;
			this.m_ShipDate = detailTable1.ShipDate;
			this.m_ShipToID = detailTable1.ShipToID;
			this.m_Terms = detailTable1.Terms;
			this.m_WarehouseNum = detailTable1.WarehouseNum;

		}
	}
	
	/// <summary>
	/// Same snapshot pattern as tableOneClass, applied to one order line. Its Ordernum carries the
	/// order number read from the line row.
	/// </summary>
	public class tableTwoClass  
	{
		private int m_OrderNum;
		private int m_ItemNum;
		private int m_LineNum;
		private int m_Qty;
		/// <summary>
		/// Discount is held as an int, while the two price fields below are decimal. A row value is
		/// stored exactly as it is read, with no conversion or rounding.
		/// </summary>
		private int m_Discount;
		private decimal m_ExtendedPrice;
		private decimal m_Price;
		private string m_OrderLineStatus;

		public int Ordernum {
			get {
				return m_OrderNum;
			}
		}
		public int Itemnum {
			get {
				return m_ItemNum;
			}
		}
		public int Linenum {
			get {
				return m_LineNum;
			}
		}
		public int Qty		{
			get {
				return m_Qty;
			}
		}
		public int Discount {
			get {
				return m_Discount;
			}
		}
		public decimal ExtendedPrice {
			get {
				return m_ExtendedPrice;
			}
		}
		public decimal Price {
			get {
				return m_Price;
			}
		}
		public string OrderLineStatus {
			get {
				return m_OrderLineStatus;
			}
		}

		/// <summary>
		/// Copies the eight line columns from the row. As with tableOneClass, a null row throws
		/// before any field is set.
		/// </summary>
		public tableTwoClass (PersistSrvc.ttSubsetOLineRow detailTable2)
		{
			this.m_OrderNum = detailTable2.Ordernum;
			this.m_ItemNum = detailTable2.Itemnum;
			this.m_LineNum = detailTable2.Linenum;
			this.m_Qty = detailTable2.Qty;
			this.m_Discount = detailTable2.Discount;
			this.m_ExtendedPrice = detailTable2.ExtendedPrice;
			this.m_Price = detailTable2.Price;
			this.m_OrderLineStatus = detailTable2.OrderLineStatus;
		}
	}
}
