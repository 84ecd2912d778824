/*
 * Client proxies for two SOAP RPC ports that share one session flow. Connect_PersistSrvc on
 * PersistSrvcObj fills PersistSrvcIDValue from its response header, and later calls on that class
 * send the header back. CreatePO_PersistentData sends that session header and receives a
 * PersistentDataID header, the same type PersistentDataObj sends with each of its calls.
 * PersistentDataObj never fills its own header field, so it must be assigned before fillMaster,
 * returnSubset or Release_PersistentData. Each operation has a blocking form and a Begin/End pair
 * that pass the same arguments through BeginInvoke and EndInvoke.
 */
namespace WebSrvcPersist.PersistSrvc {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.ComponentModel;
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// SoapInclude registers both row types with the serializer so that arrays of them can appear
    /// in encoded messages. The binding name and namespace tie this proxy to the PersistSrvcObj
    /// port.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="PersistSrvcObj", Namespace="urn:wsProvider:Persist")]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(ttSubsetOLineRow))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(ttSubsetOrderRow))]
    public class PersistSrvcObj : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Session header. The Out direction on Connect_PersistSrvc fills it from that response,
        /// and Release_PersistSrvc and CreatePO_PersistentData send it back. It has to stay on this
        /// instance between those calls.
        /// </summary>
        public PersistSrvcID PersistSrvcIDValue;
        
        /// <summary>
        /// Only the response header of CreatePO_PersistentData fills this field, and no call on
        /// this class sends it.
        /// </summary>
        public PersistentDataID PersistentDataIDValue;
        
        public PersistSrvcObj() {
            // Every call goes to this endpoint unless the caller changes Url before invoking.
            this.Url = "http://appserver.example:8080/wsa/wsa1";
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("PersistSrvcIDValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.Out)]
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:wsProvider:Persist:PersistSrvc", ResponseNamespace="urn:wsProvider:Persist:PersistSrvc")]
        public void Connect_PersistSrvc(string userId, string password, string appServerInfo) {
            // The three strings go out by position, in array order. The response carries no body
            // values, so the only result is the header copied into PersistSrvcIDValue.
            this.Invoke("Connect_PersistSrvc", new object[] {
                        userId,
                        password,
                        appServerInfo});
        }
        
        public System.IAsyncResult BeginConnect_PersistSrvc(string userId, string password, string appServerInfo, System.AsyncCallback callback, object asyncState) {
            // Same request without blocking; callback and state go straight to BeginInvoke.
            // EndConnect_PersistSrvc must later be called with the returned IAsyncResult to finish
            // the call and raise any SOAP fault.
            return this.BeginInvoke("Connect_PersistSrvc", new object[] {
                        userId,
                        password,
                        appServerInfo}, callback, asyncState);
        }
        
        public void EndConnect_PersistSrvc(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("PersistSrvcIDValue")]
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:wsProvider:Persist:PersistSrvc", ResponseNamespace="urn:wsProvider:Persist:PersistSrvc")]
        public void Release_PersistSrvc() {
            // No body arguments are sent, so the session is named only by the PersistSrvcIDValue
            // header.
            this.Invoke("Release_PersistSrvc", new object[0]);
        }
        
        public System.IAsyncResult BeginRelease_PersistSrvc(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("Release_PersistSrvc", new object[0], callback, asyncState);
        }
        
        public void EndRelease_PersistSrvc(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("PersistSrvcIDValue")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("PersistentDataIDValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.Out)]
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:wsProvider:Persist:PersistSrvc", ResponseNamespace="urn:wsProvider:Persist:PersistSrvc")]
        public void CreatePO_PersistentData() {
            // Sends the session header set by Connect_PersistSrvc and receives a new
            // PersistentDataID into PersistentDataIDValue.
            this.Invoke("CreatePO_PersistentData", new object[0]);
        }
        
        public System.IAsyncResult BeginCreatePO_PersistentData(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("CreatePO_PersistentData", new object[0], callback, asyncState);
        }
        
        public void EndCreatePO_PersistentData(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
    }
    
    /// <summary>
    /// Second port of the same service. Every call here uses the PersistentData request namespace
    /// and carries PersistentDataIDValue as an inbound header.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="PersistentDataObj", Namespace="urn:wsProvider:Persist")]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(ttSubsetOLineRow))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(ttSubsetOrderRow))]
    public class PersistentDataObj : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// No call on this class fills this field. Assign it before the methods below, for example
        /// from the header PersistSrvcObj.CreatePO_PersistentData receives.
        /// </summary>
        public PersistentDataID PersistentDataIDValue;
        
        public PersistentDataObj() {
            this.Url = "http://appserver.example:8080/wsa/wsa1";
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("PersistentDataIDValue")]
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:wsProvider:Persist:PersistentData", ResponseNamespace="urn:wsProvider:Persist:PersistentData")]
        public void Release_PersistentData() {
            // Sends only the PersistentDataIDValue header, with an empty body.
            this.Invoke("Release_PersistentData", new object[0]);
        }
        
        public System.IAsyncResult BeginRelease_PersistentData(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("Release_PersistentData", new object[0], callback, asyncState);
        }
        
        public void EndRelease_PersistentData(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("PersistentDataIDValue")]
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:wsProvider:Persist:PersistentData", ResponseNamespace="urn:wsProvider:Persist:PersistentData")]
        public void fillMaster(int piGE, int piLE) {
            // Sends piGE and then piLE as two integers under the PersistentDataIDValue header, and
            // reads no values back.
            this.Invoke("fillMaster", new object[] {
                        piGE,
                        piLE});
        }
        
        public System.IAsyncResult BeginfillMaster(int piGE, int piLE, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("fillMaster", new object[] {
                        piGE,
                        piLE}, callback, asyncState);
        }
        
        public void EndfillMaster(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:wsProvider:Persist:PersistentData", ResponseNamespace="urn:wsProvider:Persist:PersistentData")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("PersistentDataIDValue")]
        public void returnSubset(string pcRelate, int piSubGE, int piSubLE, out ttSubsetOrderRow[] ttSubsetOrder, out ttSubsetOLineRow[] ttSubsetOLine, out string pcRelOne, out string pcRelTwo) {
            // Only the three inputs are sent; the four out parameters come entirely from the
            // response array.
            object[] results = this.Invoke("returnSubset", new object[] {
                        pcRelate,
                        piSubGE,
                        piSubLE});
            // Results follow the order of the out parameters: the two row arrays first, then
            // pcRelOne and pcRelTwo. A cast throws InvalidCastException if an element has another
            // type, while a null element gives a null array or string.
            ttSubsetOrder = ((ttSubsetOrderRow[])(results[0]));
            ttSubsetOLine = ((ttSubsetOLineRow[])(results[1]));
            pcRelOne = ((string)(results[2]));
            pcRelTwo = ((string)(results[3]));
        }
        
        public System.IAsyncResult BeginreturnSubset(string pcRelate, int piSubGE, int piSubLE, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("returnSubset", new object[] {
                        pcRelate,
                        piSubGE,
                        piSubLE}, callback, asyncState);
        }
        
        public void EndreturnSubset(System.IAsyncResult asyncResult, out ttSubsetOrderRow[] ttSubsetOrder, out ttSubsetOLineRow[] ttSubsetOLine, out string pcRelOne, out string pcRelTwo) {
            object[] results = this.EndInvoke(asyncResult);
            // Unpacks the same four-slot result as returnSubset, so both methods must change
            // together if the operation's outputs change.
            ttSubsetOrder = ((ttSubsetOrderRow[])(results[0]));
            ttSubsetOLine = ((ttSubsetOLineRow[])(results[1]));
            pcRelOne = ((string)(results[2]));
            pcRelTwo = ((string)(results[3]));
        }
    }
    
    /// <summary>
    /// Session header carrying a single UUID string in the PersistSrvc namespace.
    /// </summary>
    [System.Xml.Serialization.SoapTypeAttribute("PersistSrvcID", "urn:wsProvider:Persist:PersistSrvc")]
    public class PersistSrvcID : System.Web.Services.Protocols.SoapHeader {
        
        public string UUID;
    }
    
    /// <summary>
    /// One order-line row, mapped field by field by the SOAP serializer. Price and ExtendedPrice
    /// are decimal, so amounts arrive without floating-point rounding.
    /// </summary>
    [System.Xml.Serialization.SoapTypeAttribute("ttSubsetOLineRow", "urn:wsProvider:Persist:PersistentData")]
    public class ttSubsetOLineRow {
        
        public int Ordernum;
        
        public int Linenum;
        
        public int Itemnum;
        
        public decimal Price;
        
        public int Qty;
        
        public int Discount;
        
        public decimal ExtendedPrice;
        
        public string OrderLineStatus;
    }
    
    /// <summary>
    /// One order row; returnSubset returns these in a separate array from the line rows.
    /// </summary>
    [System.Xml.Serialization.SoapTypeAttribute("ttSubsetOrderRow", "urn:wsProvider:Persist:PersistentData")]
    public class ttSubsetOrderRow {
        
        public int Ordernum;
        
        public int CustNum;
        
        /// <summary>
        /// DataType date writes only the calendar date, so any time of day on this and the next two
        /// fields is dropped on the wire.
        /// </summary>
        [System.Xml.Serialization.SoapElementAttribute(DataType="date")]
        public System.DateTime OrderDate;
        
        [System.Xml.Serialization.SoapElementAttribute(DataType="date")]
        public System.DateTime ShipDate;
        
        [System.Xml.Serialization.SoapElementAttribute(DataType="date")]
        public System.DateTime PromiseDate;
        
        public string Carrier;
        
        public string Instructions;
        
        public string PO;
        
        public string Terms;
        
        public string SalesRep;
        
        public int BillToID;
        
        public int ShipToID;
        
        public string OrderStatus;
        
        public int WarehouseNum;
        
        public string Creditcard;
    }
    
    /// <summary>
    /// Same single UUID shape as PersistSrvcID, but a distinct type in the PersistentData
    /// namespace. A PersistSrvcID therefore cannot be assigned to a PersistentDataIDValue field.
    /// </summary>
    [System.Xml.Serialization.SoapTypeAttribute("PersistentDataID", "urn:wsProvider:Persist:PersistentData")]
    public class PersistentDataID : System.Web.Services.Protocols.SoapHeader {
        
        public string UUID;
    }
}
