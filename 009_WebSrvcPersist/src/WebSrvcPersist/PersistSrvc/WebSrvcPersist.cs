/*
 * Client proxies for two SOAP server objects, plus a helper that builds an empty DataSet from a
 * schema file. Connect_PersistSrvc stores the session id the server returns in PersistSrvcIDValue,
 * and later PersistSrvcObj calls send it back. CreatePO_PersistentData uses that session and
 * returns a second id in PersistentDataIDValue. Every PersistentDataObj call sends its own
 * PersistentDataIDValue field, so the caller must copy the id across before calling fillMaster or
 * returnSubset. LoadXML is separate from the proxies and only reads a table layout from disk.
 */
using System;
using System.Web;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml;
using System.Windows.Forms;
using System.Web.Services;
using System.Data;
using WebSrvcPersist.PersistSrvc;
namespace WebSrvcPersist.PersistSrvc
{
	#pragma warning disable 1591

	/// <remarks/>
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Web.Services.WebServiceBindingAttribute(Name="PersistSrvcObj", Namespace="urn:wsProvider:Persist")]
	[System.Xml.Serialization.SoapIncludeAttribute(typeof(ttSubsetOrderRow))]
	[System.Xml.Serialization.SoapIncludeAttribute(typeof(ttSubsetOLineRow))]
	public class PersistSrvcObj : System.Web.Services.Protocols.SoapHttpClientProtocol {
        /// <summary>
        /// Filled from the response header of Connect_PersistSrvc because that header's direction
        /// is Out. Release_PersistSrvc and CreatePO_PersistentData send it, since their headers use
        /// the default In direction.
        /// </summary>
        public PersistSrvcID PersistSrvcIDValue;
        /// <summary>
        /// Only received here, as the Out header of CreatePO_PersistentData. This class never sends
        /// it; PersistentDataObj keeps its own field for that.
        /// </summary>
        public PersistentDataID PersistentDataIDValue;
		
		public PersistSrvcObj() {
			// Default endpoint for every call on this proxy; assign Url before the first call to
			// target another host.
			this.Url = "http://wshost.example:8080/wsa/wsa1";
		}
		
		/// <remarks/>
		[System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:wsProvider:Persist:PersistSrvc", ResponseNamespace="urn:wsProvider:Persist:PersistSrvc")]
		[System.Web.Services.Protocols.SoapHeaderAttribute("PersistSrvcIDValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.Out)]
		public void Connect_PersistSrvc(string userId, string password, string appServerInfo) {
			// Invoke serializes the arguments as RPC parameters in this order, so the array order
			// must match the service's parameter list. The session header is read from the
			// response during this call.
			this.Invoke("Connect_PersistSrvc", new object[] {
				userId,
				password,
				appServerInfo});
		}
		
		/// <remarks/>
		public System.IAsyncResult BeginConnect_PersistSrvc(string userId, string password, string appServerInfo, System.AsyncCallback callback, object asyncState) {
			// The Out header is only taken from the response when EndConnect_PersistSrvc completes
			// the call, so PersistSrvcIDValue is not usable before then.
			return this.BeginInvoke("Connect_PersistSrvc", new object[] {
				userId,
				password,
				appServerInfo}, callback, asyncState);
		}
		
		/// <remarks/>
		public void EndConnect_PersistSrvc(System.IAsyncResult asyncResult) {
			// EndInvoke blocks until the response arrives and rethrows any SOAP fault raised by
			// the call.
			this.EndInvoke(asyncResult);
		}
		
		/// <remarks/>
		[System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:wsProvider:Persist:PersistSrvc", ResponseNamespace="urn:wsProvider:Persist:PersistSrvc")]
		[System.Web.Services.Protocols.SoapHeaderAttribute("PersistSrvcIDValue")]
		public void Release_PersistSrvc() {
			// Takes no arguments and relies entirely on the PersistSrvcIDValue header to tell the
			// server which session to end.
			this.Invoke("Release_PersistSrvc", new object[0]);
		}
		
		/// <remarks/>
		public System.IAsyncResult BeginRelease_PersistSrvc(System.AsyncCallback callback, object asyncState) {
			return this.BeginInvoke("Release_PersistSrvc", new object[0], callback, asyncState);
		}
		
		/// <remarks/>
		public void EndRelease_PersistSrvc(System.IAsyncResult asyncResult) {
			this.EndInvoke(asyncResult);
		}
		
		/// <remarks/>
		[System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:wsProvider:Persist:PersistSrvc", ResponseNamespace="urn:wsProvider:Persist:PersistSrvc")]
		[System.Web.Services.Protocols.SoapHeaderAttribute("PersistSrvcIDValue")]
		[System.Web.Services.Protocols.SoapHeaderAttribute("PersistentDataIDValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.Out)]
		public void CreatePO_PersistentData() {
			// Needs PersistSrvcIDValue from an earlier Connect_PersistSrvc. Its only result is the
			// PersistentDataIDValue header, since the body returns nothing.
			this.Invoke("CreatePO_PersistentData", new object[0]);
		}
		
		/// <remarks/>
		public System.IAsyncResult BeginCreatePO_PersistentData(System.AsyncCallback callback, object asyncState) {
			return this.BeginInvoke("CreatePO_PersistentData", new object[0], callback, asyncState);
		}
		
		/// <remarks/>
		public void EndCreatePO_PersistentData(System.IAsyncResult asyncResult) {
			this.EndInvoke(asyncResult);
		}
	}
	
	/// <remarks/>
	[System.Xml.Serialization.SoapTypeAttribute(TypeName="PersistSrvcID", Namespace="urn:wsProvider:Persist:PersistSrvc")]
	public class PersistSrvcID : System.Web.Services.Protocols.SoapHeader {
		
		/// <remarks/>
		public string UUID;
	}
	
	/// <remarks/>
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Web.Services.WebServiceBindingAttribute(Name="PersistentDataObj", Namespace="urn:wsProvider:Persist")]
	[System.Xml.Serialization.SoapIncludeAttribute(typeof(ttSubsetOrderRow))]
	[System.Xml.Serialization.SoapIncludeAttribute(typeof(ttSubsetOLineRow))]
	public class PersistentDataObj : System.Web.Services.Protocols.SoapHttpClientProtocol {
        /// <summary>
        /// Sent as a header with every call on this proxy. Nothing in this class sets it, so it
        /// must be given the id that PersistSrvcObj.CreatePO_PersistentData received.
        /// </summary>
        public PersistentDataID PersistentDataIDValue;
		
		public PersistentDataObj() {
			// Same default endpoint as PersistSrvcObj, so both proxies talk to one host unless Url
			// is changed.
			this.Url = "http://wshost.example:8080/wsa/wsa1";
		}
		
		/// <remarks/>
		[System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:wsProvider:Persist:PersistentData", ResponseNamespace="urn:wsProvider:Persist:PersistentData")]
		[System.Web.Services.Protocols.SoapHeaderAttribute("PersistentDataIDValue")]
		public void Release_PersistentData() {
			this.Invoke("Release_PersistentData", new object[0]);
		}
		
		/// <remarks/>
		public System.IAsyncResult BeginRelease_PersistentData(System.AsyncCallback callback, object asyncState) {
			return this.BeginInvoke("Release_PersistentData", new object[0], callback, asyncState);
		}
		
		/// <remarks/>
		public void EndRelease_PersistentData(System.IAsyncResult asyncResult) {
			this.EndInvoke(asyncResult);
		}
		
		/// <remarks/>
		[System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:wsProvider:Persist:PersistentData", ResponseNamespace="urn:wsProvider:Persist:PersistentData")]
		[System.Web.Services.Protocols.SoapHeaderAttribute("PersistentDataIDValue")]
		public void fillMaster(int piGE, int piLE) {
			// Both integers go to the server in this order, and the call returns nothing. Its
			// effect is only on the server object named by the header, which returnSubset later
			// reads from.
			this.Invoke("fillMaster", new object[] {
				piGE,
				piLE});
		}
		
		/// <remarks/>
		public System.IAsyncResult BeginfillMaster(int piGE, int piLE, System.AsyncCallback callback, object asyncState) {
			return this.BeginInvoke("fillMaster", new object[] {
				piGE,
				piLE}, callback, asyncState);
		}
		
		/// <remarks/>
		public void EndfillMaster(System.IAsyncResult asyncResult) {
			this.EndInvoke(asyncResult);
		}
		
		/// <remarks/>
		[System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:wsProvider:Persist:PersistentData", ResponseNamespace="urn:wsProvider:Persist:PersistentData")]
		[System.Web.Services.Protocols.SoapHeaderAttribute("PersistentDataIDValue")]
		public void returnSubset(string pcRelate, int piSubGE, int piSubLE, out ttSubsetOrderRow[] ttSubsetOrder, out ttSubsetOLineRow[] ttSubsetOLine, out string pcRelOne, out string pcRelTwo) {
			// Invoke returns the out parameters as an object array in declaration order: orders,
			// order lines, then the two strings.
			object[] results = this.Invoke("returnSubset", new object[] {
				pcRelate,
				piSubGE,
				piSubLE});
			// Each cast throws InvalidCastException if the response holds another type. A null
			// entry casts to null, so an absent array reaches the caller as null, not as an empty
			// array.
			ttSubsetOrder = ((ttSubsetOrderRow[])(results[0]));
			ttSubsetOLine = ((ttSubsetOLineRow[])(results[1]));
			pcRelOne = ((string)(results[2]));
			pcRelTwo = ((string)(results[3]));
		}
		
		/// <remarks/>
		public System.IAsyncResult BeginreturnSubset(string pcRelate, int piSubGE, int piSubLE, System.AsyncCallback callback, object asyncState) {
			return this.BeginInvoke("returnSubset", new object[] {
				pcRelate,
				piSubGE,
				piSubLE}, callback, asyncState);
		}
		
		/// <remarks/>
		public void EndreturnSubset(System.IAsyncResult asyncResult, out ttSubsetOrderRow[] ttSubsetOrder, out ttSubsetOLineRow[] ttSubsetOLine, out string pcRelOne, out string pcRelTwo) {
			// Unpacks the same four-slot result array as the synchronous returnSubset, so its
			// positions must stay in step with that method.
			object[] results = this.EndInvoke(asyncResult);
			ttSubsetOrder = ((ttSubsetOrderRow[])(results[0]));
			ttSubsetOLine = ((ttSubsetOLineRow[])(results[1]));
			pcRelOne = ((string)(results[2]));
			pcRelTwo = ((string)(results[3]));
		}
	}
	
	/// <remarks/>
	[System.Xml.Serialization.SoapTypeAttribute(TypeName="PersistentDataID", Namespace="urn:wsProvider:Persist:PersistentData")]
	public class PersistentDataID : System.Web.Services.Protocols.SoapHeader {
		
		/// <remarks/>
		public string UUID;
	}
	
	/// <remarks/>
	[System.Xml.Serialization.SoapTypeAttribute("ttSubsetOrderRow", "urn:wsProvider:Persist:PersistentData")]
	public class ttSubsetOrderRow {
		
		/// <remarks/>
		public int Ordernum;
		
		/// <remarks/>
		public int CustNum;
		
		/// <remarks/>
		[System.Xml.Serialization.SoapElementAttribute(DataType="date")]
		public System.DateTime OrderDate;
		
		/// <remarks/>
		[System.Xml.Serialization.SoapElementAttribute(DataType="date")]
		public System.DateTime ShipDate;
		
		/// <remarks/>
		[System.Xml.Serialization.SoapElementAttribute(DataType="date")]
		public System.DateTime PromiseDate;
		
		/// <remarks/>
		public string Carrier;
		
		/// <remarks/>
		public string Instructions;
		
		/// <remarks/>
		public string PO;
		
		/// <remarks/>
		public string Terms;
		
		/// <remarks/>
		public string SalesRep;
		
		/// <remarks/>
		public int BillToID;
		
		/// <remarks/>
		public int ShipToID;
		
		/// <remarks/>
		public string OrderStatus;
		
		/// <remarks/>
		public int WarehouseNum;
		
		/// <remarks/>
		public string Creditcard;
	}
	
	/// <remarks/>
	[System.Xml.Serialization.SoapTypeAttribute("ttSubsetOLineRow", "urn:wsProvider:Persist:PersistentData")]
	public class ttSubsetOLineRow {
		
		/// <remarks/>
		public int Ordernum;
		
		/// <remarks/>
		public int Linenum;
		
		/// <remarks/>
		public int Itemnum;
		
		/// <remarks/>
		public decimal Price;
		
		/// <remarks/>
		public int Qty;
		
		/// <remarks/>
		public int Discount;
		
		/// <remarks/>
		public decimal ExtendedPrice;
		
		/// <remarks/>
		public string OrderLineStatus;
	}
    #pragma warning restore 1591
}

namespace WebSrvcPersist
{
    /// <summary>
    /// Builds a DataSet whose tables and columns come from an XSD file in a fixed folder relative
    /// to the application path. It loads no rows.
    /// </summary>
    public class LoadXML
    {
        /// <summary>
        /// Ends with a backslash so a file name can be appended directly. For example,
        /// appStarupPath "C:\App\bin\Debug" gives "C:\App\bin\Debug\..\..\..\XML\", which climbs
        /// three folders to "C:\XML\".
        /// </summary>
        internal string XML_PATH;
        internal string xsdFileName;
        internal string newDataSetName;
        public LoadXML(string appStarupPath, string xsdName, string dsName)
        {
            // Set Start up path of the application
            XML_PATH = appStarupPath + "\\..\\..\\..\\XML\\";

            // Get XSD file name
            xsdFileName = xsdName;

            // Get newDataSetName
            newDataSetName = dsName;
        }

        // function to load XSD file
        public DataSet LoadTableSchema()
        {

            // Get the dataset ready
            DataSet dsSchema = new DataSet(newDataSetName);

            // Plain concatenation, so xsdFileName must be a name relative to XML_PATH without a
            // leading backslash. ReadXmlSchema throws if the file is missing or is not a valid
            // schema. The returned DataSet holds only the structure, named after newDataSetName.
            string strFile = XML_PATH + xsdFileName;

            // set data set schema
            dsSchema.ReadXmlSchema(strFile);
            // ReadXmlSchema names the DataSet after the schema; keep the name asked for
            dsSchema.DataSetName = newDataSetName;

            //retunn the filled dataset
            return dsSchema;
        }
    }
}
