/*
 * SOAP client proxy for the remote DynRelatedTables operation, callable synchronously or through a
 * Begin/End asynchronous pair. Both paths send the same five inputs in the same order and unpack
 * the reply array the same way: index 0 is the string result, 1 and 2 are XML elements, 3 and 4
 * are strings. The only state is the inherited endpoint Url set by the constructor.
 * EndDynRelatedTables must receive the IAsyncResult returned by BeginDynRelatedTables.
 */
#pragma warning disable 1591

namespace ServiceDynamic.DynTableSrvc {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    using System.Xml;
    
    
    /// <summary>
    /// The binding namespace here and the request and response namespaces on the method decide the
    /// XML element names on the wire, so changing any of them stops the server matching the
    /// messages.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="DynSrvcObj", Namespace="urn:progress:SOA03:Dyn")]
    public class DynSrvcService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        public DynSrvcService() {
            // Default endpoint; callers can assign Url afterwards, and each call uses whatever Url
            // is set when it starts.
            this.Url = "http://wsa-host.example:8080/wsa/wsa1";
        }
        
        /// <summary>
        /// Wrapped literal style puts the five inputs as child elements of one request element and
        /// reads the reply's children into the results array in declared order.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:progress:SOA03:Dyn:DynSrvc", ResponseNamespace="urn:progress:SOA03:Dyn:DynSrvc", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("result", IsNullable=true)]
        public string DynRelatedTables([System.Xml.Serialization.XmlElementAttribute("pcSources", IsNullable=true)] string pcSources, [System.Xml.Serialization.XmlElementAttribute("pcKeys", IsNullable=true)] string pcKeys, [System.Xml.Serialization.XmlElementAttribute("pcRelations", IsNullable=true)] string pcRelations, int piGE, int piLE, [System.Xml.Serialization.XmlElementAttribute("hTableOne", IsNullable=true)] out System.Xml.XmlElement hTableOne, [System.Xml.Serialization.XmlElementAttribute("hTableTwo", IsNullable=true)] out System.Xml.XmlElement hTableTwo, [System.Xml.Serialization.XmlElementAttribute("pcRelOne", IsNullable=true)] out string pcRelOne, [System.Xml.Serialization.XmlElementAttribute("pcRelTwo", IsNullable=true)] out string pcRelTwo) {
            // Return value comes back at index 0 and the out values follow in declaration order; a
            // reply element of another type makes its cast throw InvalidCastException.
            object[] results = this.Invoke("DynRelatedTables", new object[] {
                        pcSources,
                        pcKeys,
                        pcRelations,
                        piGE,
                        piLE});
            // Nil reply elements arrive as null, which these casts pass through.
            hTableOne = ((System.Xml.XmlElement)(results[1]));
            hTableTwo = ((System.Xml.XmlElement)(results[2]));
            pcRelOne = ((string)(results[3]));
            pcRelTwo = ((string)(results[4]));
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginDynRelatedTables(string pcSources, string pcKeys, string pcRelations, int piGE, int piLE, System.AsyncCallback callback, object asyncState) {
            // Inputs must keep the same order as the synchronous call, since they are serialized
            // by position.
            return this.BeginInvoke("DynRelatedTables", new object[] {
                        pcSources,
                        pcKeys,
                        pcRelations,
                        piGE,
                        piLE}, callback, asyncState);
        }
        
        public string EndDynRelatedTables(System.IAsyncResult asyncResult, out System.Xml.XmlElement hTableOne, out System.Xml.XmlElement hTableTwo, out string pcRelOne, out string pcRelTwo) {
            // EndInvoke waits for an unfinished call and rethrows any fault the server returned.
            object[] results = this.EndInvoke(asyncResult);
            hTableOne = ((System.Xml.XmlElement)(results[1]));
            hTableTwo = ((System.Xml.XmlElement)(results[2]));
            pcRelOne = ((string)(results[3]));
            pcRelTwo = ((string)(results[4]));
            return ((string)(results[0]));
        }
    }
}

#pragma warning restore 1591
