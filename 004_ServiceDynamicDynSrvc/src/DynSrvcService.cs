/*
 * Client proxy that calls one remote SOAP operation, DynRelatedTables, over HTTP, either blocking
 * or as a Begin/End asynchronous pair. Each path sends five input values and gets back an object
 * array, where slot 0 holds the return value and slots 1 to 4 fill the four out parameters. Both
 * paths unpack the array in the same order, and an End call must receive the IAsyncResult its
 * Begin call returned.
 */
using System;
using System.Web.Services;
using System.Diagnostics;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Web.Services.Protocols;

namespace ServiceDynamic.DynSrvc {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name = "DynSrvcObj", Namespace = "urn:wsProvider:Dyn")]
    public class DynSrvcService : System.Web.Services.Protocols.SoapHttpClientProtocol
    {

        /// <summary>
        /// Sets the default endpoint; callers may assign Url before calling to target another host.
        /// </summary>
        public DynSrvcService()
        {
            this.Url = "http://wsa-host.example:8080/wsa/wsa1";

        }



        /// <summary>
        /// Document-literal and wrapped: the inputs travel inside one request element in the given
        /// namespace, and the reply is read from the matching response element.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace = "urn:wsProvider:Dyn:DynSrvc", ResponseNamespace = "urn:wsProvider:Dyn:DynSrvc", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("result", IsNullable = true)]
        public string DynRelatedTables([System.Xml.Serialization.XmlElementAttribute(IsNullable = true)] string pcSources, [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)] string pcKeys, [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)] string pcRelations, int piGE, int piLE, [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)] out System.Xml.XmlElement hTableOne, [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)] out System.Xml.XmlElement hTableTwo, [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)] out string pcRelOne, [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)] out string pcRelTwo)
        {
            // Only the five inputs are serialized; out parameters are never sent, only read back.
            object[] results = this.Invoke("DynRelatedTables", new object[] {
            pcSources,
            pcKeys,
            pcRelations,
            piGE,
            piLE});
            // Casts rely on reply order; a null element passes through, a wrong type throws
            // InvalidCastException.
            hTableOne = ((System.Xml.XmlElement)(results[1]));
            hTableTwo = ((System.Xml.XmlElement)(results[2]));
            pcRelOne = ((string)(results[3]));
            pcRelTwo = ((string)(results[4]));
            return ((string)(results[0]));
        }

        public System.IAsyncResult BeginDynRelatedTables(string pcSources, string pcKeys, string pcRelations, int piGE, int piLE, System.AsyncCallback callback, object asyncState)
        {
            // Returns at once; the callback runs when the reply arrives, and asyncState is handed
            // back unchanged.
            return this.BeginInvoke("DynRelatedTables", new object[] {
            pcSources,
            pcKeys,
            pcRelations,
            piGE,
            piLE}, callback, asyncState);
        }

        public string EndDynRelatedTables(System.IAsyncResult asyncResult, out System.Xml.XmlElement hTableOne, out System.Xml.XmlElement hTableTwo, out string pcRelOne, out string pcRelTwo)
        {
            // Blocks until the reply arrives, and rethrows any fault the call raised.
            object[] results = this.EndInvoke(asyncResult);
            hTableOne = ((System.Xml.XmlElement)(results[1]));
            hTableTwo = ((System.Xml.XmlElement)(results[2]));
            pcRelOne = ((string)(results[3]));
            pcRelTwo = ((string)(results[4]));
            return ((string)(results[0]));
        }
    }
}
